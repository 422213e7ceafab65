/*
 * Tests of the venue map, MapPlayForm, and the AR view it leads to. EnterMapPlay enters a venue as
 * a tourist; EnterArView goes on into ARContentPlayForm for venue 15 with its bundle downloaded,
 * and See and Sign make the camera see an image target and wait for the resulting sign panel.
 * Tests drive forms directly or through Program.Run's click, call, tap, type, key and pose
 * commands, and collect events by subscribing to GameEntry.Event. State kept in bag.txt and in
 * PlayerPrefs under SaiMaCoin is read back, and most AR tests end by requiring Debug.Exceptions to
 * be empty.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TeltaTix.Tests
{
    public class MapPlayTests : SceneTest
    {
        // Enters venue 17 (only paid packages) through MainForm, which opens MapPlayForm on the android (gyro) build.
        MapPlayForm EnterMapPlay(int venue = 17)
        {
            // The platform is set before login so every later step takes the android path.
            GameConfig.plantform = PlantForm.android;
            Form<LoginForm>().TouristButtonClick();
            // EnterMarket is handed an entry of cityMarketMaps, so the test also waits for that
            // list; First throws if the venue id is not in it.
            Assert.True(Scene.StepUntil(() => Form<MainForm>() != null && GameEntry.GameData.cityMarketMaps != null && GameEntry.GameData.needBuyNavePackage != null));
            Form<MainForm>().EnterMarket(GameEntry.GameData.cityMarketMaps.First(m => m.id == venue));
            Assert.True(Scene.StepUntil(() => Form<MapPlayForm>() != null));
            return Form<MapPlayForm>();
        }

        // The AR camera view of Central Mall (15, free), entered as a user does, with the venue's models downloaded as MainForm's
        // bundle download does it: the map's guide camera sees the entrance and its AR content is confirmed.
        void EnterArView()
        {
            MapPlayForm f = EnterMapPlay(15);
            // The bundle is fetched directly with DownLoadAssetBundle rather than through
            // MainForm's dialog.
            new DownLoadAssetBundle().DownLoadMainFileList(new List<string> { "market15" });
            Assert.True(Scene.StepUntil(() => Form<MessageForm>() != null)); // "Download finished."
            f.OnClickOpenGuide();
            // VuforiaHost.See is retried each frame as the condition, until the guide camera is
            // running and accepts the image.
            Assert.True(Scene.StepUntil(() => Vuforia.VuforiaHost.See("MallEntrance_15")));
            Assert.True(Scene.StepUntil(() => Form<DialogForm>() != null));
            // Confirming the AR-content tip is what opens ARContentPlayForm.
            Form<DialogForm>().OnConfirmButtonClick();
            Assert.True(Scene.StepUntil(() => Form<ARContentPlayForm>() != null));
            Scene.Step(0.5f); // the view's image-target group loads
        }

        // The camera turns away, and once the image check is ready again (it rests a while after a sign closes) sees IMAGE.
        void See(string image)
        {
            // Clearing what the camera sees first makes the next image a new sighting, even when
            // it is the same one as before.
            Vuforia.VuforiaHost.See(null);
            Assert.True(Scene.StepUntil(() => GameEntry.AugmentedRealityComponent.canCheckAndroidImage));
            // The see command must print nothing; any output fails here and is shown in the
            // message.
            Assert.Equal("", Program.Run("see " + image));
            Scene.Step(0.2f); // a moment in view
        }

        // In the AR view the camera sees IMAGE: the AR world of that image starts, and the sign of its aim place loads
        // its panel and comes into the camera's view.
        T Sign<T>(string image) where T : UIImageItemBase
        {
            See(image);
            mapSignCommon sign = null;
            // FindObjectOfType is called every frame and its result kept in sign; the wait ends
            // only when the sign found carries a panel of type T, so a sign of another type does
            // not end it.
            Assert.True(Scene.StepUntil(() => (sign = Object.FindObjectOfType<mapSignCommon>())?.uiImageItem is T));
            return (T)sign.uiImageItem;
        }

        [Fact]
        public void MapShowsThingsAndAreasSearchFindsThemAndRoutingAsksForTheCameraFirst()
        {
            // Venue 17 by default, whose packages are all paid.
            MapPlayForm f = EnterMapPlay();
            string screen = Screen();
            Assert.Contains("MapPlayForm/txtMarketName \"Riverside Museum\"", screen);
            Assert.Contains("MapPlayForm/goDetGroup/thing1751", screen);
            Assert.Contains("MapPlayForm/goDetGroup/showp1701", screen);
            Assert.Contains("MapPlayForm/goDetGroup/mthin1760", screen);
            f.goSearchInput.text = "Bronze";
            f.OnSearchValueChange();
            // "Bronze" matches thing1751 and showp1701, in that order among the hit list's
            // children.
            Assert.Equal(new[] { "thing1751", "showp1701" }, Enumerable.Range(0, f.goSearchItemParent.transform.childCount).Select(i => f.goSearchItemParent.transform.GetChild(i).name));
            // Picking a hit clears the search box and asks to open the camera before routing.
            f.OnClickFindPlace(f.goSearchItemParent.transform.GetChild(0).gameObject);
            Scene.Step(0.2f);
            Assert.Equal("", f.goSearchInput.text);
            Assert.Equal("Open the camera to scan?", Form<DialogForm>().messageText.text);
            Form<DialogForm>().OnConfirmButtonClick();
            Scene.Step(0.2f);
            // While guiding, the cancel-guide button replaces the close button; cancelling swaps
            // them back.
            Assert.True(f.GoBtnCancleGuide.activeSelf);
            Assert.False(f.btnClose.activeSelf);
            f.OnClickCancleGuide();
            Assert.True(f.btnClose.activeSelf);
            f.OnClickAdd();
            // Zooming in gives scale 1, and zooming out from there gives 0.5.
            Assert.Equal(1f, f.imgMap.transform.localScale.x);
            f.OnClickReduce();
            Assert.Equal(0.5f, f.imgMap.transform.localScale.x);
            f.OnClickCloseBtn();
            Scene.Step(0.2f);
            // Closing the map removes MapPlayForm after a frame step.
            Assert.Null(Form<MapPlayForm>());
        }

        [Fact]
        public void PackageCheckSendsToThePackagesUnlessOwnedOrFree()
        {
            MapPlayForm f = EnterMapPlay();
            // Venue 17's package is not owned, while 18's counts as owned.
            Assert.False(GameEntry.GameData.GetMarketPackage("17"));
            Assert.True(GameEntry.GameData.GetMarketPackage("18"));
            // A thing of an unowned venue does not open the AR view: the buy tip comes up instead,
            // and confirming leads to the package list.
            f.OnClickShowArContent(f.goDetGroup.transform.Find("thing1751").gameObject);
            Scene.Step(0.2f);
            Assert.Null(Form<ARContentPlayForm>());
            Assert.Equal("This needs the guide package. Buy it now?", Form<DialogForm>().messageText.text);
            Form<DialogForm>().OnConfirmButtonClick();
            Assert.True(Scene.StepUntil(() => Form<GuidePackagesMainForm>() != null));
            Form<GuidePackagesMainForm>().Close();
            f.OnClickOpenGuide(); // an image's AR content: behind the same tip
            // The camera sees the museum's gate; confirming its AR content meets the same package
            // check.
            Assert.True(Scene.StepUntil(() => Vuforia.VuforiaHost.See("MuseumGate")));
            Assert.True(Scene.StepUntil(() => Form<DialogForm>() != null));
            Form<DialogForm>().OnConfirmButtonClick();
            Assert.True(Scene.StepUntil(() => Form<DialogForm>()?.messageText.text == "This needs the guide package. Buy it now?"));
            Assert.Null(Form<ARContentPlayForm>());
        }

        [Fact]
        public void InTheArViewASeenImageStartsTheArWorldOfItsAimPlace()
        {
            EnterArView(); // the map's guide camera saw the entrance, and its AR content was confirmed
            See("MallEntrance_15"); // now the AR view sees it: its aim place, the shop host, opens its form
            Assert.True(Scene.StepUntil(() => Form<LocalShopForm>() != null));
            Assert.Null(Form<DialogForm>()); // the map under the view offers nothing
            Assert.True(Scene.StepUntil(() => Object.FindObjectsOfType<AimPlaceInfoPanel3>().Length == 20)); // the AR signs thing: a panel per aim place
            Assert.All(Object.FindObjectsOfType<AimPlaceInfoPanel3>(), p => Assert.NotEmpty(p.goTemps)); // each filled by its first content
            Form<LocalShopForm>().OnClickCloseBtn();
            // Closing the shop form is followed by a next-step tip naming the next place.
            Assert.True(Scene.StepUntil(() => Form<Tips10Form>()?.txtNextMessage.text == "Next: the Noodle Bar"));
            Form<Tips10Form>().OnClickBtnGo();
            Form<ARContentPlayForm>().OnClickCloseBtn();
            Assert.True(Scene.StepUntil(() => Form<ARContentPlayForm>() == null));
            Assert.Equal(0, GameEntityCompment.Instances.tempSignParent.transform.childCount); // the AR world closed with the view
            Assert.Empty(Debug.Exceptions);
        }

        [Fact]
        public void AnImageOfAnotherFloorShowsThatFloorsSignAndAFloorOneImageAfterItItsForm()
        {
            EnterArView();
            See("CinemaPoster_16"); // floor 2's image, while the venue's map is floor 1
            Assert.True(Scene.StepUntil(() => Screen().Contains("1691/uisign(Clone)_2 \"Cinema this way\"")));
            Assert.Contains("\"The cinema is this way.\"", Screen());
            See("GameZonePoster_16"); // an area's group on that floor, past a thing and an area that have none
            Assert.True(Scene.StepUntil(() => Screen().Contains("\"The arcade is this way.\"")));
            // A floor-one image after it opens its own form, ShopForm, rather than a sign.
            See("ShopSign_15");
            Assert.True(Scene.StepUntil(() => Form<ShopForm>() != null));
            Assert.Empty(Debug.Exceptions);
        }

        [Fact]
        public void TheImageSignOfAnAimPlaceOpensItsTip()
        {
            EnterArView();
            See("PhotoSign_15"); // a type-8 aim place: an image sign
            UiImageItem sign = null;
            Assert.True(Scene.StepUntil(() => (sign = Object.FindObjectOfType<UiImageItem>()) != null)); // in the camera's view
            Program.Run("call UiImageItem.ImageChangeClick"); // its button, as the prefab wires it
            Assert.True(Scene.StepUntil(() => Form<TipsForm>()?.IntroduceText.text == "Welcome to Central Mall"));
            // Once the click has opened the tip, the sign's warmingImage is hidden.
            Assert.False(sign.warmingImage.activeSelf);
            Form<TipsForm>().CloseButtonClick();
            Assert.True(Scene.StepUntil(() => Form<TipsForm>() == null));
        }

        [Fact]
        public void OwnedVenueShowsTheThingInFrontOfTheCameraWithItsSign()
        {
            MapPlayForm f = EnterMapPlay(15);
            // In owned venue 15, tapping thing 1590 opens the AR view with exactly that one thing
            // under tempSignParent; Single fails on none or several.
            f.OnClickShowArContent(f.goDetGroup.transform.Find("mthin1590").gameObject);
            Assert.True(Scene.StepUntil(() => Form<ARContentPlayForm>() != null));
            MapThingCommon thing = GameEntityCompment.Instances.tempSignParent.GetComponentsInChildren<MapThingCommon>().Single();
            Assert.Equal("1590", thing.thingInfoList.id);
            Assert.True(Scene.StepUntil(() => thing.uiImageItem != null && thing.uiImageItem.gameObject.activeSelf));
            // The thing stands 5 units straight ahead of the android camera, within 0.01.
            Assert.True(Vector3.Distance(GameEntityCompment.Instances.androidCamera.transform.forward * 5, thing.transform.position) < 0.01f);
        }

        [Fact]
        public void SeeingAnImageStartsTheRouteThereAndOffersItsArContentScanPagesAndEscape()
        {
            MapPlayForm f = EnterMapPlay(15);
            f.OnClickOpenGuide();
            Assert.True(Scene.StepUntil(() => Vuforia.VuforiaHost.See("MallEntrance_15")));
            Assert.True(Scene.StepUntil(() => Form<DialogForm>() != null));
            // Seeing the entrance asks whether to show its AR content and, before any answer, sets
            // goGStart, the route start, at the entrance's map position.
            Assert.Equal("There is AR content here. See it?", Form<DialogForm>().messageText.text);
            Assert.Equal(f.GetMapPosition(new StarPoint(4, 8)), f.goGStart.transform.localPosition); // MallEntrance at posX 8, posY 4
            Assert.True(f.btnClose.activeSelf);
            Form<DialogForm>().OnConfirmButtonClick();
            Assert.True(Scene.StepUntil(() => Form<ARContentPlayForm>() != null));
            Form<ARContentPlayForm>().OnClickCloseBtn();
            Assert.True(Scene.StepUntil(() => Form<ARContentPlayForm>() == null));
            // The scan-what page shows six of the venue's images.
            f.OnClickButtonScannWhat();
            Assert.True(Scene.StepUntil(() => Form<ScanningWhatForm>() != null && Form<ScanningWhatForm>() != null && Form<ScanningWhatForm>().goImageParent.transform.childCount == 6)); // a page of the venue's images
            Form<ScanningWhatForm>().OnClickClose();
            Assert.True(Scene.StepUntil(() => Form<ScanningWhatForm>() == null));
            // Showing detail image showp1501 and then searching "Coffee" puts "Coffee Corner" on
            // two lines; Escape clears both.
            f.OnClickDetImage(f.goDetGroup.transform.Find("showp1501").gameObject);
            Program.Run("type MapPlayForm/goSearchInput Coffee");
            Program.Run("call MapPlayForm.OnSearchValueChange");
            Assert.Equal(2, Screen().Split('\n').Count(l => l.Contains("Coffee Corner"))); // the detail and the hit
            Program.Run("key Escape");
            Scene.Step(0.1f);
            Assert.DoesNotContain("Coffee Corner", Screen());
        }

        [Fact]
        public void TheAimPlacePanelAndIconFollowTheFirstContentType()
        {
            // Place builds an aim place whose content list has the given types in order.
            AimPlaceInfoList Place(params string[] types) => new AimPlaceInfoList { arContentList = types.Select(t => new ArContentList { type = t }).ToList() };
            // The template id follows only the first content type: 1002 gives 1 and 1009 gives 2
            // whatever follows, 1012 and an empty list give 3, and 1003 gives 4.
            Assert.Equal(1, UIThingSignT1.GetTempTypeId(Place("1002", "1005")));
            Assert.Equal(2, UIThingSignT1.GetTempTypeId(Place("1009", "1001")));
            Assert.Equal(3, UIThingSignT1.GetTempTypeId(Place("1012", "1001")));
            Assert.Equal(3, UIThingSignT1.GetTempTypeId(Place()));
            Assert.Equal(4, UIThingSignT1.GetTempTypeId(Place("1003")));
            Assert.Equal(1, UIThingSignT1.GetTempTypeId(Place("1002")));
            // The icon path also follows the first type, and an unknown type such as 9999 falls
            // back to picont1.
            Assert.Equal("MarketThing/aimpointicon/picpo9.png", UIThingSignT1.GetIcomByAimPointTempId(Place("1009")));
            Assert.Equal("MarketThing/aimpointicon/picont1.png", UIThingSignT1.GetIcomByAimPointTempId(Place("9999")));
        }

        [Fact]
        public void NextStepTipsSendTheGuideToTheirPointUnlessItHasNone()
        {
            EnterMapPlay(15);
            var points = new List<StarPoint>();
            // Points are collected from before the tips open.
            GameEntry.Event.Subscribe(GuideNextPointEventArgs.EventId, (s, e) => points.Add(((GuideNextPointEventArgs)e)._pointend));
            foreach (var (x, y) in new[] { ("0", "0"), ("3", "5") })
            {
                // The same tip is opened twice, first with point (0, 0) and then with (3, 5), the
                // coordinates passed as strings.
                GameEntry.UI.OpenUIForm(UIFormId.Tips10Form, new TipsGuideNextParams { title = "Next: the lift", btnText = "Go", imagename = "", posx = x, posy = y });
                Assert.True(Scene.StepUntil(() => Form<Tips10Form>() != null));
                Assert.Contains("\"Next: the lift\"", Screen());
                Form<Tips10Form>().OnClickBtnGo();
                Assert.True(Scene.StepUntil(() => Form<Tips10Form>() == null));
                Scene.Step(0.1f);
            }
            // Only the (3, 5) tip sent the guide on; the (0, 0) one closed with no event.
            Assert.Equal(new[] { (3, 5) }, points.Select(p => (p.x, p.y)));
        }

        [Fact]
        public void VoicePlaysForTheClipsLengthThenTellsItsEnd()
        {
            string url = Scene.ServerUrl + "voice/ding.wav"; // one second
            var ends = new List<string>();
            GameEntry.Event.Subscribe(SoundPlayerEndEventArgs.EventId, (s, e) => ends.Add(((SoundPlayerEndEventArgs)e)._voicename));
            AudioSourcePlayVoiceManager voice = GameEntry.AudioSourcePlayVoiceManager;
            voice.PlayVoice(url);
            Assert.True(Scene.StepUntil(() => voice.GetVoiceLenth() > 0));
            // The length is known once the clip has loaded: 1 s, to two decimals.
            Assert.Equal(1f, voice.GetVoiceLenth(), 2);
            Assert.Equal(VoicePlayStatue.Playing, voice.CheckPlay(url));
            // A url other than the one playing reports Stop.
            Assert.Equal(VoicePlayStatue.Stop, voice.CheckPlay("other"));
            Scene.Step(0.5f);
            // Half-way through there is no end yet.
            Assert.Empty(ends);
            voice.PauseVoice();
            Assert.Equal(VoicePlayStatue.Pause, voice.CheckPlay(url));
            voice.Play();
            // Time paused does not count: 0.5 s before plus 0.7 s after passes the 1 s length, so
            // the end event fires once with the url.
            Scene.Step(0.7f);
            Assert.Equal(new[] { url }, ends);
            voice.PlayVoice(url);
            Assert.True(Scene.StepUntil(() => voice.CheckPlay(url) == VoicePlayStatue.Playing));
            // Stopping by hand also raises the end event, giving a second entry.
            voice.StopVoice(true);
            Scene.Step(0.1f);
            Assert.Equal(new[] { url, url }, ends);
        }

        [Fact]
        public void ArContentPanelsShowTheirContentAndTheirNextStepsGuideOn()
        {
            EnterArView();
            var origins = new List<string>();
            var points = new List<(int, int)>();
            // Origins are kept as type:name strings; those of type 1 are dropped before the check
            // at the end.
            GameEntry.Event.Subscribe(MissionOriginEventArgs.EventId, (s, e) => origins.Add(((MissionOriginEventArgs)e)._missionOriginType + ":" + ((MissionOriginEventArgs)e)._missionOriginName));
            GameEntry.Event.Subscribe(GuideNextPointEventArgs.EventId, (s, e) => points.Add((((GuideNextPointEventArgs)e)._pointend.x, ((GuideNextPointEventArgs)e)._pointend.y)));
            var board = Sign<UIImageItemT10>("BoardT10_15");
            Assert.True(Scene.StepUntil(() => Screen().Contains("[15101] (sign)\n  15101/txtTitle \"Welcome board\""))); // in the camera's view
            Assert.Equal("Welcome board", board.txtTitle.text);
            var guide = Sign<UIImageItemT1001>("PosterT1001_15");
            Assert.True(Scene.StepUntil(() => guide.txtTitle.text == "Hello")); // the guide model is in: its first words
            // The first click moves the guide's words from "Hello" to "The lift".
            guide.OnClickMulBtn();
            Assert.Equal("The lift", guide.txtTitle.text);
            guide.OnClickMulBtn(); // the last step sends the guide on to (2, 1)
            Scene.Step(0.1f);
            // The panel has been destroyed, which Unity's == reports as null.
            Assert.True(guide == null);
            Assert.Equal("OK", Sign<UIImageItemT1002>("PosterT1002_15").txtBtnAcount.text);
            var tour = Sign<UIImageItemT1003>("PosterT1003_15");
            Assert.Equal("Three legs, two handles.", tour.txtDes.text);
            // The tour panel puts the ding model under goRawModelParent as its first child.
            Assert.Equal("ding(Clone)", GameEntityCompment.Instances.goRawModelParent.transform.GetChild(0).name);
            // Its last step opens a next-step tip, and Go sends the guide on to (5, 3), the second
            // recorded point.
            tour.OnClickMulBtn();
            Assert.True(Scene.StepUntil(() => Form<Tips10Form>() != null));
            Assert.Equal("On to the fountain", Form<Tips10Form>().txtNextMessage.text);
            Form<Tips10Form>().OnClickBtnGo();
            Assert.Equal("The mall in 1990.", Sign<UIImageItemT1004>("PosterT1004_15").txtDes.text);
            Assert.Equal("Open late on Fridays.", Sign<UIImageItemT1100>("PosterT1100_15").contentText1.text);
            var quiz = Sign<UIImageItemT1006>("PosterT1006_15");
            Assert.True(Scene.StepUntil(() => quiz.txtTitle.text == "Which floor has the cinema?"));
            // option1 is the right answer, which its option1_3 child marks.
            Program.Run("call UIImageItemT1006.OnClickOpetionClick " + quiz.name + "/goOptionParent/option1");
            Assert.True(quiz.goOptionParent.transform.Find("option1/option1_3").gameObject.activeSelf); // right
            Assert.True(Scene.StepUntil(() => Form<Tips10Form>() != null)); // after two seconds, the end of the quiz
            Assert.Equal("Next: the lift to the cinema", Form<Tips10Form>().txtNextMessage.text);
            // The quiz's tip is closed without Go, so it sends no point; the dragon's tip further
            // down is never answered either.
            Form<Tips10Form>().CloseButtonClick();
            var dragon = Sign<UIImageItemT1009>("PosterDragon_15");
            Assert.True(Scene.StepUntil(() => Form<ArInteractForm>() != null));
            // fly is the flying dragon; catching it hides it and moves the sign to where it flew,
            // out of the camera's view at first.
            GameObject fly = GameEntityCompment.Instances.goRawModelParent.transform.Find("yilongfly(Clone)").gameObject;
            Form<ArInteractForm>().OnClickCatch();
            Assert.True(Scene.StepUntil(() => Form<ArInteractForm>() == null && !fly.activeSelf)); // caught: the sign moves to where it flew
            Vector3 at = GameEntityCompment.Instances.tempSignParent.GetComponentInChildren<mapSignCommon>().transform.position;
            Assert.DoesNotContain("\"Dragon\"", Screen());
            // The yaw that faces the sign is atan2(x, z) in degrees: a sign at x 1, z 1 gives 45,
            // so the phone turns to it and the dragon's title comes into view.
            Program.Run("pose 0 0 0 " + (int)(System.MathF.Atan2(at.x, at.z) * Mathf.Rad2Deg)); // the phone turns towards it
            Assert.True(Scene.StepUntil(() => Screen().Contains(dragon.name + "/txtTitle \"Dragon\"")));
            Program.Run("call UIImageItemT1009.OnClickMulBtn");
            Assert.True(Scene.StepUntil(() => Form<Tips10Form>() != null && Form<Tips10Form>().txtNextMessage.text == "On to the Coffee Corner"));
            Scene.Step(0.1f);
            // Leaving out type 1, the origins must come in exactly this order.
            Assert.Equal(new[] { "2:15102", "2:15108", "4:1", "2:15116", "2:15131" }, origins.Where(o => !o.StartsWith("1:")));
            // Only the two Go presses sent points: the guide's (2, 1) and the tour's (5, 3).
            Assert.Equal(new[] { (2, 1), (5, 3) }, points);
            Assert.Empty(Debug.Exceptions);
        }

        [Fact]
        public void PanelsWithoutANextStepJustCloseFilmBoxesStayOnReopeningAndASummonTakesAStone()
        {
            EnterArView();
            var boxes = Sign<UIImageItemT1005>("PosterT1005_15");
            // The first box's second child holds its title, "Cup".
            Assert.Equal("Cup", boxes.goBoxs.transform.GetChild(0).GetChild(1).GetComponent<Text>().text);
            boxes.OnClickMulBtn(); // no next-guide record: it closes
            Scene.Step(0.2f);
            // With no next step the panel is destroyed and no tip opens.
            Assert.True(boxes == null);
            Assert.Null(Form<Tips10Form>());
            for (int opening = 0; opening < 2; opening++) // the same films on a second opening
            {
                var films = Sign<UIImageItemT1008>("PosterT1008_15");
                Assert.Equal(new[] { "Opening", "Trailer" }, new[] { 0, 1 }.Select(i => films.goBoxs.transform.GetChild(i).GetChild(1).GetComponent<Text>().text));
                films.OnClickBox(films.goBoxs.transform.GetChild(1).gameObject);
                // The trailer box plays the trailer file through the MediaPlayerCtrl on the
                // description panel.
                Assert.EndsWith("video/trailer.mp4", films.goBoxDesPanel.transform.GetChild(1).GetComponent<MediaPlayerCtrl>().m_strFileName);
                Scene.Step(0.6f); // watched a while: closing it rests the image check, and then the same image opens it anew
                films.OnClickMulBtn();
                Scene.Step(0.2f);
            }
            var bird = Sign<UIImageItemT1007>("PosterT1007_15");
            File.Delete(Path.Combine(Application.persistentDataPath, "bag.txt")); // the stone that mission 304 (any sign) paid
            bird.OnClickMulBtn(); // summoning with no stone in the bag
            Assert.True(Scene.StepUntil(() => Form<DialogForm>() != null));
            Assert.Equal("You need a summon stone to summon this.", Form<DialogForm>().messageText.text);
            // Without a stone the summon brings up a dialog, yet the button already reads "Done".
            Assert.Equal("Done", bird.txtBtnAcount.text);
            Form<DialogForm>().OnConfirmButtonClick();
            // One item 2 gives a stone, which the horse's summon takes.
            GameEntry.BagItemManager.AddBagItem(2, 1);
            var horse = Sign<UIImageItemT1010>("PosterT1010_15");
            horse.OnClickMulBtn();
            Assert.Equal("Done", horse.txtBtnAcount.text);
            // bag.txt then reads 2|0: the stone was added and taken.
            Assert.Equal("2|0", File.ReadAllText(Path.Combine(Application.persistentDataPath, "bag.txt")).Trim());
            Scene.Step(0.2f);
            Assert.Null(Form<DialogForm>());
            Assert.Empty(Debug.Exceptions);
        }

        [Fact]
        public void TheThingOfAnImageShowsAPanelPerAimPlaceAndPlaysItsVoiceVideoAndPictures()
        {
            var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone(); // a phone whose numbers have a decimal comma
            (comma.NumberFormat.NumberDecimalSeparator, comma.NumberFormat.NumberGroupSeparator) = (",", ".");
            // A culture with a decimal comma is set before anything loads; the film offset check
            // below passes only if the server's "0.5" is still read as one half.
            CultureInfo.CurrentCulture = comma;
            EnterArView();
            string url = Scene.ServerUrl + "voice/ding.wav";
            See("Fountain_15"); // the coffee machine has an aim place of the fountain's marking
            AudioSourcePlayVoiceManager voices = GameEntry.AudioSourcePlayVoiceManager;
            RoomMediaVoicePlayer voice = null;
            Assert.True(Scene.StepUntil(() => (voice = Object.FindObjectOfType<RoomMediaVoicePlayer>()) != null));
            Program.Run("tap Singletons/tempSignParent/tempMapThingCommon(Clone)"); // the thing's media show
            MapThingCommon thing = GameEntityCompment.Instances.tempSignParent.GetComponentsInChildren<MapThingCommon>().Single();
            // The tapped thing is 1553, set to stay and to show its AR content.
            Assert.True(thing.thingInfoList.id == "1553" && thing.isNeedStay && thing.isShowArContent);
            Assert.Equal(6, ((UIThingSignT1)thing.uiImageItem).goTempParent.transform.childCount);
            string Panels<T>() where T : MonoBehaviour => string.Join(",", Object.FindObjectsOfType<T>().Select(p => p.name).OrderBy(n => n));
            // Its six panels split by template: one each of types 1, 2 and 3 and three of type 4,
            // matching the six children above.
            Assert.Equal(("1563", "1565", "1561", "1568,1570,1572"), (Panels<AimPlaceInfoPanel1>(), Panels<AimPlaceInfoPanel2>(), Panels<AimPlaceInfoPanel3>(), Panels<AimPlaceInfoPanel4>()));
            Assert.NotEmpty(Object.FindObjectOfType<AimPlaceInfoPanel3>().goTemps);
            // The voice starts by itself; its length shows as 00:01 for the one-second clip, and
            // goNotPlay is shown while it plays.
            Assert.True(Scene.StepUntil(() => voices.CheckPlay(url) == VoicePlayStatue.Playing && voice.textVoiceLenth.text == "00:01"));
            Assert.True(voice.goNotPlay.activeSelf);
            Program.Run("tap Singletons/tempSignParent/arbofangvoice(Clone)");
            // A tap pauses and hides goNotPlay; a second tap plays from the start, and when the
            // clip ends the state reads Pause.
            Assert.Equal(VoicePlayStatue.Pause, voices.CheckPlay(url));
            Assert.False(voice.goNotPlay.activeSelf);
            Program.Run("tap Singletons/tempSignParent/arbofangvoice(Clone)");
            Assert.True(Scene.StepUntil(() => voices.CheckPlay(url) == VoicePlayStatue.Playing)); // from the start again
            Assert.True(Scene.StepUntil(() => voices.CheckPlay(url) == VoicePlayStatue.Pause)); // the clip ends
            Assert.False(voice.goNotPlay.activeSelf);
            GameObject film = Program.Find("Singletons/tempSignParent/RoomMeidaPlayer(Clone)");
            // The film sits 0.5 along x from the thing, to three decimals.
            Assert.Equal(thing.transform.position.x + 0.5f, film.transform.position.x, 3); // the server's "0.5" along
            Assert.Contains(thing.uiImageItem.GetComponentsInChildren<Transform>(), t => t.localPosition.x == 0.5f); // and its panel's marker
            MediaPlayerBoxManager box = Object.FindObjectOfType<MediaPlayerBoxManager>();
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, box.mediaPalyerCtrl.GetCurrentState());
            Assert.EndsWith("video/barista.mp4", box.mediaPalyerCtrl.m_strFileName);
            // Tapping the film toggles the player between paused, with goPlayCube shown, and
            // playing.
            Program.Run("tap Singletons/tempSignParent/RoomMeidaPlayer(Clone)");
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, box.mediaPalyerCtrl.GetCurrentState());
            Assert.True(box.goPlayCube.activeSelf);
            Program.Run("tap Singletons/tempSignParent/RoomMeidaPlayer(Clone)");
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, box.mediaPalyerCtrl.GetCurrentState());
            RoomMediaPicturePlayer pictures = Object.FindObjectOfType<RoomMediaPicturePlayer>();
            // The picture player ends its pop-in at scale 2.
            Assert.Equal(2f, pictures.transform.localScale.x, 2); // popped in and settled
            Program.Run("call RoomMediaPicturePlayer.SetImageLeft");
            // Left from picture 0 goes to 1, and right goes back to 0.
            Assert.Equal(1, pictures.index);
            Program.Run("call RoomMediaPicturePlayer.SetImageRight");
            Assert.Equal(0, pictures.index);
            Assert.Empty(Debug.Exceptions);
        }

        [Fact]
        public void TheRaceModelOpensTheBetsRunsToAWinnerAndPaysTheBetOnItOnceAfterAReopenAtTheMatchSign()
        {
            EnterArView();
            See("RaceTrack_15"); // the race model of its aim place comes into view: the bets open
            Assert.True(Scene.StepUntil(() => Form<MatchForm>() != null));
            RacingLogic race = Object.FindObjectOfType<RacingLogic>();
            Form<MatchForm>().OnClickCloseBtn();
            // Closing the bet form also removes the race: the destroyed RacingLogic compares equal
            // to null.
            Assert.True(Scene.StepUntil(() => Form<MatchForm>() == null && race == null));
            See("BoardT10_15");
            See("MatchSign_15"); // the betting sign shows the same race
            Assert.True(Scene.StepUntil(() => Form<MatchForm>() != null && (race = Object.FindObjectOfType<RacingLogic>()) != null));
            var form = Form<MatchForm>();
            // The wallet shows 20 coins before any bet.
            Assert.Equal("20", form.walletText.text);
            // Starting with no bet brings up a dialog, dismissed before betting.
            form.OnClickStartBtn();
            Assert.True(Scene.StepUntil(() => Form<DialogForm>() != null));
            Form<DialogForm>().OnConfirmButtonClick();
            // One coin on each runner, a second on runner 4 and then one back off, leaves one on
            // each: 20 − 4 = 16 in the wallet, and the earnings shown are the payouts of one coin,
            // 2, 4, 6 and 10.
            foreach (var bet in new[] { form.bet1Text, form.bet2Text, form.bet3Text, form.bet4Text }) form.OnClickAddBtn(bet);
            form.OnClickAddBtn(form.bet4Text);
            form.OnClickLessonBtn(form.bet4Text);
            Assert.Equal(("16", "2", "4", "6", "10"), (form.walletText.text, form.earning_1.text, form.earning_2.text, form.earning_3.text, form.earning_4.text));
            Assert.Equal(new[] { "2", "4", "6", "10" }, new[] { form.startPanelLong_1Price, form.startPanelLong_2Price, form.startPanelLong_3Price, form.startPanelLong_4Price }.Select(t => t.text)); // the odds shown are those paid
            form.OnClickStartBtn();
            // Starting saves the wallet, 16, to SaiMaCoin before the race runs.
            Assert.Equal(16, PlayerPrefs.GetInt("SaiMaCoin"));
            // The race is given up to 15 seconds to finish.
            Assert.True(Scene.StepUntil(() => form.overPanel.activeSelf, 15));
            int winner = race.firstPlayer + 1;
            // firstPlayer is zero-based; only the winner's payout is added, so if runner 3 wins
            // the wallet is 16 + 6 = 22.
            Assert.Equal(16 + new[] { 2, 4, 6, 10 }[winner - 1], PlayerPrefs.GetInt("SaiMaCoin"));
            Assert.Equal(PlayerPrefs.GetInt("SaiMaCoin").ToString(), form.walletText.text);
            form.OnClickReStart();
            // Restarting brings back the ready panel.
            Assert.True(form.readyPlanel.activeSelf);
        }

        [Fact]
        public void SpriteEffectsPlayTheirFramesOnceOrOver()
        {
            // Each effect gets a new object with an Image to draw its frames into.
            var once = new GameObject("once", typeof(Image), typeof(SpriteEffectPlay)).GetComponent<SpriteEffectPlay>();
            once.lastIndex = 2;
            once.type = SpriteEffectPlayType.Once;
            var loop = new GameObject("loop", typeof(Image), typeof(SpriteMultipleEffectPlay)).GetComponent<SpriteMultipleEffectPlay>();
            loop.lastIndex = 4;
            Scene.Step(0.5f);
            Assert.False(once.gameObject.activeSelf); // after its last frame, with nobody listening for the end
            Sprite shown = loop.GetComponent<Image>().sprite;
            Scene.Step(0.1f);
            // The looping effect has moved to another frame within 0.1 s more.
            Assert.NotSame(shown, loop.GetComponent<Image>().sprite);
            Assert.Empty(Debug.Exceptions);
        }
    }
}

