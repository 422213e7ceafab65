/*
 * Counts mission progress. Each MissionOriginEventArgs (a sign found, a content opened, a quiz
 * answered...) advances the missions of that completion type whose requirement names it (an empty
 * or "0" requirement takes any name; several names are separated by ',' ';' or '|'). Each name
 * counts once per mission. Progress is kept in PlayerPrefs under the mission Id, where MissionItem
 * shows it; each time progress reaches a multiple of TotalProgress the mission's reward goes into the
 * bag, and a mission that does not repeat stops at TotalProgress (so it pays once).
 */
using GameFramework.DataTable;
using GameFramework.Event;
using System.Collections.Generic;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace TeltaTix
{
    public class MissionManager : GameFrameworkComponent
    {
        private static readonly char[] RequireSplit = new char[] { ',', ';', '|' };
        private EventComponent eventComponent;

        private void Start()
        {
            eventComponent = UnityGameFramework.Runtime.GameEntry.GetComponent<EventComponent>();
            eventComponent.Subscribe(MissionOriginEventArgs.EventId, OnMissionOrigin);
        }

        private void OnDestroy()
        {
            if (eventComponent != null)
            {
                eventComponent.Unsubscribe(MissionOriginEventArgs.EventId, OnMissionOrigin);
            }
        }

        private void OnMissionOrigin(object sender, GameEventArgs e)
        {
            MissionOriginEventArgs ne = (MissionOriginEventArgs)e;
            IDataTable<DRMissionData> dtMission = UnityGameFramework.Runtime.GameEntry.GetComponent<DataTableComponent>().GetDataTable<DRMissionData>();
            if (dtMission == null)
            {
                return;
            }
            foreach (DRMissionData mission in dtMission)
            {
                if (mission.MissionType != ne._missionOriginType || !Requires(mission, ne._missionOriginName))
                {
                    continue;
                }
                string key = mission.Id.ToString();
                int progress = PlayerPrefs.GetInt(key);
                if (mission.RepeatComplete == 0 && progress >= mission.TotalProgress)
                {
                    continue;
                }
                string namesKey = "Mission" + key;
                List<string> names = new List<string>(PlayerPrefs.GetString(namesKey).Split('|'));
                if (names.Contains(ne._missionOriginName))
                {
                    continue;
                }
                names.Add(ne._missionOriginName);
                PlayerPrefs.SetString(namesKey, string.Join("|", names.ToArray()));
                PlayerPrefs.SetInt(key, progress + 1);
                PlayerPrefs.Save();
                if ((progress + 1) % mission.TotalProgress == 0)
                {
                    GameEntry.BagItemManager.AddBagItem(mission.RewardId, mission.RewardNum);
                }
            }
        }

        private static bool Requires(DRMissionData mission, string name)
        {
            string require = mission.MissionRequire;
            if (string.IsNullOrEmpty(require) || require == "0")
            {
                return true;
            }
            return new List<string>(require.Split(RequireSplit)).Contains(name);
        }
    }
}
