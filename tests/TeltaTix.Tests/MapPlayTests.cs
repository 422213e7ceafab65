using System.Collections.Generic;
using System.IO;
using System.Linq;
using TeltaTix;
using UnityEngine;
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
            // A one-second WAV (8 kHz, 8-bit mono) served by the server stand-in.
            string dir = Path.Combine(Scene.Server.DataDir, "files", "voice");
            Directory.CreateDirectory(dir);
            using (var w = new BinaryWriter(File.Create(Path.Combine(dir, "tone.wav"))))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + 8000); w.Write("WAVEfmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1);
                w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8); w.Write("data".ToCharArray()); w.Write(8000); w.Write(new byte[8000]);
            }
            string url = Scene.ServerUrl + "voice/tone.wav";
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
    }
}
