using System;
using System.IO;
using System.Linq;
using GameFramework.DataTable;
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TeltaTix.Tests
{
    public class ContentTests : SceneTest
    {
        static string Bag => Path.Combine(Application.persistentDataPath, "bag.txt");

        // A tourist in Central Mall (15), with the venue set as MainForm.EnterMarket sets it.
        void EnterVenue()
        {
            Form<LoginForm>().TouristButtonClick();
            Assert.True(Scene.StepUntil(() => GameEntry.GameData.cityMarketMaps != null));
            GameEntry.GameData.aCurrentMarketMap = GameEntry.GameData.cityMarketMaps.First(m => m.id == 15);
            GameEntry.GameData.entranceID = 15;
        }

        // Adds a schedule row (the shipped rows have fixed dates).
        static void AddSchedule(int id, int market, int aim, DateTime day)
        {
            var row = new DRMarketSchedule();
            string d = day.ToString("yyyyMMdd");
            row.ParseDataRow($"\t{id}\ttest\t{market}\tEvent {id}\t{aim}\tPlace {aim}\t1F\t{d}\t10:00\t{d}\t11:00\t1");
            ((GameFramework.DataTable.DataTable<DRMarketSchedule>)GameEntry.DataTable.GetDataTable<DRMarketSchedule>()).AddDataRow(row);
        }

        T Open<T>(UIFormId id, object userData = null) where T : UGuiForm
        {
            UIExtension.OpenUIForm(GameEntry.UI, id, userData);
            Assert.True(Scene.StepUntil(() => Form<T>() != null));
            Scene.Step(0.1f);
            return Form<T>();
        }

        static string Names(GameObject parent) =>
            string.Join(",", Enumerable.Range(0, parent.transform.childCount).Select(parent.transform.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name));

        [Fact]
        public void ScheduleAddsTodaysEventsShowsThemAndDeletesThem()
        {
            EnterVenue();
            AddSchedule(901, 15, 401, DateTime.Now);
            var form = Open<ScheduleForm>(UIFormId.ScheduleForm);
            Assert.Equal(DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month), form.dataItemParent.transform.childCount);
            Assert.True(form.dataItemParent.transform.Find(DateTime.Now.ToString("yyyyMMdd")).GetComponent<Toggle>().isOn);
            form.OnClickAdd();
            var add = Scene.StepUntil(() => Form<ScheduleAddForm>() != null) ? Form<ScheduleAddForm>() : null;
            Scene.Step(0.1f);
            Assert.Equal("101,102,103,901", Names(add.itemParent));
            add.allChooseToggle.isOn = true;
            add.OnClickAllChoose();
            Scene.Step(0.1f);
            add.OnClickOk();
            string today = DateTime.Now.ToString("yyyyMMdd"), file = Path.Combine(Application.persistentDataPath, "Schedule.txt");
            var todays = new[] { "101", "102", "103", "901" }.Where(id => GameEntry.DataTable.GetDataTable<DRMarketSchedule>().GetDataRow(int.Parse(id)).StartDate == today).ToList();
            Assert.True(Scene.StepUntil(() => Form<ScheduleAddForm>() == null && form.itemParent.transform.childCount == todays.Count));
            Scene.Step(0.1f);
            Assert.Equal(new[] { "101", "102", "103", "901" }, File.ReadAllLines(file));
            var item = form.itemParent.transform.Find("901").GetComponent<ScheduleItem>();
            Assert.Equal(string.Join(",", todays), Names(form.itemParent));
            Assert.Equal("Event 901", item.nameText.text);
            Assert.Equal("10:00-11:00", item.timeText.text);
            item.OnClickDele();
            Scene.Step(0.1f);
            Assert.Equal(todays.Count - 1, form.itemParent.transform.childCount);
            Assert.Equal(new[] { "101", "102", "103" }, File.ReadAllLines(file));
        }

        [Fact]
        public void ScheduleDetailKeepsTheNoteAndGuidesOnlyInThisVenue()
        {
            EnterVenue();
            AddSchedule(901, 15, 401, DateTime.Now);
            AddSchedule(902, 16, 404, DateTime.Now);
            GameEntry.GameData.IdAddList.AddRange(new[] { "901", "902" });
            var form = Open<ScheduleForm>(UIFormId.ScheduleForm);
            var items = form.itemParent.GetComponentsInChildren<ScheduleItem>();
            Assert.Equal(new[] { false, true }, items.Select(i => i.grayImage.activeSelf));
            items[0].OnClickDetail();
            Assert.True(Scene.StepUntil(() => Form<ScheduleDetailForm>() != null));
            var detail = Form<ScheduleDetailForm>();
            Assert.Equal("Event 901", detail.scheduleNameText.text);
            detail.noteInput.text = "bring a cup";
            detail.OnClickFinish();
            Assert.Equal("bring a cup", PlayerPrefs.GetString("901"));
            detail.OnClickGuideBtn();
            Assert.Equal((2, 2), (GameEntry.GameData.starPoint.x, GameEntry.GameData.starPoint.y));
            Assert.True(Scene.StepUntil(() => Form<ScheduleDetailForm>() == null && form.itemParent.transform.childCount == 2));
            GameEntry.GameData.starPoint = null;
            form.itemParent.transform.Find("902").GetComponent<ScheduleItem>().OnClickGuideBtn();
            Assert.True(Scene.StepUntil(() => Screen().Contains("[MessageForm]")));
            Assert.Null(GameEntry.GameData.starPoint);
        }
    }
}
