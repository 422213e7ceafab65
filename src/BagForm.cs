/*
 * Builds and drives a bag screen with three sections: groups of quanItem entries whose sizes come
 * from the comma-separated "menuInfo" text, ten goodsItem entries, and one youXiItem per line of
 * bag.txt in persistentDataPath. OnInit loads the text and wires the panels once. OnOpen adds the
 * youXi entries on every opening, and OnClose passes youXiParent to CommonTools.DestoryChild. Each
 * group is a toggle in togglesList paired by index with a container in itemsList, and the
 * container's name holds its full entry count, which getMore later parses. Tapping an entry opens
 * the matching details panel, and tapping that panel hides it again.
 */
using GameFramework.Localization;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameFramework;
using TeltaTix;

public class BagForm : UGuiForm
{
    public GameObject youXiItem;
    public GameObject goodsItem;
    public GameObject goodsParent;
    public GameObject youXiParent;
    public RectTransform quanParent;
    public RectTransform quanItem;
    public RectTransform moreGoodsItem;
    public GameObject goodsDeatails;
    public GameObject quanDeatails;
    public GameObject youxiDeatails;
    public GameObject shouqiItem;
    public GameObject zhankaiItem;
    public GameObject itemParent;

    /// <summary>
    /// Filled by GetChildCount. Index i of togglesList controls index i of itemsList, so both lists
    /// must grow together and stay in the same order.
    /// </summary>
    public List<GameObject> itemsList;
    public List<GameObject> togglesList;

    /// <summary>
    /// Overwritten with each group's parsed count in GetChildCount; the initial 4 is not read by
    /// the code shown.
    /// </summary>
    public int childCount = 4;
    /// <summary>
    /// Vertical gap added below each row's height, both when placing entries and when sizing
    /// containers.
    /// </summary>
    public float space = 34f;
    /// <summary>
    /// Must hold at least one toggle, because OnInit switches the first one on.
    /// </summary>
    public List<Toggle> kindsToogle = new List<Toggle>();

    private void Init()
    {
        // GetChildCount receives the loaded text; the group layout is built there rather than
        // here.
        ResourceUtility.LoadText("menuInfo", GetChildCount);
    }

    /// <summary>
    /// Expects comma-separated integers such as "2,5". A non-numeric entry makes int.Parse throw in
    /// the second loop, after all toggles and containers have already been created.
    /// </summary>
    private void GetChildCount(string getStr)
    {
        string[] str = getStr.Split(',');

        for (int i = 0; i < str.Length; i++)
        {
            GameObject go = Instantiate(zhankaiItem, quanParent);
            GameObject parent = Instantiate(itemParent, quanParent);
            // A Y scale of 0 keeps the container collapsed until changeValue expands it.
            parent.transform.localScale = new Vector3(1, 0, 1);
            // The name keeps the raw count text, and getMore parses it to know how many entries to
            // create in total.
            parent.name = str[i] + "";
            go.GetComponent<Toggle>().onValueChanged.AddListener((a) => { changeValue(); });
            togglesList.Add(go);
            itemsList.Add(parent);
        }
        Debug.Log("getStr=" + getStr);
        // Rows stack downward at -i * (row height + space). With "2,5", group 0 gets two quanItem
        // rows. Group 1 gets two rows, a moreGoodsItem in the third slot and a hidden shouqiItem,
        // so it has four children, three of them active.
        for (int j = 0; j < itemsList.Count; j++)
        {
            childCount = int.Parse(str[j]);
            if (childCount < 3)
            {
                for (int i = 0; i < childCount; i++)
                {
                    RectTransform node = Instantiate(quanItem, itemsList[j].transform);
                    node.localScale = Vector3.one;
                    node.localPosition = new Vector3(node.localPosition.x, -i * (node.GetComponent<RectTransform>().rect.height + space));
                    node.GetComponent<Button>().onClick.AddListener(() => { OnClickShowQuanDetail(); });
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    if (i < 2)
                    {
                        RectTransform node = Instantiate(quanItem, itemsList[j].transform);
                        node.localScale = Vector3.one;

                        node.localPosition = new Vector3(node.localPosition.x, -i * (node.GetComponent<RectTransform>().rect.height + space));

                        node.GetComponent<Button>().onClick.AddListener(() => { OnClickShowQuanDetail(); });
                    }
                    else if (i == 2)
                    {
                        // Child order matters here: shouQiLai hides everything from index 3 on,
                        // which at this point is the shouqiItem created just below.
                        RectTransform more = Instantiate(moreGoodsItem, itemsList[j].transform);
                        more.localScale = Vector3.one;
                        // The clicked button is child 0 of the moreGoodsItem, and getMore depends
                        // on that depth to reach the container as the button's parent's parent.
                        more.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => { getMore(); });
                        more.localPosition = new Vector3(more.localPosition.x, -i * (more.GetComponent<RectTransform>().rect.height + space));

                        // Created inactive and left unplaced; getMore moves it below the last row
                        // and shows it.
                        GameObject shouqi_more = Instantiate(shouqiItem, itemsList[j].transform);

                        shouqi_more.transform.localScale = Vector3.one;
                        shouqi_more.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => { shouQiLai(); });
                        shouqi_more.SetActive(false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Runs on any toggle change and re-applies the state of every group, animating scale and
    /// height over 0.5 s.
    /// </summary>
    public void changeValue()
    {
        for (int i = 0; i < togglesList.Count; i++)
        {
            if (togglesList[i].GetComponent<Toggle>().isOn)
            {
                //动態顯示
                itemsList[i].transform.DOScaleY(1, 0.5f).SetEase(Ease.OutQuad);

                // Height counts every child as a row of the first child's height plus space. An
                // empty container gets 0, so GetChild(0) is not reached.
                if (itemsList[i].transform.childCount <= 2)
                {
                    itemsList[i].GetComponent<RectTransform>().DOSizeDelta(new Vector2(0, itemsList[i].transform.childCount == 0 ? 0f : itemsList[i].transform.childCount * (itemsList[i].transform.GetChild(0).GetComponent<RectTransform>().rect.height + space)), 0.5f).SetEase(Ease.OutQuad);
                }
                else
                {
                    int deaX = 0;//为了减去内部文本还有按钮的高度，但是它们是不占高度的
                    // Inactive children take no row, so they are counted and left out. A collapsed
                    // five-entry group has four children with one inactive, which gives 3 * (h +
                    // space).
                    for (int j = 0; j < itemsList[i].transform.childCount; j++)
                    {
                        if (!itemsList[i].transform.GetChild(j).gameObject.activeSelf)
                        {
                            deaX++;
                        }
                    }

                    itemsList[i].GetComponent<RectTransform>().DOSizeDelta(new Vector2(0, (itemsList[i].transform.childCount - deaX) * (itemsList[i].transform.GetChild(0).GetComponent<RectTransform>().rect.height + space)), 0.5f).SetEase(Ease.OutQuad);
                }
                // Child 1 of the toggle is an image that is hidden while the group is open and
                // shown while it is closed.
                togglesList[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
            }
            else
            {
                //动態顯示
                itemsList[i].transform.DOScaleY(0, 0.5f).SetEase(Ease.OutQuad);
                itemsList[i].GetComponent<RectTransform>().DOSizeDelta(new Vector2(0, 0), 0.5f).SetEase(Ease.OutQuad);

                togglesList[i].transform.GetChild(1).GetComponent<Image>().enabled = true;
            }
        }
    }

    /// <summary>
    /// 更多搜索结果
    /// </summary>
    public void getMore()
    {

        // Relies on the selected object being the button inside moreGoodsItem, whose parent's
        // parent is the group container.
        GameObject click = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        // The start is fixed once, from the child count minus the more and shouqi items. For name
        // "5" with four children, it runs i = 2..4 and adds three rows. After a later shouQiLai
        // the count is already 7, so the loop starts at 5, adds nothing and reuses the hidden
        // rows.
        for (int i = click.transform.parent.parent.childCount - 2; i < int.Parse(click.transform.parent.parent.name); i++)
        {
            RectTransform node = Instantiate(quanItem, click.transform.parent.parent.transform);
            node.localScale = Vector3.one;
            node.localPosition = new Vector3(node.localPosition.x, -i * (node.GetComponent<RectTransform>().rect.height + space));
            node.GetComponent<Button>().onClick.AddListener(() => { OnClickShowQuanDetail(); });


            // The lookup by clone name needs the shouqiItem prefab to be named shouQiGoodsItem.
            // After the loop, it sits one row below the last new entry.
            click.transform.parent.parent.Find("shouQiGoodsItem(Clone)").transform.localPosition = new Vector3(click.transform.parent.transform.localPosition.x, -(i + 1) * (click.transform.parent.GetComponent<RectTransform>().rect.height + space));

        }
        // Reactivates the rows that shouQiLai hid; the more item is then hidden again right after.
        for (int i = 0; i < click.transform.parent.parent.childCount; i++)
        {
            click.transform.parent.parent.GetChild(i).gameObject.SetActive(true);
        }
        click.transform.parent.gameObject.SetActive(false);

        // Shows the collapse item. The resize that follows counts childCount - 1 rows to leave out
        // the hidden more item, so seven children give six rows.
        click.transform.parent.parent.Find("shouQiGoodsItem(Clone)").gameObject.SetActive(true);

        //动态改变大小
        click.transform.parent.parent.GetComponent<RectTransform>().DOSizeDelta(new Vector2(0, (click.transform.parent.parent.transform.childCount - 1) * (click.transform.parent.GetComponent<RectTransform>().rect.height + space)), 0.5f).SetEase(Ease.OutQuad);
    }
    /// <summary>
    /// Reverse of getMore: the selected object must be the button inside the shouqiItem.
    /// </summary>
    public void shouQiLai()
    {
        GameObject click = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        int num = 0;
        // Index 3 onward holds the shouqiItem and every row added by getMore, and num counts them.
        // Seven children leave 7 - 4 = 3 rows: two entries and the more item.
        for (int i = 3; i < click.transform.parent.parent.childCount; i++)
        {
            click.transform.parent.parent.GetChild(i).gameObject.SetActive(false);
            num += 1;
        }
        //隐藏 点击后出现的收起内容 显示  (更多内容=======)
        click.transform.parent.parent.Find("moreGoodsItem(Clone)").gameObject.SetActive(true);
        click.transform.parent.parent.GetComponent<RectTransform>().DOSizeDelta(new Vector2(0, (click.transform.parent.parent.transform.childCount - num) * (click.transform.parent.GetComponent<RectTransform>().rect.height + space)), 0.5f).SetEase(Ease.OutQuad);
    }
    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);
        // Init starts the group build. Each detail panel is then hooked to hide itself on click
        // and starts hidden.
        Init();
        goodsDeatails.AddClick(OnClickHideGoodsDetail);
        goodsDeatails.SetActive(false);
        quanDeatails.AddClick(OnClickHideQuanDetail);
        quanDeatails.SetActive(false);
        youxiDeatails.AddClick(OnClickHideYouxiDetail);
        youxiDeatails.SetActive(false);

        //实物道具
        for (int i = 0; i < 10; i++)
        {
            // These ten goods entries are created once per form instance, not once per opening,
            // and all of them open the same goods panel.
            GameObject goods = Instantiate<GameObject>(goodsItem, goodsParent.transform);
            goods.transform.localScale = Vector3.one;
            goods.AddClick(OnClickShowGoodsDetail);

        }

        for (int i = 0; i < kindsToogle.Count; i++)
        {
            // Listeners are added before the first toggle is switched on, so the initial change
            // already updates the labels.
            kindsToogle[i].onValueChanged.AddListener((a) =>
            {
                IsOnValue();
            });
        }
        // Setting isOn raises onValueChanged only when the value actually changes, which then runs
        // IsOnValue.
        kindsToogle[0].isOn = true;

    }
    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        //游戏道具
        string path = Application.persistentDataPath + "/bag.txt";
        // A missing file yields no entries. Otherwise each line becomes one entry named with that
        // line's text.
        foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
        {
            GameObject youxi = Instantiate<GameObject>(youXiItem, youXiParent.transform);
            youxi.transform.localScale = Vector3.one;
            youxi.name = line;
            youxi.AddClick(OnClickShowYouxiDetail);
        }

    }
    protected internal override void OnResume()
    {
       
        base.OnResume();
    }
    protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        base.OnUpdate(elapseSeconds, realElapseSeconds);

    }
    protected internal override void OnClose(object userData)
    {
        base.OnClose(userData);
        // Pairs with OnOpen, which adds youXi entries again on every opening.
        CommonTools.DestoryChild(youXiParent);
    }

    public void OnClickBtnClose()
    {
        Close();
    }

    public void OnClickHideGoodsDetail()
    {
        goodsDeatails.SetActive(false);
    }
    public void OnClickHideQuanDetail()
    {
        quanDeatails.SetActive(false);
    }
    public void OnClickHideYouxiDetail()
    {
        youxiDeatails.SetActive(false);
    }
    public void OnClickShowGoodsDetail()
    {
        goodsDeatails.SetActive(true);
    }
    public void OnClickShowQuanDetail()
    {
        quanDeatails.SetActive(true);
    }
    public void OnClickShowYouxiDetail()
    {
        youxiDeatails.SetActive(true);
    }


    /// <summary>
    /// Hides the child Text of the selected kind toggle and shows it on all the others; every
    /// toggle is reset on each change.
    /// </summary>
    private void IsOnValue()
    {
        for (int i = 0; i < kindsToogle.Count; i++)
        {
            if (kindsToogle[i].isOn)
            {
                kindsToogle[i].GetComponentInChildren<Text>().enabled = false;
            }
            else
            {
                kindsToogle[i].GetComponentInChildren<Text>().enabled = true;
            }
        }
    }
}
