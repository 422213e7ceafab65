using System.Collections.Generic;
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
            GameConfig.plantform = PlantForm.android;
            Form<LoginForm>().TouristButtonClick();
            Assert.True(Scene.StepUntil(() => Form<MainForm>() != null && GameEntry.GameData.cityMarketMaps != null && GameEntry.GameData.needBuyNavePackage != null));
            Form<MainForm>().EnterMarket(GameEntry.GameData.cityMarketMaps.First(m => m.id == venue));
            Assert.True(Scene.StepUntil(() => Form<MapPlayForm>() != null));
            return Form<MapPlayForm>();
        }

        // Venue 17 with its models downloaded the way MainForm's bundle download does it.
        void EnterMuseumWithModels()
        {
            EnterMapPlay();
            new DownLoadAssetBundle().DownLoadMainFileList(new List<string> { "market17" });
            Assert.True(Scene.StepUntil(() => Form<MessageForm>() != null)); // "Download finished."
        }

        // A caller of the android AR world (the game has none) reports that the camera found the image LOC; the
        // sign of the aim place marked LOC then loads its panel, and comes into the camera's view (its renderer shows).
        T Sign<T>(string loc, string head = "H") where T : UIImageItemBase
        {
            Assert.Equal("", Program.Run($"call AugmentedRealityComponent.StartAugmentedRealityWorldAndroid {head}{loc} 17 {loc}"));
            mapSignCommon sign = null;
            Assert.True(Scene.StepUntil(() => (sign = GameEntityCompment.Instances.tempSignParent.GetComponentsInChildren<mapSignCommon>()
                .FirstOrDefault(m => m.marketMapBox.vuforiaImageInfoAreaMarking == loc))?.uiImageItem != null));
            var seen = sign.gameObject.AddComponent<MeshRenderer>();
            seen.enabled = false;
            seen.enabled = true;
            Scene.Step(0.1f);
            return (T)sign.uiImageItem;
        }

        // A one-second WAV (8 kHz, 8-bit mono) served by the server stand-in as voice/NAME.wav.
        string Wav(string name)
        {
            string dir = Path.Combine(Scene.Server.DataDir, "files", "voice");
            Directory.CreateDirectory(dir);
            using (var w = new BinaryWriter(File.Create(Path.Combine(dir, name + ".wav"))))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + 8000); w.Write("WAVEfmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1);
                w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8); w.Write("data".ToCharArray()); w.Write(8000); w.Write(new byte[8000]);
            }
            return Scene.ServerUrl + "voice/" + name + ".wav";
        }

        [Fact]
        public void MapShowsThingsAndAreasSearchFindsThemAndRoutingAsksForTheCameraFirst()
        {
            MapPlayForm f = EnterMapPlay();
            string screen = Screen();
            Assert.Contains("MapPlayForm/txtMarketName \"Riverside Museum\"", screen);
            Assert.Contains("MapPlayForm/goDetGroup/thing1751", screen);
            Assert.Contains("MapPlayForm/goDetGroup/showp1701", screen);
            Assert.Contains("MapPlayForm/goDetGroup/mthin1760", screen);
            f.goSearchInput.text = "Bronze";
            f.OnSearchValueChange();
            Assert.Equal(new[] { "thing1751", "showp1701" }, Enumerable.Range(0, f.goSearchItemParent.transform.childCount).Select(i => f.goSearchItemParent.transform.GetChild(i).name));
            f.OnClickFindPlace(f.goSearchItemParent.transform.GetChild(0).gameObject);
            Scene.Step(0.2f);
            Assert.Equal("", f.goSearchInput.text);
            Assert.Equal("Open the camera to scan?", Form<DialogForm>().messageText.text);
            Form<DialogForm>().OnConfirmButtonClick();
            Scene.Step(0.2f);
            Assert.True(f.GoBtnCancleGuide.activeSelf);
            Assert.False(f.btnClose.activeSelf);
            f.OnClickCancleGuide();
            Assert.True(f.btnClose.activeSelf);
            f.OnClickAdd();
            Assert.Equal(1f, f.imgMap.transform.localScale.x);
            f.OnClickReduce();
            Assert.Equal(0.5f, f.imgMap.transform.localScale.x);
            f.OnClickCloseBtn();
            Scene.Step(0.2f);
            Assert.Null(Form<MapPlayForm>());
        }

        [Fact]
        public void PackageCheckSendsToThePackagesUnlessOwnedOrFree()
        {
            MapPlayForm f = EnterMapPlay();
            Assert.False(GameEntry.GameData.GetMarketPackage("17"));
            Assert.True(GameEntry.GameData.GetMarketPackage("18"));
            f.OnClickShowArContent(f.goDetGroup.transform.Find("thing1751").gameObject);
            Scene.Step(0.2f);
            Assert.Null(Form<ARContentPlayForm>());
            Assert.Equal("This needs the guide package. Buy it now?", Form<DialogForm>().messageText.text);
            Form<DialogForm>().OnConfirmButtonClick();
            Assert.True(Scene.StepUntil(() => Form<GuidePackagesMainForm>() != null));
        }

        [Fact]
        public void OwnedVenueShowsTheThingInFrontOfTheCameraWithItsSign()
        {
            MapPlayForm f = EnterMapPlay(15);
            f.OnClickShowArContent(f.goDetGroup.transform.Find("mthin1590").gameObject);
            Assert.True(Scene.StepUntil(() => Form<ARContentPlayForm>() != null));
            MapThingCommon thing = GameEntityCompment.Instances.tempSignParent.GetComponentsInChildren<MapThingCommon>().Single();
            Assert.Equal("1590", thing.thingInfoList.id);
            Assert.True(Scene.StepUntil(() => thing.uiImageItem != null && thing.uiImageItem.gameObject.activeSelf));
            Assert.True(Vector3.Distance(GameEntityCompment.Instances.androidCamera.transform.forward * 5, thing.transform.position) < 0.01f);
        }

        [Fact]
        public void SeeingAnImageStartsTheRouteThereAndOffersItsArContentScanPagesAndEscape()
        {
            MapPlayForm f = EnterMapPlay(15);
            f.OnClickOpenGuide();
            Assert.True(Scene.StepUntil(() => Vuforia.VuforiaHost.See("MallEntrance")));
            Assert.True(Scene.StepUntil(() => Form<DialogForm>() != null));
            Assert.Equal("There is AR content here. See it?", Form<DialogForm>().messageText.text);
            Assert.Equal(f.GetMapPosition(new StarPoint(4, 8)), f.goGStart.transform.localPosition); // MallEntrance at posX 8, posY 4
            Assert.True(f.btnClose.activeSelf);
            Form<DialogForm>().OnConfirmButtonClick();
            Assert.True(Scene.StepUntil(() => Form<ARContentPlayForm>() != null));
            Form<ARContentPlayForm>().OnClickCloseBtn();
            Assert.True(Scene.StepUntil(() => Form<ARContentPlayForm>() == null));
            f.OnClickButtonScannWhat();
            Assert.True(Scene.StepUntil(() => Form<ScanningWhatForm>() != null && Form<ScanningWhatForm>().goImageParent.transform.childCount == 2));
            Form<ScanningWhatForm>().OnClickClose();
            Assert.True(Scene.StepUntil(() => Form<ScanningWhatForm>() == null));
            f.goSearchPanel.SetActive(true);
            Program.Run("key Escape");
            Scene.Step(0.1f);
            Assert.False(f.goSearchPanel.activeSelf);
        }

        [Fact]
        public void TappingTheThingOpensItsToggleBarWithAPanelPerAimPlace()
        {
            MapPlayForm f = EnterMapPlay(15);
            f.OnClickShowArContent(f.goDetGroup.transform.Find("mthin1590").gameObject);
            Assert.True(Scene.StepUntil(() => Form<ARContentPlayForm>() != null));
            Scene.Step(0.5f);
            Assert.Equal("", Program.Run("tap Singletons/tempSignParent/tempMapThingCommon(Clone)"));
            Scene.Step(0.5f);
            MapThingCommon thing = GameEntityCompment.Instances.tempSignParent.GetComponentsInChildren<MapThingCommon>().Single();
            Assert.True(thing.isNeedStay && thing.isShowArContent);
            var sign = (UIThingSignT1)thing.uiImageItem;
            Assert.Equal(new[] { "0", "1" }, Enumerable.Range(0, sign.goTempParent.transform.childCount).Select(i => sign.goTempParent.transform.GetChild(i).name));
            Assert.Equal(new[] { "1591", "1592" }, Object.FindObjectsOfType<AimPlaceInfoPanel3>().Select(p => p.name).OrderBy(n => n));
            Assert.Contains("[1590] (sign)", Screen());
            Assert.Empty(Debug.Exceptions);
        }

        [Fact]
        public void TheAimPlacePanelAndIconFollowTheFirstContentType()
        {
            AimPlaceInfoList Place(params string[] types) => new AimPlaceInfoList { arContentList = types.Select(t => new ArContentList { type = t }).ToList() };
            Assert.Equal(1, UIThingSignT1.GetTempTypeId(Place("1002", "1005")));
            Assert.Equal(2, UIThingSignT1.GetTempTypeId(Place("1009", "1001")));
            Assert.Equal(3, UIThingSignT1.GetTempTypeId(Place("1012", "1001")));
            Assert.Equal(3, UIThingSignT1.GetTempTypeId(Place()));
            Assert.Equal(4, UIThingSignT1.GetTempTypeId(Place("1003")));
            Assert.Equal(1, UIThingSignT1.GetTempTypeId(Place("1002")));
            Assert.Equal("MarketThing/aimpointicon/picpo9.png", UIThingSignT1.GetIcomByAimPointTempId(Place("1009")));
            Assert.Equal("MarketThing/aimpointicon/picont1.png", UIThingSignT1.GetIcomByAimPointTempId(Place("9999")));
        }

        [Fact]
        public void NextStepTipsSendTheGuideToTheirPointUnlessItHasNone()
        {
            EnterMapPlay(15);
            var points = new List<StarPoint>();
            GameEntry.Event.Subscribe(GuideNextPointEventArgs.EventId, (s, e) => points.Add(((GuideNextPointEventArgs)e)._pointend));
            foreach (var (x, y) in new[] { ("0", "0"), ("3", "5") })
            {
                GameEntry.UI.OpenUIForm(UIFormId.Tips10Form, new TipsGuideNextParams { title = "Next: the lift", btnText = "Go", imagename = "", posx = x, posy = y });
                Assert.True(Scene.StepUntil(() => Form<Tips10Form>() != null));
                Assert.Contains("\"Next: the lift\"", Screen());
                Form<Tips10Form>().OnClickBtnGo();
                Assert.True(Scene.StepUntil(() => Form<Tips10Form>() == null));
                Scene.Step(0.1f);
            }
            Assert.Equal(new[] { (3, 5) }, points.Select(p => (p.x, p.y)));
        }

        [Fact]
        public void VoicePlaysForTheClipsLengthThenTellsItsEnd()
        {
            string url = Wav("tone");
            var ends = new List<string>();
            GameEntry.Event.Subscribe(SoundPlayerEndEventArgs.EventId, (s, e) => ends.Add(((SoundPlayerEndEventArgs)e)._voicename));
            AudioSourcePlayVoiceManager voice = GameEntry.AudioSourcePlayVoiceManager;
            voice.PlayVoice(url);
            Assert.True(Scene.StepUntil(() => voice.GetVoiceLenth() > 0));
            Assert.Equal(1f, voice.GetVoiceLenth(), 2);
            Assert.Equal(VoicePlayStatue.Playing, voice.CheckPlay(url));
            Assert.Equal(VoicePlayStatue.Stop, voice.CheckPlay("other"));
            Scene.Step(0.5f);
            Assert.Empty(ends);
            voice.PauseVoice();
            Assert.Equal(VoicePlayStatue.Pause, voice.CheckPlay(url));
            voice.Play();
            Scene.Step(0.7f);
            Assert.Equal(new[] { url }, ends);
            voice.PlayVoice(url);
            Assert.True(Scene.StepUntil(() => voice.CheckPlay(url) == VoicePlayStatue.Playing));
            voice.StopVoice(true);
            Scene.Step(0.1f);
            Assert.Equal(new[] { url, url }, ends);
        }

        [Fact]
        public void ArContentPanelsShowTheirContentAndTheirNextStepsGuideOn()
        {
            EnterMuseumWithModels();
            var origins = new List<string>();
            var points = new List<(int, int)>();
            GameEntry.Event.Subscribe(MissionOriginEventArgs.EventId, (s, e) => origins.Add(((MissionOriginEventArgs)e)._missionOriginType + ":" + ((MissionOriginEventArgs)e)._missionOriginName));
            GameEntry.Event.Subscribe(GuideNextPointEventArgs.EventId, (s, e) => points.Add((((GuideNextPointEventArgs)e)._pointend.x, ((GuideNextPointEventArgs)e)._pointend.y)));
            var board = Sign<UIImageItemT10>("T10");
            Assert.True(board.gameObject.activeSelf);
            Assert.Contains("[1773] (sign)", Screen());
            Assert.Equal("Welcome board", board.txtTitle.text);
            var guide = Sign<UIImageItemT1001>("T1001");
            Assert.True(Scene.StepUntil(() => guide.txtTitle.text == "Hello")); // the guide model is in: its first words
            guide.OnClickMulBtn();
            Assert.Equal("The hall", guide.txtTitle.text);
            guide.OnClickMulBtn(); // the last step sends the guide on to (2, 1)
            Scene.Step(0.1f);
            Assert.True(guide == null);
            Assert.Equal("OK", Sign<UIImageItemT1002>("T1002").txtBtnAcount.text);
            var tour = Sign<UIImageItemT1003>("T1003");
            Assert.Equal("Three legs, two handles.", tour.txtDes.text);
            Assert.Equal("ding(Clone)", GameEntityCompment.Instances.goRawModelParent.transform.GetChild(0).name);
            tour.OnClickMulBtn();
            Assert.True(Scene.StepUntil(() => Form<Tips10Form>() != null));
            Assert.Equal("On to the gate", Form<Tips10Form>().txtNextMessage.text);
            Form<Tips10Form>().OnClickBtnGo();
            Assert.Equal("The gate in 1900.", Sign<UIImageItemT1004>("T1004").txtDes.text);
            Assert.Equal("Closed on Mondays.", Sign<UIImageItemT1100>("T1100").contentText1.text);
            var quiz = Sign<UIImageItemT1006>("T1006");
            Assert.True(Scene.StepUntil(() => quiz.txtTitle.text == "Which is older?"));
            GameObject first = quiz.goOptionParent.transform.GetChild(0).gameObject;
            first.name = "option1"; // the prefab's options are option1..option4
            quiz.OnClickOpetionClick(first);
            Assert.True(first.transform.GetChild(3).gameObject.activeSelf); // right
            Assert.True(Scene.StepUntil(() => Form<Tips10Form>() != null)); // after two seconds, the end of the quiz
            Form<Tips10Form>().CloseButtonClick();
            var dragon = Sign<UIImageItemT1009>("Dragon");
            Assert.True(Scene.StepUntil(() => Form<ArInteractForm>() != null));
            GameObject fly = GameEntityCompment.Instances.goRawModelParent.transform.Find("yilongfly(Clone)").gameObject;
            Form<ArInteractForm>().OnClickCatch();
            Assert.True(Scene.StepUntil(() => Form<ArInteractForm>() == null && !fly.activeSelf)); // caught: the sign moves to it
            Assert.True(Vector3.Distance(fly.transform.position, GameEntityCompment.Instances.tempSignParent.GetComponentInChildren<mapSignCommon>().transform.position) < 0.2f);
            dragon.OnClickMulBtn();
            Assert.True(Scene.StepUntil(() => Form<Tips10Form>() != null && Form<Tips10Form>().txtNextMessage.text == "On to the Bronze Hall"));
            Program.Run("call AugmentedRealityComponent.StartAugmentedRealityWorldAndroid HT2001 17 T2001");
            Assert.True(Scene.StepUntil(() => Form<LocalShopForm>() != null)); // group 2001: the form its remark1 names
            Assert.Equal(new[] { "2:1774", "2:1780", "4:1", "2:1788", "2:1771" }, origins.Where(o => !o.StartsWith("1:")));
            Assert.Equal(new[] { (2, 1), (1, 1) }, points);
            Assert.Empty(Debug.Exceptions);
        }

        [Fact]
        public void PanelsWithoutANextStepJustCloseFilmBoxesStayOnReopeningAndASummonTakesAStone()
        {
            EnterMuseumWithModels();
            var boxes = Sign<UIImageItemT1005>("T1005");
            Assert.Equal("Cup", boxes.goBoxs.transform.GetChild(0).GetChild(1).GetComponent<Text>().text);
            boxes.OnClickMulBtn(); // no next-guide record: it closes
            Scene.Step(0.2f);
            Assert.True(boxes == null);
            Assert.Null(Form<Tips10Form>());
            foreach (string head in new[] { "A", "B" }) // the same films on a second opening
            {
                var films = Sign<UIImageItemT1008>("T1008", head);
                Assert.Equal(new[] { "Digging", "Casting" }, new[] { 0, 1 }.Select(i => films.goBoxs.transform.GetChild(i).GetChild(1).GetComponent<Text>().text));
                GameObject second = films.goBoxs.transform.GetChild(1).gameObject;
                second.name = "box2"; // the prefab's boxes are box1..box4
                films.OnClickBox(second);
                Assert.EndsWith("video/cast.mp4", films.goBoxDesPanel.transform.GetChild(1).GetComponent<MediaPlayerCtrl>().m_strFileName);
                films.OnClickMulBtn();
                Scene.Step(0.2f);
            }
            var bird = Sign<UIImageItemT1007>("T1007");
            File.Delete(Path.Combine(Application.persistentDataPath, "bag.txt")); // the stone that mission 304 (any sign) paid
            bird.OnClickMulBtn(); // summoning with no stone in the bag
            Assert.True(Scene.StepUntil(() => Form<DialogForm>() != null));
            Assert.Equal("You need a summon stone to summon this.", Form<DialogForm>().messageText.text);
            Assert.Equal("Done", bird.txtBtnAcount.text);
            Form<DialogForm>().OnConfirmButtonClick();
            GameEntry.BagItemManager.AddBagItem(2, 1);
            var horse = Sign<UIImageItemT1010>("T1010");
            horse.OnClickMulBtn();
            Assert.Equal("Done", horse.txtBtnAcount.text);
            Assert.Equal("2|0", File.ReadAllText(Path.Combine(Application.persistentDataPath, "bag.txt")).Trim());
            Scene.Step(0.2f);
            Assert.Null(Form<DialogForm>());
            Assert.Empty(Debug.Exceptions);
        }

        [Fact]
        public void ArMediaAtAThingPlayVoiceVideoAndPictures()
        {
            string url = Wav("ding");
            EnterMapPlay();
            Assert.Equal("", Program.Run("call AugmentedRealityComponent.StartAugmentedRealityWorldAndroid HGate 17 Gate"));
            AudioSourcePlayVoiceManager voices = GameEntry.AudioSourcePlayVoiceManager;
            RoomMediaVoicePlayer voice = null;
            Assert.True(Scene.StepUntil(() => (voice = Object.FindObjectOfType<RoomMediaVoicePlayer>()) != null));
            Program.Run("tap Singletons/tempSignParent/tempMapThingCommon(Clone)"); // the thing's media show
            Assert.True(Scene.StepUntil(() => voices.CheckPlay(url) == VoicePlayStatue.Playing && voice.textVoiceLenth.text == "00:01"));
            Assert.True(voice.goNotPlay.activeSelf);
            Program.Run("tap Singletons/tempSignParent/arbofangvoice(Clone)");
            Assert.Equal(VoicePlayStatue.Pause, voices.CheckPlay(url));
            Assert.False(voice.goNotPlay.activeSelf);
            Program.Run("tap Singletons/tempSignParent/arbofangvoice(Clone)");
            Assert.True(Scene.StepUntil(() => voices.CheckPlay(url) == VoicePlayStatue.Playing)); // from the start again
            Assert.True(Scene.StepUntil(() => voices.CheckPlay(url) == VoicePlayStatue.Pause)); // the clip ends
            Assert.False(voice.goNotPlay.activeSelf);
            MediaPlayerBoxManager box = Object.FindObjectOfType<MediaPlayerBoxManager>();
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, box.mediaPalyerCtrl.GetCurrentState());
            Assert.EndsWith("video/ding.mp4", box.mediaPalyerCtrl.m_strFileName);
            Program.Run("tap Singletons/tempSignParent/RoomMeidaPlayer(Clone)");
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, box.mediaPalyerCtrl.GetCurrentState());
            Assert.True(box.goPlayCube.activeSelf);
            Program.Run("tap Singletons/tempSignParent/RoomMeidaPlayer(Clone)");
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, box.mediaPalyerCtrl.GetCurrentState());
            RoomMediaPicturePlayer pictures = Object.FindObjectOfType<RoomMediaPicturePlayer>();
            Assert.Equal(2f, pictures.transform.localScale.x, 2); // popped in and settled
            Program.Run("call RoomMediaPicturePlayer.SetImageLeft");
            Assert.Equal(1, pictures.index);
            Program.Run("call RoomMediaPicturePlayer.SetImageRight");
            Assert.Equal(0, pictures.index);
            Assert.Empty(Debug.Exceptions);
        }

        [Fact]
        public void SpriteEffectsPlayTheirFramesOnceOrOver()
        {
            var once = new GameObject("once", typeof(Image), typeof(SpriteEffectPlay)).GetComponent<SpriteEffectPlay>();
            once.lastIndex = 2;
            once.type = SpriteEffectPlayType.Once;
            var loop = new GameObject("loop", typeof(Image), typeof(SpriteMultipleEffectPlay)).GetComponent<SpriteMultipleEffectPlay>();
            loop.lastIndex = 4;
            Scene.Step(0.5f);
            Assert.False(once.gameObject.activeSelf); // after its last frame, with nobody listening for the end
            Sprite shown = loop.GetComponent<Image>().sprite;
            Scene.Step(0.1f);
            Assert.NotSame(shown, loop.GetComponent<Image>().sprite);
            Assert.Empty(Debug.Exceptions);
        }
    }
}

