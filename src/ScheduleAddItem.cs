/*
 * One row of the schedule list. Start looks up the DRMarketSchedule row whose id is this object's
 * name and shows its time range as "start-end", its name and its target place. The toggle starts
 * checked if the name is in IdAddList. Update then mirrors the toggle into IdAddList every frame,
 * adding the name when checked and removing it when unchecked.
 */
using GameFramework.DataTable;
using TeltaTix;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 添加日程 ,从表格中读取当前地图日程
/// </summary>
public class ScheduleAddItem : MonoBehaviour {
    public Text timeText;
    public Text nameText;
    public Text aimPlaceText;
    public Toggle itemToggle;
    private List<string> itemList;
    void Start () {      
        IDataTable<DRMarketSchedule> dtMarketSchedule = GameEntry.DataTable.GetDataTable<DRMarketSchedule>();      
        // gameObject.name must parse as an int; ScheduleAddForm names each clone with its row Id.
        timeText.text = dtMarketSchedule.GetDataRow(int.Parse(gameObject.name)).StartTime + "-" + dtMarketSchedule.GetDataRow(int.Parse(gameObject.name)).EndTime;
        nameText.text = dtMarketSchedule.GetDataRow(int.Parse(gameObject.name)).Name;
        aimPlaceText.text = dtMarketSchedule.GetDataRow(int.Parse(gameObject.name)).AimPlaceName;
        itemToggle.isOn = false;
        for (int i = 0; i < GameEntry.GameData.IdAddList.Count;i++)
        {
            if (GameEntry.GameData.IdAddList.Contains(gameObject.name))
            {
                itemToggle.isOn = true;
            }
        }

    }
    private void Update()
    {
        if (itemToggle.isOn)
        {
            // The Contains check keeps each id in the list at most once.
            if (!GameEntry.GameData.IdAddList.Contains(gameObject.name))
            {
                GameEntry.GameData.IdAddList.Add(gameObject.name);
            }
        }
        else
        {
            if (GameEntry.GameData.IdAddList.Contains(gameObject.name))
            {
                GameEntry.GameData.IdAddList.Remove(gameObject.name);
            }
        }       
    }
}
