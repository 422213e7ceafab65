/*
 * Lists missions by creating one item per mission table row, named with that row's Id, under a
 * parent object, then filters them with two toggles. The local toggle shows rows whose MarketId
 * equals the current entrance Id, and the global toggle shows rows with any other MarketId. Both
 * toggles skip rows whose IsShow is not 1. Items are built on every open and destroyed on close,
 * so the list matches the table each time the form appears.
 */
using UnityEngine;
using UnityEngine.UI;
using GameFramework.DataTable;
using TeltaTix;

public class MissionForm : UGuiForm
{
    IDataTable<DRMissionData> idtMMB;
    public GameObject parent;
    private int itemName;
    public Toggle localToggle;
    public Toggle globalToggle;
    public GameObject missionItem;

    protected internal override void OnInit(object userData)
    {
        base.OnInit(userData);
        idtMMB = GameEntry.DataTable.GetDataTable<DRMissionData>();

    }
    protected internal override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        initMissionData();
        localToggle.isOn = true;
        globalToggle.isOn = false;
        valueChange();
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
        destroyChild();
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays the same during this loop
    /// and every index stays valid.
    /// </summary>
    void destroyChild()
    {
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            Destroy(parent.transform.GetChild(i).gameObject);
        }
        Debug.Log("删除");
    }

    void initMissionData()
    {

        foreach (DRMissionData item in idtMMB)
        {
            loadItem(item.Id.ToString());
        }
    }
    void loadItem(string mName)
    {
        GameObject prefabs = Instantiate(missionItem);
        prefabs.transform.SetParent(parent.transform);
        prefabs.transform.localScale = Vector3.one;
        prefabs.name = mName;
    }

    /// <summary>
    /// Hides every item first, then re-enables only those that match the selected toggle; with
    /// neither toggle on, the list stays empty. Each child name is parsed back into the row Id that
    /// loadItem gave it.
    /// </summary>
    public void valueChange()
    {
        IDataTable<DRMissionData> idtMission = GameEntry.DataTable.GetDataTable<DRMissionData>();
        setChildActive();
        if (localToggle.isOn)
        {
            // Moving the chosen toggle to the end of its sibling list draws it above the other
            // toggle.
            localToggle.transform.SetAsLastSibling();
            for (int i = 0; i < parent.transform.childCount; i++)
            {
                if (idtMission.GetDataRow(int.Parse(parent.transform.GetChild(i).name)).MarketId == GameEntry.GameData.entranceID && idtMission.GetDataRow(int.Parse(parent.transform.GetChild(i).name)).IsShow==1)
                {
                    parent.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
        else if(globalToggle.isOn)
        {
            globalToggle.transform.SetAsLastSibling();
            for (int i = 0; i < parent.transform.childCount; i++)
            {
                if (idtMission.GetDataRow(int.Parse(parent.transform.GetChild(i).name)).MarketId != GameEntry.GameData.entranceID && idtMission.GetDataRow(int.Parse(parent.transform.GetChild(i).name)).IsShow == 1)
                {
                    parent.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
    }
    public void setChildActive()
    {
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            parent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void OnClickCloseBtn()
    {
        Close();
    }

}
