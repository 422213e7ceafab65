/*
 * One saved event in the schedule list, built by ScheduleForm with the schedule row id as its
 * GameObject name. Start reads the row from that name, shows time, name and place, caches the
 * guide position and greys the item when the event is on another market's map. The item can open
 * the detail form, set the guide target, or delete the event from the shared id list and from
 * Schedule.txt. A horizontal swipe slides its content between two positions.
 */
using DG.Tweening;
using GameFramework.DataTable;
using TeltaTix;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScheduleItem : MonoBehaviour
{
    public Text timeText;
    public Text nameText;
    public Text aimPlaceText;
    List<string> itemList;
    int marketId;
    int scheduldAimPlaceId;
    int posX;
    int posY;
    ScheduleForm scheduleObj;
    public RectTransform moveRect;
    public GameObject grayImage;
    Vector2 firstPos;
    Vector2 secondPos;
    void Start()
    {
        itemList = GameEntry.GameData.IdAddList;
        // The enclosing ScheduleForm is needed for its dataItemParent in OnClickDetail and
        // OnClickDele.
        scheduleObj = transform.GetComponentInParent<ScheduleForm>();
        var idtMMP = GameEntry.DataTable.GetDataTable<DRMarketSchedule>();
        // The row id comes from the GameObject name set by ScheduleForm.createNew; a name that is
        // not an integer makes int.Parse throw.
        timeText.text = idtMMP.GetDataRow(int.Parse(transform.name)).StartTime + "-" + idtMMP.GetDataRow(int.Parse(transform.name)).EndTime;
        nameText.text = idtMMP.GetDataRow(int.Parse(transform.name)).Name;
        aimPlaceText.text = idtMMP.GetDataRow(int.Parse(transform.name)).AimPlaceName;
        marketId = idtMMP.GetDataRow(int.Parse(transform.name)).MarketId;
        scheduldAimPlaceId = idtMMP.GetDataRow(int.Parse(transform.name)).AimPlaceID;
        var idtMMG = GameEntry.DataTable.GetDataTable<DRMarketAimPlace>();
        posX = idtMMG.GetDataRow(scheduldAimPlaceId).PosX;
        posY = idtMMG.GetDataRow(scheduldAimPlaceId).PosY;
        // The grey overlay marks events that the guide button cannot locate on the current map.
        if (marketId != GameEntry.GameData.aCurrentMarketMap.id)
        {
            grayImage.SetActive(true);
        }
        else
        {
            grayImage.SetActive(false);
        }
    }

    void Update()
    {
    }

    public void OnClickDetail()
    {
        Debug.Log("进入详情界面");
        // Clears both lists of the schedule form, this item included; ScheduleForm.OnResume
        // rebuilds them.
        for (int i = 0; i < transform.parent.transform.childCount; i++)
        {
            Destroy(transform.parent.transform.GetChild(i).gameObject);
        }
        for (int j = 0; j < scheduleObj.dataItemParent.transform.childCount; j++)
        {
            Destroy(scheduleObj.dataItemParent.transform.GetChild(j).gameObject);
        }
        // The row id is passed as userData, which ScheduleDetailForm parses and also uses as its
        // note key.
        UIExtension.OpenUIForm(GameEntry.UI, UIFormId.ScheduleDetailForm, transform.name);
    }

    public void OnClickGuideBtn()
    {

        if (marketId == GameEntry.GameData.aCurrentMarketMap.id)
        {
            var point = new StarPoint();
            point.x = posX;
            point.y = posY;
            GameEntry.GameData.starPoint = point;
            Debug.Log("GameEntry.GameData.starPoint.X=" + GameEntry.GameData.starPoint.x + "   GameEntry.GameData.starPoint.y=" + GameEntry.GameData.starPoint.y);
        }
        else
        {
            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.MessageForm);
            GameEntry.Event.Fire(ShowMessageEventArgs.EventId, new ShowMessageEventArgs(GameEntry.Localization.GetString("ScheduleDetailForm.NotInGuide")));
        }
    }

    public void OnClickDele()
    {
        Debug.Log("删除");
        Debug.Log("idList.count=" + GameEntry.GameData.IdAddList.Count);
        // Removes the first matching id from the list shared with ScheduleForm, so a duplicate id
        // keeps one entry.
        GameEntry.GameData.IdAddList.Remove(transform.name);
        Destroy(gameObject);
        var idtMMP = GameEntry.DataTable.GetDataTable<DRMarketSchedule>();
        // Destroy is deferred, so the name is still readable here after the call above.
        string date = idtMMP.GetDataRow(int.Parse(transform.name)).StartDate;
        bool dateStillSaved = false;
        for (int k = 0; k < idtMMP.GetAllDataRows().Length; k++)
        {
            if (idtMMP.GetAllDataRows()[k].StartDate == date && GameEntry.GameData.IdAddList.Contains(idtMMP.GetAllDataRows()[k].Id.ToString()))
            {
                dateStillSaved = true;
            }
        }
        if (!dateStillSaved)
        {
            // The day cell is found by the StartDate string, so this only succeeds when it
            // matches a cell name built by CreateDataItem; its children 4 and 5 are hidden.
            scheduleObj.dataItemParent.transform.Find(date).GetChild(4).gameObject.SetActive(false);
            scheduleObj.dataItemParent.transform.Find(date).GetChild(5).gameObject.SetActive(false);
        }
        string path = Application.persistentDataPath + "/Schedule.txt";
        if (File.Exists(path))
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            // The file is recreated from the in-memory list, one id per line, so it mirrors
            // IdAddList after the removal.
            FileStream file = new FileStream(path, FileMode.Create);
            StreamWriter sw = new StreamWriter(file);
            for (int i = 0; i < GameEntry.GameData.IdAddList.Count; i++)
            {
                sw.WriteLine(GameEntry.GameData.IdAddList[i]);
            }
            sw.Close();
            file.Close();
        }
        else
        {
            Debug.Log("路径不存在");
        }
        Debug.Log("idList.count=" + GameEntry.GameData.IdAddList.Count);
    }

    public void pointDown(BaseEventData eventData)
    {
        Debug.Log("PointDown");
        firstPos = Input.mousePosition;
    }

    public void pointUp(BaseEventData eventData)
    {
        Debug.Log("PointUp");
        secondPos = Input.mousePosition;
        // Press and release x positions are compared; releasing further left slides the content to
        // -230, releasing further right slides it back to 0, and equal positions do nothing.
        if (Mathf.Abs(firstPos.x) > Mathf.Abs(secondPos.x))
        {
            print("左移");
            // The tween moves the content over 0.2 seconds in local coordinates.
            moveRect.transform.DOLocalMove(new Vector3(-230, 0), 0.2f);
        }
        else if (Mathf.Abs(firstPos.x) < Mathf.Abs(secondPos.x))
        {
            print("右移");
            moveRect.transform.DOLocalMove(new Vector3(0, 0), 0.2f);
        }
    }
}
