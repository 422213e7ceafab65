/*
 * Shows up to four content boxes ordered by Remark1. Tapping a box swaps to a detail panel whose
 * video player is configured from that box's data. InitItem sorts arContent's child list into
 * arChild and then fills the main panel. OnClickBox and OnClickBoxCloseBtn switch between the two
 * panels, and OnClickMulBtn closes the item through mapSCommon.
 */
using GameFramework;
using GameFramework.Event;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    /// <summary>
    /// 4smallbox
    /// </summary>
    public class UIImageItemT1008 : UIImageItemBase
    {
        [HideInInspector]
        private mapSignCommon mapSCommon;

        private AimPlaceInfoList marketMapBox;
        private ARContentData arContent;
        /// <summary>
        /// Child entries in ascending int.Parse(Remark1) order; box i on screen shows arChild[i].
        /// </summary>
        private List<ArContentChildList> arChild = new List<ArContentChildList>();
        private ArContentChildList arNextChild;

        public Text txtBtnAcount;

        public GameObject goMainPanel;
        public GameObject goBoxDesPanel;

        public GameObject goBoxs;
        public Text txtMainBtnAcount;

        public Text txtTip;

        public void InitItem(AimPlaceInfoList mmb, mapSignCommon sc, ARContentData arc)
        {
            marketMapBox = mmb;
            mapSCommon = sc;
            arContent = arc;
            txtTip.text = GameEntry.Localization.GetString("ArContent.1005tip");
            goMainPanel.SetActive(true);
            goBoxDesPanel.SetActive(false);

            RangeArChild();

            FillMainFrom();
        }

        private void Update()
        {

        }

        /// <summary>
        /// Repeatedly takes the largest Remark1 from a copy and inserts it at the front, which
        /// gives ascending order: 3, 1, 2 becomes [3], then [2, 3], then [1, 2, 3]. Equal values
        /// come out in reverse input order, because the first maximum wins and later picks land in
        /// front of it. A non-numeric Remark1 makes int.Parse throw, except in a one-item list,
        /// which is never parsed.
        /// </summary>
        private void RangeArChild()
        {
            List<ArContentChildList> tempArchilds = new List<ArContentChildList>();
            tempArchilds = new List<ArContentChildList>(arContent.arContentChildList);
            while(tempArchilds.Count > 0)
            {
                if(tempArchilds.Count == 1)
                {
                    arChild.Insert(0, tempArchilds[0]);
                    tempArchilds.Remove(tempArchilds[0]);
                }
                else
                {
                    ArContentChildList maxContent = tempArchilds[0];
                    for(int i=1;i<tempArchilds.Count;i++)
                    {
                        if(int.Parse(maxContent.Remark1) < int.Parse(tempArchilds[i].Remark1))
                        {
                            maxContent = tempArchilds[i];
                        }
                    }
                    arChild.Insert(0,maxContent);
                    tempArchilds.Remove(maxContent);
                }
            }
        }

        /// <summary>
        /// goBoxs needs at least as many children as there are entries. In box child i, its child 1
        /// takes Remark3 as label and its child 2 the sprite "UISignImage/" + Remark2.
        /// </summary>
        private void FillMainFrom()
        {
            txtMainBtnAcount.text = arContent.Text;
            for(int i=0;i<arChild.Count;i++)
            {
                goBoxs.transform.GetChild(i).gameObject.SetActive(true);
                goBoxs.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = arChild[i].Remark3;

                ResourceUtility.LoadUISprite("UISignImage/"+arChild[i].Remark2, goBoxs.transform.GetChild(i).GetChild(2).GetComponent<Image>(), false);
            }
        }

        /// <summary>
        /// Returns to the main panel and stops any voice that is playing.
        /// </summary>
        public void OnClickBoxCloseBtn()
        {
            goMainPanel.SetActive(true);
            goBoxDesPanel.SetActive(false);

            GameEntry.AudioSourcePlayVoiceManager.StopVoice(true);
        }

        /// <summary>
        /// When arNextChild is set, opens the tips form from its remarks and fires the mission
        /// event; the item is destroyed in either case.
        /// </summary>
        public void OnClickMulBtn()
        {
            if (arNextChild != null)
            {
                TipsGuideNextParams tip11Params = new TipsGuideNextParams();
                tip11Params.imagename = arNextChild.Remark2;
                tip11Params.title = arNextChild.Remark1;
                tip11Params.btnText = arNextChild.Remark3;
                tip11Params.posx = arNextChild.Remark4;
                tip11Params.posy = arNextChild.Remark5;
                UIExtension.OpenUIForm(GameEntry.UI, UIFormId.Tips10Form, tip11Params);

                GameEntry.Event.Fire(MissionOriginEventArgs.EventId, new MissionOriginEventArgs(2, marketMapBox.id));
            }

            DestorySelf();
        }

        /// <summary>
        /// Maps the names "box1" to "box4" to indices 0 to 3, and any other name to 0. arChild must
        /// hold that index, and goBoxDesPanel must have four children.
        /// </summary>
        public void OnClickBox(GameObject go)
        {
            int targetIndex = 0;
            if(go.name == "box1")
            {
                targetIndex = 0;
            }
            else if (go.name == "box2")
            {
                targetIndex = 1;
            }
            else if (go.name == "box3")
            {
                targetIndex = 2;
            }
            else if (go.name == "box4")
            {
                targetIndex = 3;
            }
            txtBtnAcount.text = arChild[targetIndex].Remark7;

            // Hides all four detail views so that only the chosen one ends up active.
            for (int i = 0; i < 4; i++)
            {
                goBoxDesPanel.transform.GetChild(i).gameObject.SetActive(false);
            }

            // The file name is assigned before activation, so the player already has it when its
            // object becomes active.
            goBoxDesPanel.transform.GetChild(targetIndex).GetComponent<MediaPlayerCtrl>().m_strFileName = arChild[targetIndex].Remark4;
            goBoxDesPanel.transform.GetChild(targetIndex).gameObject.SetActive(true);

            goMainPanel.SetActive(false);
            goBoxDesPanel.SetActive(true);

        }

        /// <summary>
        /// Clears the shared raw-model parent, then lets the owner close itself.
        /// </summary>
        private void DestorySelf()
        {
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
            mapSCommon.DestorySelf();
        }

        private void OnEnable()
        {

        }

        private void OnDisable()
        {
            
        }

    }
}
