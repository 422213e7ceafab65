/*
 * Tests of the home screen, MainForm, run in a stepped scene: each test logs in as a tourist, sets
 * a phone location and waits for the venue list, then checks the list, the place-search form, the
 * venue detail panel, entering a venue with its bundle download and buy tip, and the remaining
 * buttons. Every action is followed by Scene.Step or Scene.StepUntil, because forms and server
 * replies arrive over frames rather than at once. Asked reads the requests Scene.Server has
 * recorded, and Screen gives a text dump of the open UI that assertions search. Home runs first in
 * each test, since Listed, Detail and Locate's effects all act on the MainForm it waits for.
 */
using System.IO;
using System.Linq;
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TeltaTix.Tests
{
    /// <summary>
    /// Form&lt;T&gt;, Scene and Screen come from SceneTest; every test here builds its own state
    /// from the login form onwards.
    /// </summary>
    public class HomeTests : SceneTest
    {
        /// <summary>
        /// Logs in as a tourist and places the phone at the given point, by default in Nanjing
        /// close to venue 15, then waits until at least one venue is listed; if that never happens
        /// the test fails instead of returning.
        /// </summary>
        MainForm Home(double lat = 32.0415, double lon = 118.7840, string city = "南京市")
        {
            Form<LoginForm>().TouristButtonClick();
            // Waiting for needBuyNavePackage as well as the form means the package data that the
            // detail panel and the enter tip read is present before the location is set.
            Assert.True(Scene.StepUntil(() => Form<MainForm>() != null && GameEntry.GameData.needBuyNavePackage != null));
            Locate(lat, lon, city);
            Assert.True(Scene.StepUntil(() => Listed().Length > 0));
            return Form<MainForm>();
        }

        /// <summary>
        /// Sets the location, then steps 0.2 s of frames so MainForm's location handling has run
        /// before the caller checks the list.
        /// </summary>
        void Locate(double lat, double lon, string city)
        {
            AMapLocation.SetLocation(lat, lon, city);
            Scene.Step(0.2f);
        }

        /// <summary>
        /// GetComponentsInChildren also returns the grid itself and deeper descendants, so the
        /// parent filter keeps just the list items; their names are venue ids, in sibling order,
        /// which is the order shown.
        /// </summary>
        string[] Listed() => Form<MainForm>().goMarketpGridParent.GetComponentsInChildren<Transform>().Where(t => t.parent == Form<MainForm>().goMarketpGridParent.transform).Select(t => t.name).ToArray();

        /// <summary>
        /// With no field, any recorded request of that name counts; with a field, some request must
        /// carry it with exactly that value, compared as strings, so "1" would not match "01".
        /// </summary>
        bool Asked(string msgName, string field = null, string value = null) =>
            Scene.Server.RequestsNamed(msgName).Any(r => field == null || (r.Fields.TryGetValue(field, out var v) && v == value));

        void Click(string path) => Program.Run("click " + path);

        /// <summary>
        /// Subscribes before clicking item "15" so the bundle check's event cannot be missed, then
        /// steps until it fires; the flag is a fresh local on each call, so a second call waits for
        /// a new check.
        /// </summary>
        MainForm Detail(MainForm home)
        {
            bool checkedBundles = false; // the bundle check's answer, which MainForm shows
            GameEntry.Event.Subscribe(MarketAssetBundleStatueEventArgs.EventId, (s, e) => checkedBundles = true);
            home.OnClickMarketItemButton(home.goMarketpGridParent.transform.Find("15").gameObject);
            Assert.True(Scene.StepUntil(() => checkedBundles));
            return home;
        }

        [Fact]
        public void VenuesNearTheLocationAreListedNearestFirst()
        {
            MainForm home = Home();
            // With the default point, venues 15 and 17 are in range, 15 being the nearer.
            Assert.Equal(new[] { "15", "17" }, Listed());
            Assert.Contains("MainForm/goMarketpGridParent/15/goShopItem(Clone)_1 \"Central Mall\"", Screen());
            Assert.True(Asked("landMark/pageByCity", "ownedCityId", "1"));
            Assert.True(Scene.StepUntil(() => Asked("images/logo15.png")));
            // the venues of the city by distance; only those marked showInPanel within 5 km are listed
            Assert.Equal(new[] { 15, 17, 18 }, GameEntry.GameData.cityMarketMaps.Select(m => m.id));
            // With venues listed, goHereNoMarket stays hidden; it shows only for an empty list, as
            // the next test checks.
            Assert.False(home.goHereNoMarket.activeSelf);
            // The current place is saved under Common_1 as city|city|city|longitude|latitude|last
            // field, longitude first, and 118.7840 is written without its trailing zero.
            Assert.Equal("南京市|南京市|南京市|118.784|32.0415|未知", PlayerPrefs.GetString("Common_1"));
        }

        [Fact]
        public void TheListFollowsLongMovesAndOtherCities()
        {
            MainForm home = Home();
            GameObject item = home.goMarketpGridParent.transform.Find("15").gameObject;
            Locate(32.0420, 118.7845, "南京市"); // under 500 m: the list stays
            // 0.0005° of latitude and of longitude is roughly 55 m by 47 m, about 73 m in all, so
            // the item is kept rather than rebuilt: Assert.Same checks it is the very same object.
            Assert.Same(item, home.goMarketpGridParent.transform.Find("15").gameObject);
            Locate(32.2000, 118.9000, "南京市"); // far in the same city: nothing within 5 km
            // 0.16° north alone is about 18 km, so no venue is within 5 km and the list empties.
            Assert.Empty(Listed());
            Assert.True(home.goHereNoMarket.activeSelf);
            Locate(31.2410, 121.4890, "上海市");
            // A new city sends a new page request, so the list is awaited rather than checked
            // straight after Locate's fixed step.
            Assert.True(Scene.StepUntil(() => Listed().SequenceEqual(new[] { "31" })));
            Assert.True(Asked("landMark/pageByCity", "ownedCityId", "2"));
            Assert.False(home.goHereNoMarket.activeSelf);
        }

        [Fact]
        public void PlaceFormSearchesVenuesListsCommonPlacesAndCloses()
        {
            MainForm home = Home();
            // A saved common place uses the same six-field layout as Common_1; its third field,
            // "Old Town", is the name the list shows.
            PlayerPrefs.SetString("Common_3", "南京市|Zhongshan Rd 1|Old Town|118.79|32.05|未知");
            home.OnClickReLocationBtn();
            Assert.True(Scene.StepUntil(() => Form<PlaceForm>() != null));
            Scene.Step(0.1f);
            string screen = Screen();
            Assert.Contains("PlaceForm/itemParent/Common_1/nameText \"南京市\"", screen);
            Assert.Contains("PlaceForm/itemParent/Common_3/nameText \"Old Town\"", screen);
            // The search runs in ValueChange, called here after typing; the step then lets the
            // hits be built.
            Program.Run("type PlaceForm/searchInput M");
            Form<PlaceForm>().ValueChange();
            Scene.Step(0.1f);
            Assert.Contains("PlaceForm/searchParent/searchItem(Clone)#2/nameText \"Riverside Museum\"", Screen());
            // With at least one hit, NosearchPanel stays hidden.
            Assert.False(Form<PlaceForm>().NosearchPanel.activeSelf);
            Form<PlaceForm>().OnClickReLocationBtn();
            // Relocating shows "Loading..." at once and the city name only after a frame step.
            Assert.Equal("Loading...", Form<PlaceForm>().placeText.text);
            Scene.Step(0.1f);
            Assert.Equal("南京市", Form<PlaceForm>().placeText.text);
            Program.Run("call PlaceForm/searchParent/searchItem(Clone)#2/searchItem.OnClickChoose"); // the second hit's button, as the prefab wires it
            Click("PlaceForm/searchParent/searchItem(Clone)#2");
            // Choosing a hit closes PlaceForm and moves the home location to the chosen venue.
            Assert.True(Scene.StepUntil(() => Form<PlaceForm>() == null));
            Assert.True(Scene.StepUntil(() => Listed().SequenceEqual(new[] { "17", "15" }))); // ranked from the chosen venue
            // The chosen venue's name replaces the city name in the home place text.
            Assert.Equal("Riverside Museum", home.placeText.text);
            home.OnClickReLocationBtn();
            Assert.True(Scene.StepUntil(() => Form<PlaceForm>() != null));
            // Reopening starts with an empty search box; the earlier "M" is not kept.
            Assert.Equal("", Form<PlaceForm>().searchInput.text);
            Program.Run("key Escape");
            Assert.True(Scene.StepUntil(() => Form<PlaceForm>() == null));
        }

        [Fact]
        public void VenueDetailShowsPackagesChildrenAndScanImages()
        {
            MainForm home = Detail(Home());
            // Venue 15's bundles are not on disk in this test, so the download marker is shown.
            Assert.True(home.goAssetBundelDown.activeSelf);
            Assert.Equal(("Central Mall", "Open 10:00-22:00"), (home.txtMarketDetailTitle.text, home.txtMarketDetailOpenTime.text));
            // Opening the detail requests the venue's children with frontLevelId 15.
            Assert.True(Asked("landMark/child", "frontLevelId", "15"));
            // In the package item named 102, the third child holds the package title.
            Assert.Equal("Mall AR Tour", home.goMarketPackageGridParent.transform.Find("102").GetChild(2).GetComponent<Text>().text);
            Assert.Equal(2, home.goMarketVufImageGridParent.transform.childCount);
            Assert.Equal(1, home.goMarketDetailsGridParent.transform.childCount); // the venue; its floor is not shown in the panel
            Assert.False(home.goMarketDetailToggle2.activeSelf); // the scan-image tab is review mode's
            // Each visible tab is switched on and its handler called by hand; afterwards only the
            // grid of that tab may have an active parent, which the Where checks across all three
            // grids.
            foreach (var (tab, list) in new[] { (home.goMarketDetailToggle1, home.goMarketDetailsGridParent), (home.goMarketDetailToggle3, home.goMarketPackageGridParent) })
            {
                Toggle toggle = tab.GetComponent<Toggle>();
                toggle.isOn = true;
                home.OnToggleDetPalItemValueChange(toggle);
                Assert.Equal(new[] { list }, new[] { home.goMarketDetailsGridParent, home.goMarketVufImageGridParent, home.goMarketPackageGridParent }.Where(g => g.transform.parent.gameObject.activeSelf));
            }
            // Show more hides goDtMarketItems and the fold button brings it back.
            home.OnClickShowMore();
            Assert.False(home.goDtMarketItems.activeSelf);
            home.OnClickTextFlod();
            Assert.True(home.goDtMarketItems.activeSelf);
            Program.Run("key Escape");
            Scene.Step(0.1f);
            Assert.False(home.goMarketDetailsPanel.activeSelf);
            Assert.Equal(1, Detail(home).goMarketPackageGridParent.transform.childCount); // Escape took the packages away too
            home.OnClickCloseMarketDetailBtn();
            Scene.Step(0.1f);
            Assert.False(home.goMarketDetailsPanel.activeSelf);
            // Closing with the button also empties the package grid.
            Assert.Equal(0, home.goMarketPackageGridParent.transform.childCount);
            GameEntry.GameData.needBuyNavePackage = null; // tapped before the package list has come
            // The panel still opens, only with no packages.
            Assert.True(Detail(home).goMarketDetailsPanel.activeSelf);
            Assert.Equal(0, home.goMarketPackageGridParent.transform.childCount);
        }

        [Fact]
        public void EnteringAVenueDownloadsItsBundlesThenOpensGuideForm()
        {
            MainForm home = Detail(Home());
            GameObject venue = home.goMarketDetailsGridParent.transform.Find("15").gameObject;
            // The first entry with bundles missing asks for a download before anything else.
            home.OnClickMarketDetailItemButton(venue);
            Assert.True(Scene.StepUntil(() => Screen().Contains("This venue needs a download first.")));
            Click("DialogForm/confirmButton");
            Assert.True(Scene.StepUntil(() => Screen().Contains("MessageForm/messageText \"Download finished.\"")));
            string bundles = Path.Combine(Application.persistentDataPath, "assetbundles_android");
            // Venue 15 and its floor 16 are downloaded; venue 17, a different venue, is not.
            Assert.True(File.Exists(Path.Combine(bundles, "market15")) && File.Exists(Path.Combine(bundles, "market16")));
            Assert.False(File.Exists(Path.Combine(bundles, "market17")));
            Assert.False(Detail(home).goAssetBundelDown.activeSelf); // downloaded; but package 102 of this venue is on sale
            home.OnClickMarketDetailItemButton(venue);
            Assert.True(Scene.StepUntil(() => Screen().Contains("Buy the guide package for this venue?")));
            // Cancelling the buy tip still enters the venue, opening GuideForm.
            Click("DialogForm/cancelButton");
            Assert.True(Scene.StepUntil(() => Form<GuideForm>() != null));
            // Entering loads the map info of the venue and of its floor, and the image-target data
            // of venue 15.
            Assert.True(Asked("landMark/mapInfo", "id", "15") && Asked("landMark/mapInfo", "id", "16"));
            Assert.True(Asked("StreamingAssets/Vuforia/Market15.xml"));
            Assert.Equal(15, GameEntry.GameData.aCurrentMarketMap.id);
            // marketMapInfos is keyed by the level ids as strings.
            Assert.Equal(new[] { "15", "16" }, GameEntry.GameData.marketMapInfos.Keys.OrderBy(k => k));
        }

        [Fact]
        public void AFailedRequestOrImageDownloadWhileEnteringEndsTheWait()
        {
            MainForm home = Home();
            // Scene.Server.Log is called with each request's text; throwing from it fails the
            // matching request, here the child-level one.
            Scene.Server.Log = s => { if (s.Contains("landMark/child")) throw new IOException("disk error"); };
            home.EnterMarket(GameEntry.GameData.cityMarketMaps.First(m => m.id == 15));
            // Each failure must end the wait: the loading form goes once the failed request has
            // been made.
            Assert.True(Scene.StepUntil(() => Asked("landMark/child", "frontLevelId", "15") && !home.goLoadingForm.activeSelf));
            Scene.Server.Log = s => { if (s.Contains("landMark/mapInfo")) throw new IOException("disk error"); };
            home.EnterMarket(GameEntry.GameData.cityMarketMaps.First(m => m.id == 15));
            // EnterMarket shows the loading form at once, before any reply.
            Assert.True(home.goLoadingForm.activeSelf);
            Assert.True(Scene.StepUntil(() => Asked("landMark/mapInfo", "id", "15") && !home.goLoadingForm.activeSelf));
            // A failed download of the image data does not block entry.
            Scene.Server.Log = s => { if (s.Contains("Market15.xml")) throw new IOException("disk error"); };
            home.EnterMarket(GameEntry.GameData.cityMarketMaps.First(m => m.id == 15));
            Assert.True(Scene.StepUntil(() => Form<GuideForm>() != null)); // the image data comes again next time
        }

        [Fact]
        public void BuyingFromTheEnterTipOpensDealFormAndTheEnterTabGoesStraightIn()
        {
            MainForm home = Detail(Home());
            // Creating the bundle folder and hiding the download marker make the click skip the
            // download and go straight to the buy tip.
            Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "assetbundles_android"));
            home.goAssetBundelDown.SetActive(false);
            home.OnClickMarketDetailItemButton(home.goMarketDetailsGridParent.transform.Find("15").gameObject);
            Assert.True(Scene.StepUntil(() => Screen().Contains("Buy the guide package for this venue?")));
            Click("DialogForm/confirmButton");
            // Confirming opens DealForm and closes the detail panel.
            Assert.True(Scene.StepUntil(() => Form<DealForm>() != null));
            // The package on offer comes from needBuyNavePackage: venue 15's package 102.
            Assert.Equal("Central Mall", GameEntry.GameData.needBuyNavePackage.data.First(d => d.id == "15").navigationPackageList.First(p => p.id == "102").landMarkName);
            Assert.False(home.goMarketDetailsPanel.activeSelf);
            Form<DealForm>().Close();
            Assert.True(Scene.StepUntil(() => Form<MainForm>() != null));
            Program.Run("click MainForm/Toggle2");
            Program.Run("call MainForm.OnToggleValueChange MainForm/Toggle2"); // the prefab wires the tab to it
            Assert.True(Scene.StepUntil(() => Form<GuideForm>() != null));
            // the tab enters and downloads the venue's bundles side by side: the guide may open before they are down
            Assert.True(Scene.StepUntil(() => File.Exists(Path.Combine(Application.persistentDataPath, "assetbundles_android", "market15"))));
            Program.Run("click GuideForm/goCloseBtn"); // back home: one tab ticked
            Assert.True(Scene.StepUntil(() => Form<MainForm>() != null));
            // After returning, Toggle1 is the only tab on, although Toggle2 was used to enter.
            Assert.Equal(new[] { true, false, false }, new[] { "Toggle1", "Toggle2", "Toggle3" }.Select(t => Form<MainForm>().transform.Find(t).GetComponent<Toggle>().isOn));
        }

        [Fact]
        public void TheOtherButtonsOpenTheirFormsAndReviewModeListsItsVenue()
        {
            MainForm home = Home();
            // Switching to the personal page shows MyBg and hides marketBG.
            home.toggleMyPayPage.isOn = true;
            home.OnToggleValueChange(home.toggleMyPayPage);
            Assert.True(home.MyBg.activeSelf && !home.marketBG.activeSelf);
            foreach (var (open, form) in new (System.Action, string)[] { (home.OnClickBagBtn, "BagForm"), (home.OnClickOrderPanelBtn, "OrderForm"),
                (home.OnClickCommendPanelBtn, "CommendForm"), (home.OnClickAboutPanelBtn, "AboutMeterForm"), (home.OnClickGuidePackageBtn, "GuidePackagesMainForm") })
            {
                open();
                // Screen's dump starts with the top form's name in brackets, so this checks each
                // button's form is on top; the form name is the assertion's message.
                Assert.True(Scene.StepUntil(() => Screen().StartsWith("[" + form + "]")), form);
                var ui = UnityGameFramework.Runtime.GameEntry.GetComponent<UnityGameFramework.Runtime.UIComponent>();
                // Each form is closed through the framework's UIComponent, found by its object
                // name, so the next button starts again from MainForm.
                ui.CloseUIForm(ui.GetAllLoadedUIForms().First(f => f.gameObject.name == form));
                Assert.True(Scene.StepUntil(() => Form<MainForm>() != null));
            }
            home.OnClickMissionBtn();
            // The mission button only shows a message.
            Assert.True(Scene.StepUntil(() => Screen().Contains("MessageForm/messageText \"该功能暂未开放,请稍候\"")));
            home.goAppStoreCheck.SetActive(true); // review mode: only its fixed venue, wherever the phone is
            // About 18 km from every venue, yet review mode still lists 15.
            Locate(32.2000, 118.9000, "南京市");
            Assert.Equal(new[] { "15" }, Listed());
            // In review mode the grid's height is 526.
            Assert.Equal(526, home.goMarketpGridParent.GetComponent<RectTransform>().sizeDelta.y);
        }
    }
}
