/*
 * Exercises the venue content forms as a tourist inside venue 15: schedule, missions, shop, local
 * shop, bag, daily check-in, and the store and bag menus. Their state is spread over data tables,
 * PlayerPrefs keyed by content ids, and text files under persistentDataPath, where bag.txt holds
 * one "itemId|count" line per item and Schedule.txt one schedule id per line. Tests write these
 * stores directly to set up a case, open a form through Open, act through its click methods or
 * Program.Run, and read the stores back to check the effect.
 */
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
            // Tourist login loads cityMarketMaps; the venue fields are then set by hand, so no
            // guide form is opened.
            Assert.True(Scene.StepUntil(() => GameEntry.GameData.cityMarketMaps != null));
            GameEntry.GameData.aCurrentMarketMap = GameEntry.GameData.cityMarketMaps.First(m => m.id == 15);
            GameEntry.GameData.entranceID = 15;
        }

        // Adds a schedule row (the shipped rows have fixed dates).
        static void AddSchedule(int id, int market, int aim, DateTime day)
        {
            var row = new DRMarketSchedule();
            string d = day.ToString("yyyyMMdd");
            // The row begins with an empty column before the id; the checks below show its name
            // column as "Event 901" and its two time columns as "10:00-11:00".
            row.ParseDataRow($"\t{id}\ttest\t{market}\tEvent {id}\t{aim}\tPlace {aim}\t1F\t{d}\t10:00\t{d}\t11:00\t1");
            ((GameFramework.DataTable.DataTable<DRMarketSchedule>)GameEntry.DataTable.GetDataTable<DRMarketSchedule>()).AddDataRow(row);
        }

        T Open<T>(UIFormId id, object userData = null) where T : UGuiForm
        {
            UIExtension.OpenUIForm(GameEntry.UI, id, userData);
            Assert.True(Scene.StepUntil(() => Form<T>() != null));
            // The extra step gives the form a frame to build its item lists after it first
            // appears.
            Scene.Step(0.1f);
            return Form<T>();
        }

        /// <summary>
        /// Only active children count, so hidden items left under the parent are not listed.
        /// </summary>
        static string Names(GameObject parent) =>
            string.Join(",", Enumerable.Range(0, parent.transform.childCount).Select(parent.transform.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name));

        [Fact]
        public void ScheduleAddsTodaysEventsShowsThemAndDeletesThem()
        {
            EnterVenue();
            AddSchedule(901, 15, 401, DateTime.Now);
            // Yesterday, or tomorrow when today is the 1st, so the other day always falls in the
            // current month's grid: on the 1st it is the 2nd, on the 15th the 14th.
            string other = DateTime.Now.AddDays(DateTime.Now.Day == 1 ? 1 : -1).ToString("yyyyMMdd"); // another day of this month
            AddSchedule(902, 15, 402, DateTime.ParseExact(other, "yyyyMMdd", null));
            var form = Open<ScheduleForm>(UIFormId.ScheduleForm);
            // One cell per day of the month, e.g. 31 cells in a 31-day month.
            Assert.Equal(DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month), form.dataItemParent.transform.childCount);
            Assert.True(form.dataItemParent.transform.Find(DateTime.Now.ToString("yyyyMMdd")).GetComponent<Toggle>().isOn);
            form.OnClickAdd();
            var add = Scene.StepUntil(() => Form<ScheduleAddForm>() != null) ? Form<ScheduleAddForm>() : null;
            Scene.Step(0.1f);
            // The Add form lists every schedule of venue 15 whatever its date: the shipped 101 to
            // 103 and the two added rows.
            Assert.Equal("101,102,103,901,902", Names(add.itemParent));
            add.allChooseToggle.isOn = true;
            add.OnClickAllChoose();
            Scene.Step(0.1f);
            add.OnClickOk();
            string today = DateTime.Now.ToString("yyyyMMdd"), file = Path.Combine(Application.persistentDataPath, "Schedule.txt");
            // Shipped rows carry fixed dates, so which of the five ids belong to today is worked
            // out from StartDate instead of assumed.
            var todays = new[] { "101", "102", "103", "901", "902" }.Where(id => GameEntry.DataTable.GetDataTable<DRMarketSchedule>().GetDataRow(int.Parse(id)).StartDate == today).ToList();
            Assert.True(Scene.StepUntil(() => Form<ScheduleAddForm>() == null && form.itemParent.transform.childCount == todays.Count));
            Scene.Step(0.1f);
            // Confirming with all ticked writes all five ids to Schedule.txt in list order, while
            // the day's list shows only today's.
            Assert.Equal(new[] { "101", "102", "103", "901", "902" }, File.ReadAllLines(file));
            var item = form.itemParent.transform.Find("901").GetComponent<ScheduleItem>();
            Assert.Equal(string.Join(",", todays), Names(form.itemParent));
            Assert.Equal("Event 901", item.nameText.text);
            Assert.Equal("10:00-11:00", item.timeText.text);
            item.OnClickDele();
            Scene.Step(0.1f);
            Assert.Equal(todays.Count - 1, form.itemParent.transform.childCount);
            // Deleting an entry removes it both from the shown list and from Schedule.txt.
            Assert.Equal(new[] { "101", "102", "103", "902" }, File.ReadAllLines(file));
            // The call command invokes DataItem.Choose on the cell found at that scene path.
            Program.Run("call ScheduleForm/dataItemParent/" + other + "/DataItem.Choose"); // another day's cell
            Scene.Step(0.1f);
            Assert.Contains("902", Names(form.itemParent).Split(','));
            form.OnClickAdd(); // the Add form again: the deleted entry is not ticked, so it stays deleted
            Assert.True(Scene.StepUntil(() => Form<ScheduleAddForm>() != null));
            Scene.Step(0.1f);
            Form<ScheduleAddForm>().OnClickOk();
            Assert.Equal(new[] { "101", "102", "103", "902" }, File.ReadAllLines(file));
            GameEntry.GameData.aCurrentMarketMap = GameEntry.GameData.cityMarketMaps.First(m => m.id == 17); // another venue: the Add form lists its events
            form.OnClickAdd();
            Assert.True(Scene.StepUntil(() => Form<ScheduleAddForm>() != null));
            Scene.Step(0.1f);
            // Venue 17 has a single schedule, 106.
            Assert.Equal("106", Names(Form<ScheduleAddForm>().itemParent));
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
            // Only 902 is grayed: its row belongs to venue 16 while the current venue is 15.
            Assert.Equal(new[] { false, true }, items.Select(i => i.grayImage.activeSelf));
            items[0].OnClickDetail();
            Assert.True(Scene.StepUntil(() => Form<ScheduleDetailForm>() != null));
            var detail = Form<ScheduleDetailForm>();
            Assert.Equal("Event 901", detail.scheduleNameText.text);
            detail.noteInput.text = "bring a cup";
            detail.OnClickFinish();
            // The note is kept in PlayerPrefs under the schedule id.
            Assert.Equal("bring a cup", PlayerPrefs.GetString("901"));
            detail.OnClickGuideBtn();
            // Guiding to a schedule in this venue sets starPoint to a cell, (2, 2) for this row,
            // and closes the detail form.
            Assert.Equal((2, 2), (GameEntry.GameData.starPoint.x, GameEntry.GameData.starPoint.y));
            Assert.True(Scene.StepUntil(() => Form<ScheduleDetailForm>() == null && form.itemParent.transform.childCount == 2));
            GameEntry.GameData.starPoint = null;
            form.itemParent.transform.Find("902").GetComponent<ScheduleItem>().OnClickGuideBtn();
            Assert.True(Scene.StepUntil(() => Screen().Contains("[MessageForm]")));
            // A schedule in another venue shows a MessageForm instead and leaves starPoint unset.
            Assert.Null(GameEntry.GameData.starPoint);
        }
        [Fact]
        public void MissionsOfThisVenueShowProgressAndTheCompleteMarker()
        {
            EnterVenue();
            // Mission progress is kept in PlayerPrefs under the mission id; 1 is enough to mark
            // 301 complete.
            PlayerPrefs.SetInt("301", 1);
            var form = Open<MissionForm>((UIFormId)126);
            Assert.Equal("301,302,303,305", Names(form.parent));
            var hello = form.parent.transform.Find("301").GetComponent<MissionItem>();
            var explore = form.parent.transform.Find("302").GetComponent<MissionItem>();
            Assert.Equal(("Say hello", "10"), (hello.missionName.text, hello.rewardNum.text));
            Assert.True(hello.complete.activeSelf);
            Assert.Equal(("0", "3", false), (explore.missionCurrentProgress.text, explore.missionProgress.text, explore.complete.activeSelf));
            PlayerPrefs.SetInt("302", 3);
            Scene.Step(0.1f);
            // Progress is read again while the form is open: raising 302 to its target of 3 shows
            // the marker after one step, without reopening.
            Assert.True(explore.complete.activeSelf);
            form.localToggle.isOn = false;
            form.globalToggle.isOn = true;
            form.valueChange();
            // Switching from the local to the global toggle and calling valueChange lists the
            // other missions, 306 and 307.
            Assert.Equal("306,307", Names(form.parent));
        }

        [Fact]
        public void ShopSellsTodaysOffersForTheCostInTheBag()
        {
            EnterVenue();
            File.WriteAllText(Bag, "1|12\n");
            var form = Open<ShopForm>((UIFormId)123);
            Assert.Equal("1,2", Names(form.parent));
            var stone = form.parent.transform.Find("1").GetComponent<ShopItem>();
            Assert.Equal(("Summon stone", "10"), (stone.shopName.text, stone.shopCost.text));
            stone.buyProps();
            Assert.True(Scene.StepUntil(() => Form<RewardForm>() != null));
            // The bag starts with 12 of item 1 and the stone costs 10, so 12 - 10 leaves "1|2" and
            // one of item 2 is added.
            Assert.Equal(new[] { "1|2", "2|1" }, File.ReadAllLines(Bag));
            Assert.EndsWith("Summon stonex1", Form<RewardForm>().wordText.text);
            stone.buyProps();
            Assert.True(Scene.StepUntil(() => Form<DialogForm>() != null));
            // With 2 left, a second stone is refused with a dialog and bag.txt is unchanged.
            Assert.Equal(new[] { "1|2", "2|1" }, File.ReadAllLines(Bag));
            Form<DialogForm>().OnConfirmButtonClick();
            Program.Run("call ShopForm/parent/2/ShopItem.buyProps"); // the second offer, free
            // The second offer costs nothing and adds one of item 3.
            Assert.True(Scene.StepUntil(() => File.ReadAllLines(Bag).Contains("3|1")));
        }

        [Fact]
        public void LocalShopFromTheVenueSignShowsTheHostAndTheVenueOffers()
        {
            EnterVenue();
            var host = new ArContentList { id = "1593", groupId = "2001", remark1 = "125", text = "Welcome to Central Mall!", model = "shophost", voice = "hello" };
            // The host's remark1 "125" is parsed into the form id, and the host itself is the user
            // data whose text the form shows.
            var form = Open<LocalShopForm>((UIFormId)int.Parse(host.remark1), host);
            Assert.Equal("5,6", Names(form.parent));
            Assert.Equal("Welcome to Central Mall!", form.txtDialogdes.text);
            Scene.Step(2.5f);
            Assert.Equal(1, GameEntityCompment.Instances.goRawModelParent.transform.childCount);
            // After 2.5 seconds the host's model sits under goRawModelParent and its image is
            // fully opaque.
            Assert.Equal(1f, form.modelImage.color.a);
            form.OnClickCloseBtn();
            Assert.True(Scene.StepUntil(() => Form<LocalShopForm>() == null));
        }

        [Fact]
        public void BagItemsCombineAndRedeemBehindTheirConfirmAndTheSummonTakesAStone()
        {
            EnterVenue();
            File.WriteAllText(Bag, "3|3\n4|1\n2|1\n");
            var bag = Open<BagForm>(UIFormId.BagForm);
            Assert.Equal("3|3,4|1,2|1", Names(bag.youXiParent));
            var piece = bag.youXiParent.transform.GetChild(0).gameObject;
            var item = piece.GetComponent<BagItem>();
            // With three pieces the combine button shows and the redeem button stays hidden.
            Assert.Equal(("Coupon piece", "x3", true, false), (item.propsNameText.text, item.propsNumText.text, item.heCheng.activeSelf, item.heXiao.activeSelf));
            item.OnClickHeChangBtn();
            Assert.True(Scene.StepUntil(() => Form<DialogForm>() != null));
            Form<DialogForm>().OnConfirmButtonClick();
            Assert.True(Scene.StepUntil(() => Form<RewardForm>() != null));
            // Combining takes all three pieces and gives one of item 4; the piece's line stays in
            // the file as "3|0" while its item is hidden.
            Assert.Equal(new[] { "3|0", "4|2", "2|1" }, File.ReadAllLines(Bag));
            Assert.False(piece.activeSelf);
            item.OnClickDesBtn();
            Assert.True(Scene.StepUntil(() => Form<DesForm>() != null));
            Assert.StartsWith("Three pieces make a coffee coupon.", Form<DesForm>().desText.text);
            Assert.True(GameEntry.BagItemManager.OnClickZhaoHuanBtn("sign1592"));
            // A summon through sign1592 takes one of item 2, leaving 0.
            Assert.Equal("2|0", File.ReadAllLines(Bag)[2]);
            Assert.True(GameEntry.BagItemManager.OnClickZhaoHuanBtn("sign1592"));
            // A second sign1592 summon still returns true, while sign1593 returns false.
            Assert.False(GameEntry.BagItemManager.OnClickZhaoHuanBtn("sign1593"));
        }

        [Fact]
        public void CheckInOncePerDayResetsAfterAGapAndTheFifthOpensTheWheel()
        {
            EnterVenue();
            var form = Open<TaskForm>((UIFormId)127);
            Assert.True(Scene.StepUntil(() => form.jifenText.text == "0 积分"));
            form.OnClickSignBtn();
            form.OnClickSignBtn();
            // Two taps on one day count once: SignNum is 1.
            Assert.Equal(("1 积分", 1), (form.jifenText.text, PlayerPrefs.GetInt("SignNum")));
            form.OnClickCloseBtn();
            PlayerPrefs.SetInt("SignNum", 3);
            PlayerPrefs.SetString("SignData", DateTime.Now.AddDays(-3).ToString());
            form = Open<TaskForm>((UIFormId)127);
            Assert.True(Scene.StepUntil(() => form.jifenText.text == "0 积分"));
            // A last check-in three days ago removes SignNum.
            Assert.False(PlayerPrefs.HasKey("SignNum"));
            form.OnClickCloseBtn();
            PlayerPrefs.SetInt("SignNum", 3);
            // A skipped calendar day resets the count even though fewer than 48 hours have passed.
            PlayerPrefs.SetString("SignData", DateTime.Now.Date.AddDays(-1).AddSeconds(-1).ToString()); // late the day before yesterday: a day skipped, under 48 hours ago
            form = Open<TaskForm>((UIFormId)127);
            Assert.True(Scene.StepUntil(() => form.jifenText.text == "0 积分"));
            form.OnClickCloseBtn();
            PlayerPrefs.SetInt("SignNum", 4);
            PlayerPrefs.SetString("SignData", DateTime.Now.AddDays(-1).ToString());
            form = Open<TaskForm>((UIFormId)127);
            // A check-in yesterday keeps the count of 4.
            Assert.True(Scene.StepUntil(() => form.jifenText.text == "4 积分"));
            form.OnClickSignBtn();
            // The fifth check-in opens the wheel panel.
            Assert.True(form.chouJiangPanel.activeSelf);
            form.OnClickChouJiangBtn();
            Scene.Step(2f);
            Assert.Null(Form<DialogForm>());
            // The prize dialog is delayed: none after 2 seconds, then one later.
            Assert.True(Scene.StepUntil(() => Form<DialogForm>() != null));
            Assert.StartsWith("恭喜获得", Form<DialogForm>().GetComponentsInChildren<Text>().Select(t => t.text).First(t => t.StartsWith("恭喜")));
            Form<DialogForm>().OnConfirmButtonClick();
            // Confirming the prize hides the wheel panel.
            Assert.False(form.chouJiangPanel.activeSelf);
            form.OnClickDuiHuanBtn();
            Assert.True(Scene.StepUntil(() => Form<DuiHuanForm>() != null));
            Assert.Equal(10, Form<DuiHuanForm>().duiHuanParent.transform.childCount);
        }

        [Fact]
        public void StoreAndBagMenusFollowMenuInfoAndTheRewardClosesItself()
        {
            EnterVenue();
            Form<MainForm>().OnClickBagBtn();
            Assert.True(Scene.StepUntil(() => Form<BagForm>() != null));
            var bag = Form<BagForm>();
            Scene.Step(0.1f);
            // The bag's lists are named "5", "2" and "3", in that order.
            Assert.Equal(new[] { "5", "2", "3" }, bag.itemsList.Select(i => i.name));
            Assert.False(bag.kindsToogle[0].GetComponentInChildren<Text>().enabled);
            Assert.Equal(4, bag.itemsList[0].transform.childCount);
            var more = bag.itemsList[0].transform.Find("moreGoodsItem(Clone)").GetChild(0).gameObject;
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(more);
            bag.getMore();
            // getMore acts on the selected button, so the "more" item is selected first; the first
            // list grows from 4 children to 7.
            Assert.Equal(7, bag.itemsList[0].transform.childCount);
            bag.togglesList[0].GetComponent<Toggle>().isOn = true;
            Scene.Step(1f);
            // Turning the first toggle on unfolds its list to a scale near 1 within a second.
            Assert.True(bag.itemsList[0].transform.localScale.y > 0.9f);
            bag.OnClickShowQuanDetail();
            Assert.True(bag.quanDeatails.activeSelf);
            var store = Open<StoreForm>((UIFormId)124);
            Assert.Equal(3, store.itemsList.Count);
            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.RewardForm, "Well done");
            Assert.True(Scene.StepUntil(() => Form<RewardForm>() != null));
            Assert.Equal("Well done", Form<RewardForm>().wordText.text);
            // The reward form closes itself within a limit of 5.
            Assert.True(Scene.StepUntil(() => Form<RewardForm>() == null, 5));
        }
    }
}
