/*
 * Fills one mission row from the mission table, using the GameObject's name as the row Id, and
 * shows the player's progress stored in PlayerPrefs under that same name. Start loads the
 * localized labels, mission texts, reward count and reward icon once. Update polls the saved
 * progress every frame and redraws the row when it differs from the shown value, switching between
 * the progress view and the completed marker.
 */
using GameFramework.DataTable;
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;

public class MissionItem : MonoBehaviour
{
    public Text missionName;
    public Text missionContent;
    public Text rewardNum;
    public Text missionCurrentProgress;
    public Text missionProgress;
    public int progress;
    public Image icon;
    /// <summary>
    /// PlayerPrefs key for this mission's progress, equal to the row Id, so the name must be set
    /// before Start runs.
    /// </summary>
    string key;
    public Text rewardText;
    public Text progressText;
    public Text missionDes;

    public GameObject complete;
    public GameObject progressObj;
    IDataTable<DRMissionData> drData;

    void Start()
    {
        rewardText.text = GameEntry.Localization.GetString("MissionItem.MissionReward");
        progressText.text = GameEntry.Localization.GetString("MissionItem.MissionProgress");
        missionDes.text = GameEntry.Localization.GetString("MissionItem.MissionDestrible");

        drData = GameEntry.DataTable.GetDataTable<DRMissionData>();
        IDataTable<DRBagItem> idtBag = GameEntry.DataTable.GetDataTable<DRBagItem>();
        key = transform.name;
        missionName.text = drData.GetDataRow(int.Parse(transform.name)).MissionName;
        missionContent.text = drData.GetDataRow(int.Parse(transform.name)).MissionDescribe;
        rewardNum.text = drData.GetDataRow(int.Parse(transform.name)).RewardNum.ToString();
        missionProgress.text = drData.GetDataRow(int.Parse(transform.name)).TotalProgress.ToString();
        // The reward's bag row supplies the icon file name, which is loaded from
        // "IconPath/<name>.png".
        ResourceUtility.LoadUISprite("IconPath/" + idtBag.GetDataRow(drData.GetDataRow(int.Parse(transform.name)).RewardId).IconPath + ".png", icon, false);
        getMissionProgress();
    }

    void Update()
    {
        // GetInt returns 0 for a missing key, which matches the "0" that getMissionProgress
        // writes, so an unsaved mission does not redraw every frame.
        if (PlayerPrefs.GetInt(key) != int.Parse(missionCurrentProgress.text))
        {
            getMissionProgress();
        }
    }

    void getMissionProgress()
    {
        if (PlayerPrefs.HasKey(key))
        {
            missionCurrentProgress.text = PlayerPrefs.GetInt(key).ToString();
        }
        else
        {
            missionCurrentProgress.text = "0";
        }
        // Missions with RepeatComplete 0 show the completed marker once saved progress reaches
        // TotalProgress, for example 5 of 5; any other value always keeps the progress view.
        if (drData.GetDataRow(int.Parse(transform.name)).RepeatComplete == 0)
        {
            if (PlayerPrefs.GetInt(key) < drData.GetDataRow(int.Parse(transform.name)).TotalProgress)
            {
                progressObj.SetActive(true);
                complete.SetActive(false);
            }
            else
            {
                progressObj.SetActive(false);
                complete.SetActive(true);
            }
        }
        else
        {
            progressObj.SetActive(true);
            complete.SetActive(false);
        }
    }
 
}
