/*
 * Shows one schedule event's details, lets the user keep a personal note for it, and guides to the
 * event's spot. OnOpen takes the schedule row id from userData, fills the texts from the
 * DRMarketSchedule row, and caches the event's market id and the map position of its aim place.
 * The id string doubles as the PlayerPrefs key, so OnClickFinish saves the note under it and
 * loadData reads it back on the next open. Guiding is only possible when the event belongs to the
 * map currently shown in GameData.
 */
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;

public class ScheduleDetailForm : UGuiForm
{
    public Text scheduleNameText;
    public Text dataText;
    public Text locationText;
    public Text aimText;
    public InputField noteInput;
    int marketId;
    string item;
    int scheduldAimPlaceId;
    int posX;
    int posY;
    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);
    }

    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        // Cleared first so that, when no note is stored for this id, the previous event's note
        // does not stay in the field.
        noteInput.text = string.Empty;
        // The id string is kept as the PlayerPrefs key used by OnClickFinish and loadData;
        // int.Parse below throws if userData is not an integer string.
        item = userData.ToString();
        var idtMMP = GameEntry.DataTable.GetDataTable<DRMarketSchedule>();
        scheduleNameText.text = idtMMP.GetDataRow(int.Parse(userData.ToString())).Name;
        dataText.text = idtMMP.GetDataRow(int.Parse(userData.ToString())).StartDate + " "
            + idtMMP.GetDataRow(int.Parse(userData.ToString())).EndDate + " "
            + idtMMP.GetDataRow(int.Parse(userData.ToString())).StartTime + "-"
            + idtMMP.GetDataRow(int.Parse(userData.ToString())).EndTime;
        locationText.text = idtMMP.GetDataRow(int.Parse(userData.ToString())).AimPlace;
        aimText.text = idtMMP.GetDataRow(int.Parse(userData.ToString())).AimPlaceName;
        marketId = idtMMP.GetDataRow(int.Parse(userData.ToString())).MarketId;
        scheduldAimPlaceId = idtMMP.GetDataRow(int.Parse(userData.ToString())).AimPlaceID;
        // The aim place id from the schedule row selects a DRMarketAimPlace row, whose PosX/PosY
        // become the guide target.
        var idtMMG = GameEntry.DataTable.GetDataTable<DRMarketAimPlace>();
        posX = idtMMG.GetDataRow(scheduldAimPlaceId).PosX;
        posY = idtMMG.GetDataRow(scheduldAimPlaceId).PosY;
        loadData();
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
    }

    public void OnClickCloseBtn()
    {
        Close();
    }

    public void OnClickFinish()
    {
        // Overwrites any note already stored for this schedule id; an empty field stores an empty
        // string rather than deleting the key.
        PlayerPrefs.SetString(item, noteInput.text);
    }

    public void OnClickGuideBtn()
    {
        // Guiding needs the event's market to match the current map, because the stored position
        // is only meaningful on that map.
        if (marketId == GameEntry.GameData.aCurrentMarketMap.id)
        {
            Debug.Log("marketId="+ marketId+"   Id="+ GameEntry.GameData.aCurrentMarketMap.id);
            var point = new StarPoint();
            point.x = posX;
            point.y = posY;
            // The target is handed over through shared GameData rather than by a call, and the
            // form closes right after.
            GameEntry.GameData.starPoint = point;
            Debug.Log("GameEntry.GameData.starPoint.X="+ GameEntry.GameData.starPoint.x+"   GameEntry.GameData.starPoint.y="+ GameEntry.GameData.starPoint.y);
            Close();
        }
        else
        {
            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.MessageForm);
            GameEntry.Event.Fire(ShowMessageEventArgs.EventId, new ShowMessageEventArgs(GameEntry.Localization.GetString("ScheduleDetailForm.NotInGuide")));
        }
    }

    private void loadData()
    {
        // Without a saved key the field stays empty from the clearing in OnOpen.
        if (PlayerPrefs.HasKey(item))
        {
            noteInput.text = PlayerPrefs.GetString(item);
        }
        else
        {
            Debug.Log("没有此KEY");
        }
    }
}
