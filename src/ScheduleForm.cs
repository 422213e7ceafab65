/*
 * Shows the current month's schedule: a horizontal row of day cells and a list of the saved events
 * that start on the selected day. Saved event ids come from Schedule.txt into the shared
 * GameData.IdAddList once in OnInit; event items and deletion in ScheduleItem change that same
 * list. Each resume rebuilds today's events and the month's day cells and scrolls near today.
 * Picking another day elsewhere is signalled through GameData.toggleName, which OnUpdate polls,
 * rebuilds from and clears. Children are destroyed before closing or opening another form, so
 * every rebuild starts from an empty parent.
 */
using GameFramework.DataTable;
using GameFramework.Localization;
using TeltaTix;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ScheduleForm : UGuiForm
{
    public Text titleText;
    public Text locationText;
    public Text dataText;
    public GameObject itemObj;
    public GameObject itemParent;
    GameObject gameObj;
    public GameObject dataItem;
    public GameObject dataItemParent;
    GameObject dataObj;
    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);
        // Run once per form instance; ids are appended to IdAddList, so loading again would add
        // duplicates.
        loadData();
    }

    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        titleText.text = GameEntry.Localization.GetString("ScheduleForm.Title");
        locationText.text = GameEntry.GameData.aCurrentMarketMap.mapName;
        dataText.text = DateTime.Now.Year + "/" + DateTime.Now.Month;
    }

    protected internal override void OnResume()
    {
        base.OnResume();
        // Today as yyyyMMdd, the form of each row's StartDate and of the day cells' names.
        createNew(DateTime.Now.ToString("yyyyMMdd"));
        CreateDataItem();
        setContentPosition();
    }

    protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        base.OnUpdate(elapseSeconds, realElapseSeconds);
        // Consuming the value by resetting it to empty makes each day selection rebuild the list
        // once instead of every frame.
        if (GameEntry.GameData.toggleName != string.Empty)
        {
            changeDate(GameEntry.GameData.toggleName);
            GameEntry.GameData.toggleName = string.Empty;
        }
    }

    protected internal override void OnClose(object userData)
    {
        base.OnClose(userData);
        DestroyChild(itemParent);
        DestroyChild(dataItemParent);
    }

    public void OnClickCloseBtn()
    {
        Close();
        DestroyChild(itemParent);
        DestroyChild(dataItemParent);
    }

    public void OnClickAdd()
    {
        DestroyChild(itemParent);
        DestroyChild(dataItemParent);
        UIExtension.OpenUIForm(GameEntry.UI, UIFormId.ScheduleAddForm);
    }

    private void loadData()
    {
        string path = Application.persistentDataPath + "/Schedule.txt";
        if (File.Exists(path))
        {
            string[] list = File.ReadAllLines(path);
            for (int i = 0; i < list.Length; i++)
            {
                var idtMMP = GameEntry.DataTable.GetDataTable<DRMarketSchedule>();
                // Each line is expected to be one schedule row id; createNew and ScheduleItem
                // parse these with int.Parse.
                GameEntry.GameData.IdAddList.Add(list[i]);

            }
        }
        else
        {
            Debug.Log("路径不存在");
        }
    }

    private void createNew(string date)
    {
        var idt = GameEntry.DataTable.GetDataTable<DRMarketSchedule>();
        for (int i = 0; i < GameEntry.GameData.IdAddList.Count; i++)
        {
            // Only rows whose StartDate string equals the given date get an item; the item's name
            // is the row id, which ScheduleItem.Start reads back.
            if (idt.GetDataRow(int.Parse(GameEntry.GameData.IdAddList[i])).StartDate == date)
            {
                gameObj = Instantiate(itemObj);
                gameObj.transform.SetParent(itemParent.transform);
                gameObj.name = GameEntry.GameData.IdAddList[i];
            }
        }
    }

    public void DestroyChild(GameObject item)
    {
        Debug.Log("skill");
        // Destroy only takes effect later in the frame, so childCount stays constant and indexing
        // from 0 reaches every child.
        for (int j = 0; j < item.transform.childCount; j++)
        {
            Destroy(item.transform.GetChild(j).gameObject);
        }
    }

    private void CreateDataItem()
    {
        for (int i = 0; i < DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month); i++)
        {
            dataObj = Instantiate(dataItem);
            dataObj.transform.SetParent(dataItemParent.transform);
            // Cells are named year, two-digit month and two-digit day; for example 5 March 2024 (i
            // = 4) gives "20240305", and ScheduleItem.OnClickDele finds a cell by this name.
            if (i < 9)
            {
                if (DateTime.Now.Month <= 9)
                {
                    dataObj.name = DateTime.Now.Year.ToString() + 0.ToString() + DateTime.Now.Month.ToString() + 0.ToString() + (i + 1).ToString();
                }
                else
                {
                    dataObj.name = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + 0.ToString() + (i + 1).ToString();
                }
            }
            else
            {
                if (DateTime.Now.Month <= 9)
                {
                    dataObj.name = DateTime.Now.Year.ToString() + 0.ToString() + DateTime.Now.Month.ToString() + (i + 1).ToString();
                }
                else
                {
                    dataObj.name = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + (i + 1).ToString();
                }
            }
        }
    }

    void changeDate(string date)
    {
        DestroyChild(itemParent);
        createNew(date);
    }

    private void setContentPosition()
    {
        // Shifts the grid left so a cell a few days before today is at the start; with today the
        // 10th, cell width 100 and spacing 10, index is 6 and the offset is 6*100 + 10*5 = 650.
        int index = DateTime.Now.Day - 4;
        var height = dataItemParent.GetComponent<GridLayoutGroup>().cellSize.x;
        var spacing = dataItemParent.GetComponent<GridLayoutGroup>().spacing.x;
        var num = index * height + spacing * (index - 1);
        dataItemParent.GetComponent<RectTransform>().localPosition = new Vector3(-num, 0, 0);
    }
}
