/*
 * Builds a tabbed info view from an AimPlaceInfoList. InitItem copies the content entries and
 * sorts them by descending numeric groupId if every groupId parses as an integer; then it creates
 * one toggle and one panel per entry. A toggle and its panel share their list index as the
 * GameObject name, and OnClickToggle parses that name to show the matching panel. Only the first
 * panel starts visible, and any toggle click hides all panels and stops autoplay.
 */
namespace TeltaTix
{
    using GameFramework;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using TeltaTix;

    public class AimPlaceInfoPanel2 : MonoBehaviour
    {
        private AimPlaceInfoList currentAimGroupInfo;
        [HideInInspector]
        public UIImageItemBase uIThingSignT;
        public string strUrl = string.Empty;
        public bool aotuPlay = true;
        public GameObject goMulButton;
        public GameObject goTempPanel;
        public GameObject goTempToggle;
        public GameObject goTempPanelParent;
        public GameObject goTempToggleParent;
        /// <summary>
        /// Vertical spacing between toggles: toggle m sits at y = 10 + m × -130, so at 10, -120,
        /// -250.
        /// </summary>
        private float togSplit = -130f;
        private float commonStandTime = 3f;
        private float standLeastTime = 3f;
        private int autoNum;
        /// <summary>
        /// Panels in display order; a panel's index equals its own name and its toggle's name.
        /// </summary>
        private List<GameObject> usPanels;
        private int index;

        /// <summary>
        /// Must run before Update or OnClickToggle, because both use the panel list created here.
        /// </summary>
        public void InitItem(AimPlaceInfoList capl)
        {
            this.currentAimGroupInfo = capl;
            this.usPanels = new List<GameObject>();
            // Only the exact string "Y" enables autoplay.
            this.aotuPlay = this.currentAimGroupInfo.autoPlay == "Y";
            bool flag = true;
            List<ArContentList> list = new List<ArContentList>();
            List<ArContentList> list2 = new List<ArContentList>();
            ArContentList item = null;
            for (int k = 0; k < this.currentAimGroupInfo.arContentList.Count; k++)
            {
                list.Add(this.currentAimGroupInfo.arContentList[k]);
            }
            for (int i = 0; i < list.Count; i++)
            {
                // TryParse writes each parsed groupId into that entry's floorRange. On the first
                // failure the loop stops: earlier entries keep their parsed values and the failing
                // entry gets 0.
                if (!int.TryParse(list[i].groupId, out list[i].floorRange))
                {
                    flag = false;
                    break;
                }
            }
            // Selection sort: each pass removes the entry with the largest floorRange and appends
            // it, so groupIds 2, 5, 1 come out as 5, 2, 1. Ties keep the earlier entry, because
            // only a strictly larger value replaces it.
            if (flag)
            {
                while (list.Count > 0)
                {
                    item = list[0];
                    for (int j = 1; j < list.Count; j++)
                    {
                        if (item.floorRange < list[j].floorRange)
                        {
                            item = list[j];
                        }
                    }
                    list.Remove(item);
                    list2.Add(item);
                }
            }
            else
            {
                // Any non-numeric groupId keeps the original content order.
                list2 = list;
            }
            for (int m = 0; m < list2.Count; m++)
            {
                GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.goTempToggle);
                go.transform.SetParent(this.goTempToggleParent.transform);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(10f, 10f + m * this.togSplit, 0f);
                go.transform.GetChild(2).GetComponent<Text>().text = list2[m].name;
                go.transform.GetChild(3).GetComponent<Text>().text = list2[m].name;
                // This index name is what OnClickToggle parses back into a usPanels position.
                go.name = m.ToString();
                go.SetActive(true);
                GameObject obj3 = UnityEngine.Object.Instantiate<GameObject>(this.goTempPanel);
                obj3.transform.SetParent(this.goTempPanelParent.transform);
                obj3.transform.localScale = Vector3.one;
                obj3.transform.localPosition = Vector3.zero;
                obj3.transform.GetChild(0).GetComponent<Text>().text = list2[m].text;
                obj3.transform.GetChild(1).GetComponent<Text>().text = list2[m].remark1;
                obj3.transform.GetChild(2).GetComponent<Text>().text = list2[m].remark2;
                GameEntry.ImageDownLoadHelper.DownLoadImage(list2[m].remark3,obj3.transform.GetChild(3).GetComponent<Image>());
                GameEntry.ImageDownLoadHelper.DownLoadImage(list2[m].remark4, obj3.transform.GetChild(4).GetComponent<Image>());
                obj3.name = m.ToString();
                obj3.SetActive(m == 0);
                this.usPanels.Add(obj3);
            }
            this.autoNum = this.usPanels.Count;
        }

        private void Update()
        {
            this.UpdateAndCheckPlay();
        }

        public void OnClickToggle(Toggle tog)
        {
            this.CloseAllPanel();
            this.aotuPlay = false;
            // int.Parse throws on a non-numeric name, so this relies on the names set in InitItem.
            this.usPanels[int.Parse(tog.name)].SetActive(true);
        }

        public void UpdateAndCheckPlay()
        {
            if (this.aotuPlay)
            {
                // With one panel or none there is nothing to cycle, so autoplay is switched off.
                if (this.autoNum <= 1)
                {
                    this.aotuPlay = false;
                }
                this.standLeastTime -= Time.deltaTime;
                if (this.standLeastTime < 0f)
                {
                }
            }
        }

        private void CloseAllPanel()
        {
            for (int i = 0; i < this.usPanels.Count; i++)
            {
                this.usPanels[i].SetActive(false);
            }
        }
    }
}
