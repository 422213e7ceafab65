/*
 * Lets the user pick schedule entries of the current market map. On open, one scheduleItem is
 * created under itemParent for each DRMarketSchedule row with the current map's MarketId and State
 * 1, and each clone is named with the row Id. The selection lives in GameData.IdAddList, which
 * each ScheduleAddItem keeps in step with its toggle every frame. OK writes that list to
 * Schedule.txt in the persistent data path, one id per line. Closing destroys every item.
 */
using GameFramework.DataTable;
using TeltaTix;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 日程添加-界面
/// </summary>
public class ScheduleAddForm : UGuiForm
{
    
    public Text titleText;
    public Text locationText;
    public Text dataText;
    public GameObject scheduleItem;
    /// <summary>
    /// Holds only the most recently created clone.
    /// </summary>
    private GameObject gameObj;
    //父物体
    public GameObject itemParent;
    //全选
    public Toggle allChooseToggle;

    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);
    }
    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        //匹配当前地图
        IDataTable<DRMarketSchedule> dtMarketSchedule = GameEntry.DataTable.GetDataTable<DRMarketSchedule>();
        foreach(DRMarketSchedule g in dtMarketSchedule)
        {     
            Debug.Log("ID="+g.State);
            if (GameEntry.GameData.aCurrentMarketMap.id == g.MarketId && g.State == 1)
            {
                gameObj = Instantiate(scheduleItem);
                gameObj.transform.SetParent(itemParent.transform);
                // The row Id as a string is the item's key: ScheduleAddItem parses it back with
                // int.Parse, and IdAddList stores these names.
                gameObj.name = g.Id.ToString();
            }
        }
        titleText.text = GameEntry.Localization.GetString("ScheduleAddForm.Title");
        //获取项目名称
        locationText.text = GameEntry.GameData.aCurrentMarketMap.mapName;
        //获取年月
        dataText.text = DateTime.Now.Year + "/" + DateTime.Now.Month;
        //勾选跟随已保存的日程
        for (int i = 0; i < itemParent.transform.childCount; i++)
        {
            // Each toggle starts checked if its id is already in IdAddList; every child must carry
            // a ScheduleAddItem.
            itemParent.transform.GetChild(i).GetComponent<ScheduleAddItem>().itemToggle.isOn = GameEntry.GameData.IdAddList.Contains(itemParent.transform.GetChild(i).name);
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
        // Iterating from the last index keeps the remaining indices valid. Detaching first removes
        // each child from itemParent at once, since Destroy only takes effect at the end of the
        // frame.
        for (int i = itemParent.transform.childCount - 1; i >= 0; i--)
        {
            Transform child = itemParent.transform.GetChild(i);
            child.SetParent(null);
            Destroy(child.gameObject);
        }
        base.OnClose(userData);
    }
    public void OnClickCloseBtn()
    {
        Close();
    }
    public void OnClickOk()
    {
        // The file is written before the form closes.
        createFile();
        Close();
    }
    /// <summary>
    /// 全选开关
    /// </summary>
    public void OnClickAllChoose()
    {
        if (allChooseToggle.isOn)
        {
            for (int i = 0; i < itemParent.transform.childCount; i++)
            {
                // The toggle is reached as child index 4 of each item rather than through
                // itemToggle.
                itemParent.transform.GetChild(i).GetChild(4).GetComponent<Toggle>().isOn = true;              
            }
            Debug.Log("全部选择");
        }
        else
        {
            for (int i = 0; i < itemParent.transform.childCount; i++)
            {
                itemParent.transform.GetChild(i).GetChild(4).GetComponent<Toggle>().isOn = false;
            }
            Debug.Log("全部取消");
        }
    }
    private void createFile()
    {
        string path = Application.persistentDataPath + "/Schedule.txt";
        // The old file is deleted because FileMode.CreateNew throws if the file exists; the new
        // file holds only the current list.
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        FileStream fs = new FileStream(path, FileMode.CreateNew);
        StreamWriter sw = new StreamWriter(fs);     
        for (int i=0; i <GameEntry.GameData.IdAddList.Count;i++)
        {
            sw.WriteLine(GameEntry.GameData.IdAddList[i]);
            
        }
        sw.Close();
        fs.Close();
    }
}
