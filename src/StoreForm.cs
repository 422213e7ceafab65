/*
 * Builds and drives a store screen: on init it fills three fixed rows with ten entries each, wires
 * every entry to show its detail panel, and requests the "menuInfo" text, whose comma-separated
 * numbers give the size of each goods category. For each number, GetChildCount creates a toggle
 * and a collapsed container holding up to two goods entries, plus a "more" entry and a hidden
 * collapse entry for larger categories. Toggling a category calls changeValue, which scales and
 * resizes every container to its visible rows. getMore and shouQiLai expand or shrink only the
 * container whose button was clicked, which they find through the event system.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using GameFramework;
using UnityEngine.UI;
using TeltaTix;
using UnityGameFramework.Runtime;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;
using LitJson;
public class StoreForm : UGuiForm
{
    #region 最新上架
    public GameObject maxNewItem;//最新上架的子项
    public GameObject youXiItem;//游戏的子项
    public GameObject maxNewParent;//最新上架子项的父物体
    public GameObject goodsParent;//全部商品子项的父物体
    public GameObject youXiParent;
    #endregion
    #region 全部商品
    public RectTransform quanParent;
    public RectTransform quanItem;//全部商品的子项
    public RectTransform moreGoodsItem;
    public GameObject shouqiItem;
    public GameObject zhankaiItem;
    public GameObject itemParent;
    /// <summary>
    /// Overwritten for each category in GetChildCount, so after loading it holds the last parsed
    /// size rather than this default.
    /// </summary>
    public int childCount = 4;
    /// <summary>
    /// Vertical gap added to every row height, both when placing entries and when sizing
    /// containers.
    /// </summary>
    public float space = 34;
    /// <summary>
    /// Parallel to togglesList: toggle i opens and closes container i, so both lists must stay the
    /// same length and order.
    /// </summary>
    public List<GameObject> itemsList;
    public List<GameObject> togglesList;
   
    #endregion

    #region 商品详情
    public GameObject goodsDeatails;
    public GameObject quanDeatails;
    public GameObject youxiDeatails;
    public List<Toggle> kindsToogle = new List<Toggle>();
    #endregion
    #region 生命周期
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="userData"></param>
    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);
       
        // The goods categories are built in the load callback GetChildCount, not in OnInit itself.
        Init();
        //关闭详情页
        goodsDeatails.AddClick(OnClickHideGoodsDetail);
        // Each panel stays hidden until an entry is clicked, and clicking the panel hides it
        // again.
        goodsDeatails.SetActive(false);//一开始默认不显示
        quanDeatails.AddClick(OnClickHideQuanDetail);
        quanDeatails.SetActive(false);
        youxiDeatails.AddClick(OnClickHideYouxiDetail);
        youxiDeatails.SetActive(false);
        for (int i = 0; i < 10; i++)
        {
           var tempItem= Instantiate(maxNewItem, maxNewParent.transform);
            tempItem.transform.localScale = Vector3.one;
            tempItem.AddClick(OnClickShowGoodsDetail);
        }
        for (int i = 0; i < 10; i++)
        {
            var tempItem = Instantiate(youXiItem, youXiParent.transform);
            tempItem.transform.localScale = Vector3.one;
            tempItem.AddClick(OnClickShowYouxiDetail);
        }
        for (int i = 0; i < 10; i++)
        {
            var tempItem = Instantiate(maxNewItem, goodsParent.transform);
            tempItem.transform.localScale = Vector3.one;
            tempItem.AddClick(OnClickShowGoodsDetail);
        }
        // The listener ignores the new value and rescans every toggle, so one handler serves the
        // whole group.
        for (int i = 0; i < kindsToogle.Count; i++)
        {
            kindsToogle[i].onValueChanged.AddListener(delegate (bool a)
            {
                IsOnValue();
            });
        }
        // Needs at least one toggle in kindsToogle; setting isOn raises onValueChanged only if the
        // toggle was off, and that is what hides its label.
        kindsToogle[0].isOn = true;
    }
    /// <summary>
    /// 打开
    /// </summary>
    /// <param name="userData"></param>
    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
    }
    /// <summary>
    /// 刷新
    /// </summary>
    protected internal override void OnResume()
    {
        base.OnResume();
    }
    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="elapseSeconds"></param>
    /// <param name="realElapseSeconds"></param>
    protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        base.OnUpdate(elapseSeconds, realElapseSeconds);
    }
    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="userData"></param>
    protected internal override void OnClose(object userData)
    {
        base.OnClose(userData);
    }
    #endregion
  
    #region 私有方法
    /// <summary>
    /// 从服务器获取数据初始化数据一定要在获取到数据后初始化
    /// </summary>
    private void Init()
    {
        ResourceUtility.LoadText("menuInfo",GetChildCount);
    }
    private void GetChildCount(string getStr)
    {
        // Each entry must later parse as an integer, for example "5,2" gives a category of 5 goods
        // and one of 2.
        string[] eachLine = getStr.Split(',');//用英文逗号分割字符串
        //生成ToggleItem
        for (int i = 0; i < eachLine.Length; i++)
        {
            GameObject quanToggle = Instantiate(zhankaiItem, quanParent);//生成一个折叠按钮
            GameObject tempItem = Instantiate(itemParent, quanParent);//生成一个父物体
            // A y scale of 0 keeps the container collapsed until changeValue runs for its toggle.
            tempItem.transform.localScale = new Vector3(1, 0, 1);
            // The name stores the category's full size, which getMore parses as the count to
            // expand to.
            tempItem.name = eachLine[i].ToString();
            //给按钮的值改动做监听
            quanToggle.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool a)
            {
                changeValue();
            });
            togglesList.Add(quanToggle);//添加到按钮列表中
            itemsList.Add(tempItem);//添加物体子项列表进行管理
        }
        //生成子物体
        Debug.Log("getStr="+getStr);
        for (int j = 0; j < itemsList.Count; j++)
        {
            // Categories under 3 show every entry; larger ones show two entries and a "more" row
            // in the third slot.
            childCount = int.Parse(eachLine[j]);
            if (childCount < 3)
            {
                for (int i = 0; i < childCount; i++)
                {
                    RectTransform tempItem = Instantiate(quanItem, itemsList[j].transform);//生成全商品子物体
                    tempItem.transform.localScale = Vector3.one;

                    // Rows stack downward, so with a height of 100 and a space of 34, rows sit at
                    // y 0, -134 and -268.
                    tempItem.transform.localPosition = new Vector3(tempItem.transform.localPosition.x, -i * (tempItem.GetComponent<RectTransform>().rect.height + space));//控制间距
                    tempItem.GetComponent<Button>().onClick.AddListener(() =>
                  {
                      OnClickShowQuanDetail();
                  });
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    if (i < 2)
                    {
                        RectTransform tempItem = Instantiate(quanItem, itemsList[j].transform);//生成全商品子物体
                        tempItem.transform.localScale = Vector3.one;
                        tempItem.transform.localPosition = new Vector3(tempItem.transform.localPosition.x, -i * (tempItem.GetComponent<RectTransform>().rect.height + space));//控制间距
                        tempItem.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            OnClickShowQuanDetail();
                        });

                    }
                    else if (i == 2)
                    {
                        // The child order is fixed as entry, entry, more, collapse; shouQiLai
                        // relies on it by hiding everything from index 3 onward.
                        RectTransform tempItem = Instantiate(moreGoodsItem, itemsList[j].transform);//生成全商品子物体
                        tempItem.transform.localScale = Vector3.one;
                        tempItem.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            getMore();
                        });
                        tempItem.transform.localPosition = new Vector3(tempItem.transform.localPosition.x, -i * (tempItem.GetComponent<RectTransform>().rect.height + space));//控制间距

                        GameObject shouQiItem = Instantiate(shouqiItem, itemsList[j].transform);//生成全商品子物体
                        shouQiItem.transform.localScale = Vector3.one;
                        shouQiItem.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            shouQiLai();
                        });
                        // The collapse entry is created now but shown only after getMore runs, and
                        // it is repositioned there.
                        shouQiItem.SetActive(false);

                    }
                }
            }

        }
       
    }
    #endregion
    #region 全部商品
    public void changeValue()
    {
        for (int i = 0; i < togglesList.Count; i++)
        {
            //从按钮列表中判断是否被选中
            if (togglesList[i].GetComponent<Toggle>().isOn)
            {
                //如果被选中，使对应的子物体父物体的y变为1
                itemsList[i].transform.DOScaleY(1, 0.5f).SetEase(Ease.OutSine);
                // A short category is sized from its child count, for example 2 rows of 100 with a
                // space of 34 gives a height of 268.
                if (itemsList[i].transform.childCount <= 2)//若果子物体小于等于2个就都显示
                {
                    itemsList[i].GetComponent<RectTransform>().DOSizeDelta(new Vector2(0, itemsList[i].transform.childCount == 0 ? 0f : itemsList[i].transform.childCount*(itemsList[i].transform.GetChild(0).GetComponent<RectTransform>().rect.height+space)),0.5f).SetEase(Ease.OutSine);
                }
                else
                {
                    // j counts hidden children, such as the unused collapse entry or rows hidden
                    // by shouQiLai, so they add no height; fresh 4-child categories get 3 rows.
                    int j = 0;
                    for (int k = 0; k < itemsList[i].transform.childCount; k++)
                    {
                        if (!itemsList[i].transform.GetChild(k).gameObject.activeSelf)
                        {
                            j++;
                        }
                    }                 
                   itemsList[i].GetComponent<RectTransform>().DOSizeDelta(new Vector2(0, (itemsList[i].transform.childCount-j)*(itemsList[i].transform.GetChild(0).GetComponent<RectTransform>().rect.height+space)), 0.5f).SetEase(Ease.OutSine);
                }
                    //显示折叠状态的图片
                  togglesList[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
            }
            else
            {
                //如果不被选中，收回页面
                itemsList[i].transform.DOScaleY(0, 0.5f).SetEase(Ease.OutSine);
                // Turning a category off shrinks it to zero height and y scale but keeps its
                // children, so its expanded or collapsed state survives a reopen.
                itemsList[i].GetComponent<RectTransform>().DOSizeDelta(new Vector2(0, 0), 0.5f).SetEase(Ease.OutSine);
                  togglesList[i].transform.GetChild(1).GetComponent<Image>().enabled = true;
              }
        }
    }
   
    /// <summary>
    /// 列表展开
    /// </summary>
    public void getMore()
    {
        // The clicked button is child 0 of the "more" entry, so parent is that entry and
        // parent.parent is the category container.
        GameObject currenObj=EventSystem.current.currentSelectedGameObject;
        // For a fresh container of 4 children and a size of 5, i runs 2, 3 and 4, adding three
        // entries. After a collapse the child count already covers the size, so the loop adds
        // nothing and the existing rows are reused.
        for (int i = currenObj.transform.parent.parent.childCount-2; i < int.Parse(currenObj.transform.parent.parent.name); i++)
        {
            RectTransform tempItem = Instantiate(quanItem, currenObj.transform.parent.parent.transform);//生成全商品子物体
            tempItem.transform.localScale = Vector3.one;
            tempItem.transform.localPosition = new Vector3(tempItem.transform.localPosition.x, -i * (tempItem.GetComponent<RectTransform>().rect.height + space));//控制间距
            tempItem.GetComponent<Button>().onClick.AddListener(() =>
            {
                OnClickShowQuanDetail();
            });
            // The lookup depends on the clone name Unity gives the instantiated prefab. Each pass
            // moves the collapse row one slot below the newest entry.
            currenObj.transform.parent.parent.Find("shouQiGoodsItem(Clone)").transform.localPosition = new Vector3(currenObj.transform.parent.transform.localPosition.x,-(i + 1) * (currenObj.transform.parent.GetComponent<RectTransform>().rect.height + space));
        }
        for (int i = 0; i < currenObj.transform.parent.parent.childCount; i++)
        {
            currenObj.transform.parent.parent.GetChild(i).gameObject.SetActive(true);
        }
        currenObj.transform.parent.gameObject.SetActive(false);
        currenObj.transform.parent.parent.Find("shouQiGoodsItem(Clone)").gameObject.SetActive(true);
        // One child (the hidden "more" entry) is excluded: with a size of 5 there are 7 children,
        // giving 6 rows of 5 goods plus the collapse entry.
        currenObj.transform.parent.parent.GetComponent<RectTransform>().DOSizeDelta(new Vector2(0, (currenObj.transform.parent.parent.transform.childCount - 1) * (currenObj.transform.parent.GetComponent<RectTransform>().rect.height + space)), 0.5f).SetEase(Ease.OutSine);

    }
    public void shouQiLai()
    {
        GameObject currenObj = EventSystem.current.currentSelectedGameObject;
        int j= 0;
        // Children from index 3 onward are the collapse entry and every entry added by getMore, so
        // only the first two goods and the "more" entry stay visible.
        for (int i = 3; i < currenObj.transform.parent.parent.childCount ; i++)
        {
            currenObj.transform.parent.parent.GetChild(i).gameObject.SetActive(false);
            j++;
        }
        currenObj.transform.parent.parent.Find("moreGoodsItem(Clone)").gameObject.SetActive(true);
        // The child count minus the hidden rows leaves 3 rows, since the collapse entry is counted
        // in j.
        currenObj.transform.parent.parent.GetComponent<RectTransform>().DOSizeDelta(new Vector2(0, (currenObj.transform.parent.parent.transform.childCount - j) * (currenObj.transform.parent.GetComponent<RectTransform>().rect.height + space)), 0.5f).SetEase(Ease.OutSine);

    }
    #endregion

    #region 商品详情
    public void OnClickBtnClose()
    {
       // Closes the whole store form through the UI framework, not just a detail panel.
       Close();
    }
    /// <summary>
    /// 关闭商品详情
    /// </summary>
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
    /// <summary>
    /// 打开物品详情
    /// </summary>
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

    #endregion
    /// <summary>
    /// The first Text found under each toggle acts as its label: hidden while the toggle is on,
    /// shown while it is off.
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
