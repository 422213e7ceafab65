/*
 * Shows one bag entry whose GameObject name carries "id|count". It looks up the entry's DRBagItem
 * row for its name, intro and icon, and uses the row's flags to pick which of the heCheng, heXiao
 * and twoSkill buttons to show. Both actions check the count in the name against SynthesisNum and
 * ask for confirmation through a dialog. UpdateBagData then subtracts SynthesisNum from the
 * matching line of bag.txt and updates the count text, the name and the entry's visibility.
 * heCheng also adds one SynthesisProps item through BagItemManager and opens RewardForm.
 */
using System.IO;
using System.Text;
using GameFramework.DataTable;
using UnityEngine;
using UnityEngine.UI;
using TeltaTix;

public class BagItem : MonoBehaviour
{
    //名字\描述\图标\使用按钮
    public Text propsNameText;
    public Text propsNumText;
    public Text propsDesText;
    public Image icon;
    public GameObject twoSkill;//合成与核销的组合体
    public GameObject heCheng;
    public GameObject heXiao;
    /// <summary>
    /// Fetched in Start. The click handlers use it and assume Start has already run.
    /// </summary>
    IDataTable<DRBagItem> dRBags;
    /// <summary>
    /// Parsed from the part of the name before the first '|'.
    /// </summary>
    private int propsId;

    public int requireCount;

    private void Start()
    {
        // The name must look like "7|5", an integer id and a count, or the parse throws.
        propsId = int.Parse(transform.name.Split('|')[0]);

        propsDesText.transform.GetChild(0).GetComponent<Text>().text = GameEntry.Localization.GetString("BagItem.PorpsDes");
        propsNameText.transform.GetChild(0).GetComponent<Text>().text = GameEntry.Localization.GetString("BagItem.Porps");

        heCheng.transform.GetChild(0).GetComponent<Text>().text = GameEntry.Localization.GetString("BagItem.HeCheng");
        heXiao.transform.GetChild(0).GetComponent<Text>().text = GameEntry.Localization.GetString("BagItem.HeXiao");

        twoSkill.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = GameEntry.Localization.GetString("BagItem.HeCheng");
        twoSkill.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = GameEntry.Localization.GetString("BagItem.HeXiao");

        // All three start hidden, and IsHeXiaoOrHeCheng turns on at most one of them.
        twoSkill.SetActive(false);
        heCheng.SetActive(false);
        heXiao.SetActive(false);
        heCheng.AddClick(OnClickHeChangBtn);
        heXiao.AddClick(OnClickHeXiaoBtn);
        // twoSkill's two children behave the same as the single heCheng and heXiao buttons.
        twoSkill.transform.GetChild(0).gameObject.AddClick(OnClickHeChangBtn);
        twoSkill.transform.GetChild(1).gameObject.AddClick(OnClickHeXiaoBtn);


        dRBags = GameEntry.DataTable.GetDataTable<DRBagItem>();
        propsNameText.text = dRBags.GetDataRow(propsId).PropsName;
        // The count is shown as the raw text after '|', not as a parsed value.
        propsNumText.text = "x" + transform.name.Split('|')[1];
        propsDesText.text = dRBags.GetDataRow(propsId).PropsIntro;


        IsHeXiaoOrHeCheng();
        ResourceUtility.LoadUISprite("IconPath/" + dRBags.GetDataRow(propsId).IconPath + ".png", icon, false);
    }

    private void Update()
    {

    }

    public void OnClickDesBtn()
    {
        //弹出效果说明弹框
        UIExtension.OpenUIForm(GameEntry.UI, UIFormId.DesForm, propsId);
    }

    private void IsHeXiaoOrHeCheng()
    {

        //IsUnique=1 唯一
        if (dRBags.GetDataRow(propsId).IsUnique == 1)//当道具唯一
        {
            twoSkill.SetActive(false);
            heCheng.SetActive(false);
            heXiao.SetActive(false);
        }
        //IsCharge=1 可充值 弹出核销
        else if (dRBags.GetDataRow(propsId).IsCharge == 1)//实物卡
        {
            if (dRBags.GetDataRow(propsId).SynthesisProps != 0)//当 合成=1  优惠券可合成时 SynthesisProps=当前优惠券Id，弹出可合成优惠券
            {
                twoSkill.SetActive(true);

            }
            else if (dRBags.GetDataRow(propsId).SynthesisProps == 0)//优惠券无法合成 那就显示核销
            {
                heXiao.SetActive(true);
            }
        }
        else if (dRBags.GetDataRow(propsId).SynthesisProps != 0)
        {
            heCheng.SetActive(true);
        }
    }

    public void OnClickHeChangBtn()
    {
        DialogParams heChengParams = new DialogParams();

        //检查操作类型
        //查询本地背包数据num剩余数量是否足够替换
        if (float.Parse(transform.name.Split('|')[1]) >= dRBags.GetDataRow(int.Parse(transform.name.Split('|')[0])).SynthesisNum)
        {
            heChengParams.Mode = 2;
            // The message is assembled from localized pieces around SynthesisNum, this item's name
            // and the name of the SynthesisProps row.
            heChengParams.Message = GameEntry.Localization.GetString("IsUse") + dRBags.GetDataRow(int.Parse(transform.name.Split('|')[0])).SynthesisNum + GameEntry.Localization.GetString("Unit") + dRBags.GetDataRow(int.Parse(transform.name.Split('|')[0])).PropsName + GameEntry.Localization.GetString("HeChangCount") + dRBags.GetDataRow(dRBags.GetDataRow(int.Parse(transform.name.Split('|')[0])).SynthesisProps).PropsName;
            heChengParams.OnClickConfirm = AfterHeCheng;


        }
        else
        {
            // Mode 1 sets no OnClickConfirm, so nothing is consumed.
            heChengParams.Mode = 1;
            heChengParams.Message = GameEntry.Localization.GetString("ShuLiangBuZu");
        }

        UIExtension.OpenDialog(GameEntry.UI, heChengParams);


    }
    /// <summary>
    /// Runs only from the confirm button. It reads the id and count from the name again, and
    /// UpdateBagData then rewrites that name.
    /// </summary>
    private void AfterHeCheng(object obj)
    {

        //发放奖励消息

        //获得道具数据

        //增加背包物品
        string str = GameEntry.Localization.GetString("CongratulationHeChang") + dRBags.GetDataRow(dRBags.GetDataRow(int.Parse(transform.name.Split('|')[0])).SynthesisProps).PropsName + "x" + 1 + GameEntry.Localization.GetString("SeeInBag");

        UIExtension.OpenUIForm(GameEntry.UI, UIFormId.RewardForm, str);

        // Grants one SynthesisProps item before this item's SynthesisNum is taken off.
        GameEntry.BagItemManager.AddBagItem(dRBags.GetDataRow(int.Parse(transform.name.Split('|')[0])).SynthesisProps, 1);

        UpdateBagData(int.Parse(transform.name.Split('|')[0]), dRBags.GetDataRow(int.Parse(transform.name.Split('|')[0])).SynthesisNum);

        Debug.Log("合成成功,删除背包内物品");
    }


    public void OnClickHeXiaoBtn()
    {
        DialogParams xiaoHeParams = new DialogParams();
        // Uses the same SynthesisNum threshold as heCheng.
        if (float.Parse(transform.name.Split('|')[1]) >= dRBags.GetDataRow(int.Parse(transform.name.Split('|')[0])).SynthesisNum)
        {
            xiaoHeParams.Mode = 2;
            xiaoHeParams.OnClickConfirm = AfterHeXiao;
            xiaoHeParams.Message = GameEntry.Localization.GetString("IsHeXiao");
        }
        else
        {
            xiaoHeParams.Mode = 1;
            xiaoHeParams.Message = GameEntry.Localization.GetString("ShuLiangBuZu");
        }
        UIExtension.OpenDialog(GameEntry.UI, xiaoHeParams);
    }
    private void AfterHeXiao(object obj)
    {
        // Takes SynthesisNum off before the success dialog opens.
        UpdateBagData(int.Parse(transform.name.Split('|')[0]), dRBags.GetDataRow(int.Parse(transform.name.Split('|')[0])).SynthesisNum);
        DialogParams xiaoHeParams = new DialogParams();
        xiaoHeParams.Mode = 1;
        xiaoHeParams.Message = GameEntry.Localization.GetString("CongratulationHeXiao");
        UIExtension.OpenDialog(GameEntry.UI, xiaoHeParams);

        Debug.Log("核销成功,删除背包内物品");
    }

    /// <summary>
    /// All lines are read before the FileStream opens with FileMode.Create, which empties the file.
    /// Writing them back afterwards keeps the other items.
    /// </summary>
    private void UpdateBagData(int id, float num)//物品id 物品数量
    {
        //找到文件
        //获取所有数据
        string path = Application.persistentDataPath + "/" + "bag.txt";

        string[] strList = File.ReadAllLines(path);
        FileStream file = new FileStream(path, FileMode.Create);
        StreamWriter sw = new StreamWriter(file);
        // Every line is rewritten as its first two '|' fields; anything after the second '|' is
        // not kept.
        for (int i = 0; i < strList.Length; i++)
        {
            //如果是这个物品
            if (id == int.Parse(strList[i].Split('|')[0]))
            {
                //当输入的数值符合，然后就 （物品数量-消耗数量）
                float a = float.Parse(strList[i].Split('|')[1]) - num;
                // With "7|5" and num 3, the line becomes "7|2" and the text "x2". At exactly 0 the
                // entry is hidden, but "7|0" is still written to the file.
                if (a != 0)
                {
                    //设置界面数量
                    propsNumText.text = "x" + a;
                }
                else
                {
                    this.gameObject.SetActive(false);
                }
                //修改这个节点值改变
                sw.WriteLine(strList[i].Split('|')[0] + "|" + a);
                // Renaming keeps the next click's count check in step with the file.
                transform.name = strList[i].Split('|')[0] + "|" + a;
            }
            else
            {
                sw.WriteLine(strList[i].Split('|')[0] + "|" + strList[i].Split('|')[1]);
            }
        }
        // Closing the writer flushes it before the underlying stream is closed.
        sw.Close();
        file.Close();
    }



}
