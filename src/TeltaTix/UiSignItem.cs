/*******************************************************
 * 文件名(File Name):            UiSignItem.cs
 * 
 * 功能描述(Description):        3d  ui
 *
 *******************************************************/

namespace TeltaTix
{
    using GameFramework;
    using UnityEngine;
    using UnityEngine.UI;


    public class UiSignItem : MonoBehaviour
    {
        /// <summary>
        /// Grows only while isFirstShow is true and drives the one-time reveal.
        /// </summary>
        private float totalTime = 0f;
        public GameObject goSecondEffect;
        public GameObject goTextUi1;
        public GameObject goTextUi2;
        public GameObject goShopItem;
        public GameObject goShopItemParent;
        public GameObject goShopItemDesPanel;
        private bool isFirstShow = true;
        private armarkermap marketMap;
        private bool needLoadItem = true;//标志位  在switchposition  起作用  初始化每个roomspaceid只初始化一次
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // On the first frame the hidden item list is built. After 1 s the second effect turns
            // on, and after 2 s the texts and list appear and the sequence ends.
            if (isFirstShow)
            {
                if (needLoadItem)
                {
                    needLoadItem = false;
                    InitShopItem();
                }
                totalTime += Time.deltaTime;
                if (totalTime > 2)
                {
                    goTextUi1.SetActive(true);
                    goTextUi2.SetActive(true);
                    isFirstShow = false;
                    ShowShopChild();
                }
                else if (totalTime > 1 && !goSecondEffect.activeInHierarchy)
                {
                    goSecondEffect.SetActive(true);
                }
            }
        }

        public void InitShopItem()
        {
            GameFramework.DataTable.IDataTable<DRMarketMapBoxDes> dtMarketMapBoxDes = GameEntry.DataTable.GetDataTable<DRMarketMapBoxDes>();
            // The object's name must be an integer box id; otherwise int.Parse throws a
            // FormatException.
            int intBoxId = int.Parse(gameObject.name);
            // The parent stays hidden while it fills, so all rows appear at once in ShowShopChild.
            goShopItemParent.SetActive(false);
            int childCount = 0;
            foreach (DRMarketMapBoxDes row in dtMarketMapBoxDes)
            {
                if (row.Box == intBoxId)
                {
                    GameObject shopOjb = Instantiate(goShopItem);
                    shopOjb.transform.SetParent(goShopItemParent.transform);
                    // Rows are stacked 100 units apart, so the third matching row sits at y =
                    // -200.
                    shopOjb.transform.localPosition = new Vector3(0, -childCount * 100, 0);
                    shopOjb.transform.GetChild(0).GetComponent<Text>().text = row.ItemName;
                    shopOjb.transform.GetChild(1).GetComponent<Text>().text = row.ItemMess;
                    shopOjb.transform.localScale = Vector3.one;
                    // The name is set to the row id so that OnShopItemClick can look the row up by
                    // name.
                    shopOjb.name = row.Id.ToString();
                    shopOjb.SetActive(true);
                    childCount++;
                }
            }
        }

        public void ShowShopChild() 
        {
            goShopItemParent.SetActive(true);
        }

        /// <summary>
        /// Fills children 1–3 of the description panel. When marketMap is set, every menu entry
        /// whose id matches writes to the panel and the last match wins. Otherwise the name is
        /// parsed as a data-table row id.
        /// </summary>
        public void OnShopItemClick(GameObject go)
        {
            Debug.Log(go.name);
            if (marketMap != null)
            {
                for (int i = 0; i < marketMap.armarkermenumap.Count; i++)
                {
                    if (marketMap.armarkermenumap[i].id == go.name)
                    {
                        goShopItemDesPanel.transform.GetChild(1).GetComponent<Text>().text = marketMap.armarkermenumap[i].name;
                        goShopItemDesPanel.transform.GetChild(2).GetComponent<Text>().text = marketMap.armarkermenumap[i].title;
                        goShopItemDesPanel.transform.GetChild(3).GetComponent<Text>().text = marketMap.armarkermenumap[i].description;
                    }
                }
            }
            else
            {
                GameFramework.DataTable.IDataTable<DRMarketMapBoxDes> dtMarketMapBoxDes = GameEntry.DataTable.GetDataTable<DRMarketMapBoxDes>();
                DRMarketMapBoxDes row = dtMarketMapBoxDes.GetDataRow(int.Parse(go.name));
                goShopItemDesPanel.transform.GetChild(1).GetComponent<Text>().text = row.ItemName;
                goShopItemDesPanel.transform.GetChild(2).GetComponent<Text>().text = row.ItemMess;
                goShopItemDesPanel.transform.GetChild(3).GetComponent<Text>().text = row.ItemDes;
            }
            goShopItemDesPanel.SetActive(true);
        }

        /// <summary>
        /// Only hides the panel; its texts stay until the next click.
        /// </summary>
        public void OnClickCloseItemDesPanel()
        {
            goShopItemDesPanel.SetActive(false);
        }
    }
}
