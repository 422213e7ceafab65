/*
 * Shows one shop entry and carries out its purchase. The GameObject's name is parsed as the
 * shop-table row id, and Start fills the labels and icons from that row and from the bag-item row
 * it refers to. buyProps reads the player's balance of the cost currency from bag.txt in
 * persistent storage and compares it with the row's cost. On success it adds the item through the
 * bag manager, writes the reduced balance back and opens the reward form; otherwise it opens a
 * dialog. Start must run before buyProps, because it is what loads both tables.
 */
using GameFramework.DataTable;
using TeltaTix;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{

    IDataTable<DRShopData> drData;

    IDataTable<DRBagItem> drBagData;

    public Text shopName;
    public Text shopNum;
    public Text shopCost;
    public Image shopIcon;
    public Image propsIcon;

    public float bagCount=0;
    // Start is called before the first frame update
    void Start()
    {
        drData = TeltaTix.GameEntry.DataTable.GetDataTable<DRShopData>();
        drBagData = TeltaTix.GameEntry.DataTable.GetDataTable<DRBagItem>();
        // The shop row only holds PropsId, so the display name comes from the bag-item table row
        // with that id.
        shopName.text = drBagData.GetDataRow(drData.GetDataRow(int.Parse(this.transform.name)).PropsId).PropsName;
        shopNum.text = drData.GetDataRow(int.Parse(this.transform.name)).PropsNum.ToString();
        // A cost of 0 hides the currency icon and shows a localized label instead of the number.
        if (drData.GetDataRow(int.Parse(this.transform.name)).Cost == 0)
        {
            propsIcon.gameObject.SetActive(false);
            shopCost.text = TeltaTix.GameEntry.Localization.GetString("ShopItem.Cost");
        }
        else
        {
            shopCost.text = drData.GetDataRow(int.Parse(this.transform.name)).Cost.ToString();
        }
        TeltaTix.ResourceUtility.LoadUISprite("IconPath/" + drBagData.GetDataRow(drData.GetDataRow(int.Parse(this.transform.name)).PropsId).IconPath + ".png", shopIcon);
        // CostUnit 0 uses the money icon; any other value is looked up as a bag-item id and that
        // item's icon is shown.
        if (drData.GetDataRow(int.Parse(this.transform.name)).CostUnit == 0) TeltaTix.ResourceUtility.LoadUISprite("IconPath/money.png", propsIcon);
        else TeltaTix.ResourceUtility.LoadUISprite("IconPath/" + drBagData.GetDataRow(drData.GetDataRow(int.Parse(this.transform.name)).CostUnit).IconPath + ".png", propsIcon);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void buyProps()
    {
        // getBagData returns 0 for an id with no line, so a zero-cost row passes this check even
        // then; a balance of 30 against a cost of 50 opens the dialog.
        if (getBagData(drData.GetDataRow(int.Parse(this.transform.name)).CostUnit) >= drData.GetDataRow(int.Parse(this.transform.name)).Cost)
        {
            Debug.Log("购买成功");
            TeltaTix.GameEntry.BagItemManager.AddBagItem(drData.GetDataRow(int.Parse(this.transform.name)).PropsId, drData.GetDataRow(int.Parse(this.transform.name)).PropsNum);
            // With a balance of 120 and a cost of 50, bagCount becomes 70 and setBagData writes it
            // back.
            bagCount = getBagData(drData.GetDataRow(int.Parse(this.transform.name)).CostUnit) - drData.GetDataRow(int.Parse(this.transform.name)).Cost;
            setBagData(drData.GetDataRow(int.Parse(this.transform.name)).CostUnit, bagCount);
            
            string text = TeltaTix.GameEntry.Localization.GetString("CongratulationGetPorps")+ drBagData.GetDataRow(drData.GetDataRow(int.Parse(this.transform.name)).PropsId).PropsName + "x" + drData.GetDataRow(int.Parse(this.transform.name)).PropsNum;
            TeltaTix.UIExtension.OpenUIForm(TeltaTix.GameEntry.UI, TeltaTix.UIFormId.RewardForm,text);
        }
        else
        {
            TeltaTix.DialogParams dialogParams = new TeltaTix.DialogParams();
            dialogParams.Mode = 1;
            dialogParams.Message = TeltaTix.GameEntry.Localization.GetString("ShuLiangBuZu");
            TeltaTix.UIExtension.OpenDialog(TeltaTix.GameEntry.UI, dialogParams);
        }
    }

    /// <summary>
    /// Scans every line and keeps the last match, returning 0 if nothing matches; each line must be
    /// an int, '|', then a float, or Parse throws.
    /// </summary>
    float getBagData(int id)
    {
        string path = Application.persistentDataPath + "/bag.txt"; //定义本地路径  
        FileInfo t = new FileInfo(path);
        if (!t.Exists)
        {
            var a = t.CreateText();
            a.Dispose();  //创建该文件  
        }
        string[] words = File.ReadAllLines(path);//读取文件，并按行返回数组 
        float count = 0;
        for (int i = 0; i < words.Length; i++)
        {
            if (int.Parse(words[i].Split('|')[0]) == id)
            {
                count = float.Parse(words[i].Split('|')[1]);
                Debug.Log("id=" + id);
            }
        }
        Debug.Log("count=" + count);
        return count;
    }

    void setBagData(int id, float num)
    {
        string path = Application.persistentDataPath + "/bag.txt"; //定义本地路径  
        StreamWriter sw;    //创建文件流对象 
        FileInfo t = new FileInfo(path);
        if (!t.Exists)
        {
            var a = t.CreateText();
            a.Dispose();  //创建该文件  
        }
        // The lines are read before FileMode.Create truncates the file, so this order keeps the
        // old contents.
        string[] words = File.ReadAllLines(path);//读取文件，并按行返回数组 
        FileStream fs = new FileStream(path, FileMode.Create); //文件流实例化  
        sw = new StreamWriter(fs);//文件实例化 
        for (int i = 0; i < words.Length; i++)
        {
            // Only ids already in the file are rewritten with the new value; other lines keep
            // their first two fields and their order.
            if (int.Parse(words[i].Split('|')[0]) == id)
            {
                sw.WriteLine(id + "|" + num);
            }
            else sw.WriteLine(words[i].Split('|')[0] + "|" + words[i].Split('|')[1]);
        }

        sw.Close();//关闭文件  
        fs.Close();//关闭文件 
    }
}
