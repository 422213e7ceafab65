/*
 * Exercises the indoor AR guide as a tourist in venue 15 on the iOS platform setting, with image
 * targets given through VuforiaHost.See and the camera pose through ArKitHost.SetPose. Enter goes
 * from login to GuideForm, Localise shows a target and waits for the AR world, and the tests then
 * search, route, rate, photograph and change floors, reading the effects from form fields,
 * Screen() text, bag.txt and server requests. One test drives AStarHelper alone on small text
 * grids.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TeltaTix;
using UnityEngine;
using UnityEngine.XR.iOS;
using Xunit;

namespace TeltaTix.Tests
{
    // The indoor AR guide (iOS build: GameConfig.plantform ios), entered from MainForm as a tourist in Central Mall.
    public class GuideTests : SceneTest
    {
        GuideForm Enter()
        {
            // Set before the tourist login so everything after runs on the iOS setting.
            GameConfig.plantform = PlantForm.ios;
            Form<LoginForm>().TouristButtonClick();
            Assert.True(Scene.StepUntil(() => Form<MainForm>() != null && GameEntry.GameData.cityMarketMaps != null));
            Form<MainForm>().EnterMarket(GameEntry.GameData.cityMarketMaps.First(m => m.id == 15));
            // Waits for at least one CubeCheck object in the scene as well as the form itself.
            Assert.True(Scene.StepUntil(() => Form<GuideForm>() != null && Object.FindObjectsOfType<CubeCheck>().Length > 0));
            return Form<GuideForm>();
        }

        // The camera sees the target; the AR world of its map opens.
        GuideForm Localise(string target = "MallEntrance_15")
        {
            // Reuses an open GuideForm, so a test can localise again after leaving the AR world.
            GuideForm form = Form<GuideForm>() ?? Enter();
            Assert.True(Vuforia.VuforiaHost.See(target));
            // Opening the AR world can take many steps, so this wait gets the longer limit of 15.
            Assert.True(Scene.StepUntil(() => form.goArWorld.activeSelf, 15));
            return form;
        }

        /// <summary>
        /// Poses stay on the floor plane (y 0) and face the default direction.
        /// </summary>
        static void Pose(float x, float z) => ArKitHost.SetPose(new Vector3(x, 0, z), Quaternion.identity);

        static IEnumerable<string> Names(GameObject parent) =>
            parent.GetComponentsInChildren<Transform>().Where(t => t.parent == parent.transform && t.gameObject.activeSelf).Select(t => t.name);

        MyDialogsDownForm Dialog()
        {
            Assert.True(Scene.StepUntil(() => Form<MyDialogsDownForm>() != null));
            return Form<MyDialogsDownForm>();
        }

        void Confirm()
        {
            Dialog().OnConfirmButtonClick();
            // The short step lets the dialog close before the test acts again.
            Scene.Step(0.1f);
        }

        [Fact]
        public void SeeingAnImageLocalisesAndOpensTheArWorldOfItsMap()
        {
            GuideForm form = Enter();
            var fired = new List<int>();
            GameEntry.Event.Subscribe(MissionOriginEventArgs.EventId, (s, e) => fired.Add(1));
            GameEntry.Event.Subscribe(GuideNewImageEventArgs.EventId, (s, e) => fired.Add(2));
            Vuforia.VuforiaHost.See("MallEntrance_15");
            Assert.True(Scene.StepUntil(() => form.progressTiao.fillAmount > 0));
            // The label is the fill amount as a whole percentage, e.g. 0.42 shows as "42%".
            Assert.Equal(form.progressText.text, (form.progressTiao.fillAmount * 100).ToString("f0") + "%");
            Assert.True(Scene.StepUntil(() => form.goArWorld.activeSelf, 15));
            // The mission-origin event fires before the new-image event.
            Assert.Equal(new[] { 1, 2 }, fired);
            Assert.Equal(new[] { "1|10", "2|2" }, File.ReadAllLines(Path.Combine(Application.persistentDataPath, "bag.txt"))); // rewards of missions 301, 303 (the shop host's image) and 304
            Assert.Equal(new Vector3(8, 0, 4), GameEntry.GameData.arAnchorImagePosition);
            StarPoint here = form.GetStartPoint();
            // At the initial pose the start cell is (4, 8), with the anchor image at (8, 0, 4).
            Assert.Equal((4, 8), (here.x, here.y));
            Assert.Contains("AreaShowPointList15011", Names(GameEntityCompment.Instances.tempSignParent));
            Assert.Contains("ThingInfoList1551", Names(GameEntityCompment.Instances.tempSignParent));
            Assert.Equal(new Vector2(160, 100), form.rawMap.GetComponent<RectTransform>().sizeDelta);
            Assert.Contains("GuideForm/txtMarketTitle \"Central Mall\"", Screen());
        }

        static GameObject Item(GuideForm form, string name) =>
            form.goListParent.GetComponentsInChildren<Transform>().Last(t => t.name == name).gameObject;

        [Fact]
        public void SearchingAPlaceGuidesThereByTheLiftOnAnotherFloorAndTheEndIsRated()
        {
            GuideForm form = Localise();
            form.OnClickSearchBar();
            Assert.Equal(new[] { "全部", "Food", "Fashion", "Service" }, Names(form.menuParent));
            form.inputField.text = "cine";
            form.OnTextValueChange();
            Scene.Step(0.1f);
            Assert.Equal(new[] { "AREA1601_2", "Cinema_2" }, Names(form.goListParent));
            form.inputField.text = "zzz";
            form.OnTextValueChange();
            Scene.Step(0.1f);
            // A query with no match shows "No place found."
            Assert.Contains("\"No place found.\"", Screen());

            form.inputField.text = "";
            form.OnTextValueChange();
            Scene.Step(0.1f);
            // An empty query brings back the full list.
            form.OnClickPointItem(Item(form, "AREA1504"));
            Assert.True(GameEntityCompment.Instances.tempCubeParent.transform.childCount > 0);
            Assert.Equal("7 m", form.goGuideingTipLenth.text);
            Pose(-3, 0);
            Scene.Step(1.2f);
            // Moving the camera 3 units changes the distance from "7 m" to "5 m" once more than a
            // second has been stepped.
            Assert.Equal("5 m", form.goGuideingTipLenth.text);

            form.OnClickPointItem(new GameObject("Cinema_2"));
            // A place on another floor is not routed directly: the dialog sends the player to the
            // lift.
            Assert.Equal("Please take the lift to floor 2.", Dialog().messageText.text);
            Confirm();
            StarPoint lift = form.GetWayPoint().Last();
            Assert.Equal((6, 14), (lift.x, lift.y)); // A* ends beside its goal (the lift at 7,14)

            form.OnClickPointItem(Item(form, "AREA1504"));
            Pose(-6, -4);
            Scene.Step(1.2f);
            // The pose (-6, -4) reaches AREA1504, so the guide ends with the arrival question.
            Assert.Equal("You have arrived. How was the guide?", Dialog().messageText.text);
            Confirm();
            Assert.True(Scene.StepUntil(() => form.evaluatePanel.activeSelf));
            Assert.Equal(6, Names(form.remarkParent).Count());
            form.sliderPackagePingjia.value = 0.8f;
            form.onClickCommit();
            Assert.True(Scene.StepUntil(() => Scene.Server.RequestsNamed("userComment/save").Count == 1));
            var sent = Scene.Server.RequestsNamed("userComment/save")[0].Fields;
            // The slider value is sent as starLevel "0.8"; typeFlag and endPlace come from the
            // finished guide.
            Assert.Equal(("3", "0.8", "8-2"), (sent["typeFlag"], sent["starLevel"], sent["endPlace"]));
            Assert.True(Scene.StepUntil(() => Form<MessageForm>()?.messageText.text == "恭喜您,提交成功"));

            form.OnClickApperceive();
            Confirm();
            Assert.True(form.goStartGuide.activeSelf);
            // Confirming the apperceive dialog shows the start-guide panel and leaves one
            // waypoint.
            Assert.Single(form.GetWayPoint());

            Pose(0, 0); // back at the entrance: the Service Desk is a few cells away, reached at once
            Scene.Step(0.2f);
            form.OnClickPointItem(new GameObject("Service Desk_1"));
            Assert.True(form.goStartGuide.activeSelf);
            Confirm();
            Assert.True(Scene.StepUntil(() => form.evaluatePanel.activeSelf));
            form.onClickCommit();
            Assert.True(Scene.StepUntil(() => Scene.Server.RequestsNamed("userComment/save").Count == 2));
            // The second rating carries the Service Desk's endPlace.
            Assert.Equal("2-10", Scene.Server.RequestsNamed("userComment/save")[1].Fields["endPlace"]);
            Assert.True(Scene.StepUntil(() => Form<MessageForm>() == null));
            Scene.Server.Stop(); // a rating that cannot be sent is not told as sent
            form.onClickCommit();
            Scene.Step(1f);
            Assert.Null(Form<MessageForm>());
        }

        [Fact]
        public void AStarRoutesOverWalkableCellsAndIntoAWallCellGoal()
        {
            AStarHelper a = AStarHelper.Instances;
            // A cell (x, y) is grid[x * 6 + y]; '1' is a wall, and for the first path the other
            // characters, '2' included, are walkable.
            string grid = "111111" + "100001" + "122221" + "100101" + "111111";
            a.InitMapInfo(5, 6, grid);
            List<StarPoint> path = a.FindWayForAll(new StarPoint(1, 1), new StarPoint(3, 4));
            Assert.All(path, p => Assert.NotEqual('1', grid[p.x * 6 + p.y]));
            // (3, 4) is '0', yet the path stops beside it at (2, 4).
            Assert.Equal((2, 4), (path.Last().x, path.Last().y));
            path = a.FindWayForAll(new StarPoint(1, 1), new StarPoint(3, 3));
            // (3, 3) is '1', and this path ends on it.
            Assert.Equal((3, 3), (path.Last().x, path.Last().y));
            // The start is not visited again later in the path.
            Assert.DoesNotContain(path.Skip(1), p => (p.x, p.y) == (1, 1));
            a.InitMapInfo(4, 4, "1111" + "1111" + "1111" + "1110"); // the one walkable cell on the map's last row and column
            path = a.FindWayForAll(new StarPoint(0, 0), new StarPoint(3, 3));
            // Starting from a wall cell, the path still reaches the one open cell.
            Assert.Equal((3, 3), (path.Last().x, path.Last().y));
            a.InitMapInfo(40, 40, new string('1', 1599) + "0"); // no walkable cell near the start: no way
            Assert.Null(a.FindWayForAll(new StarPoint(0, 0), new StarPoint(39, 39)));
        }

        [Fact]
        public void WhileGuidingTheNearAreaShowsItsContentAndTheMapShowsRouteImagesAndZooms()
        {
            GuideForm form = Localise();
            form.OnClickPointItem(new GameObject("Noodle Bar"));
            ArKitHost.SetPose(Vector3.zero, Quaternion.Euler(0, 285, 0)); // facing the Coffee Corner: its menu's aim place fills its panel
            // Yaw 285 turns the camera toward the Coffee Corner; the text appears in Screen() once
            // its panel is shown.
            Assert.True(Scene.StepUntil(() => Screen().Contains("1581/goTempPanelParent/0/goTempPanel(Clone)_0 \"Latte 18 yuan\"")));
            form.OnClickGoMapWin();
            Assert.True(Scene.StepUntil(() => Form<MapGuideForm>() != null));
            MapGuideForm map = Form<MapGuideForm>();
            Assert.Equal(new Vector2(160, 100), map.imgMap.GetComponent<RectTransform>().sizeDelta);
            map.OnClickAdd();
            map.OnClickAdd();
            Assert.Equal(2f, map.imgMap.transform.localScale.x);
            map.OnClickReduce();
            // Two zoom-ins give scale 2 and one zoom-out gives 1.
            Assert.Equal(1f, map.imgMap.transform.localScale.x);
            map.OnClickBtnCommend();
            Assert.True(Scene.StepUntil(() => Form<CommendForm>() != null));
        }

        [Fact]
        public void TheOtherButtonsOpenTheirFormsAndPanels()
        {
            GuideForm form = Localise();
            // Things' signs are listed in Screen() as "(sign)" entries while the AR world is open.
            Assert.True(Scene.StepUntil(() => Screen().Contains("[1580] (sign)")));
            Program.Run("click GuideForm/goBtnBackToVuf");
            Assert.False(form.goArWorld.activeSelf);
            Assert.DoesNotContain("(sign)", Screen()); // the things' signs go with the AR world
            Localise(); // the same image again
            Program.Run("click GuideForm/goBtnBackToVuf");
            // Clearing the seen target lets the next See count as a new image.
            Vuforia.VuforiaHost.See(null);
            Localise("Fountain_15");
            Application.internetReachability = NetworkReachability.NotReachable;
            Program.Run("click GuideForm/downLoadImageBtn"); // no network: a one-button dialog with one label
            Assert.True(Scene.StepUntil(() => Form<MyDialogForm>()?.messageText.text == "No network connection."));
            // The text before the GuideForm section holds no cancel label, so the dialog has a
            // single button.
            Assert.DoesNotContain("cancel", Screen().Split("[GuideForm]")[0]);
            Form<MyDialogForm>().OnConfirmButtonClick();
            Assert.True(Scene.StepUntil(() => Form<MyDialogForm>() == null));
            Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
            Program.Run("click GuideForm/downLoadImageBtn"); // the venue's images on mobile data: asked first
            Assert.True(Scene.StepUntil(() => Form<MyDialogForm>()?.messageText.text == GameEntry.Localization.GetString("GuideForm.4GTips")));
            Form<MyDialogForm>().OnConfirmButtonClick();
            form.OnClickOpenLight();
            // The light button turns the camera torch on.
            Assert.True(Vuforia.CameraDevice.Instance.FlashTorch);
            form.OnClickSaoShenMe();
            Assert.Equal(6, form.shibietuParent.transform.childCount); // a page of the venue's images
            form.OnClickSaoShenMeCloseBtn();
            Program.Run("click GuideForm/goBtnBackToVuf");
            Localise("CinemaPoster_16"); // floor 2's image
            Assert.Contains("GuideForm/txtMarketTitle \"Central Mall 2F\"", Screen());
            // Floor 2's AR world opens with its own signs.
            Assert.True(Scene.StepUntil(() => Screen().Contains("1691/uisign(Clone)_2 \"Cinema this way\""))); // its AR world: the floor shares the venue's package
            Program.Run("click GuideForm/goBtnBackToVuf");
            Localise("MallEntrance_15"); // back on floor 1, its images localise again
            Assert.Contains("GuideForm/txtMarketTitle \"Central Mall\"", Screen());
            Assert.Contains("3|1", File.ReadAllLines(Path.Combine(Application.persistentDataPath, "bag.txt"))); // mission 302: the entrance, the fountain and the cinema
            form.OnClickSchedule();
            Assert.True(Scene.StepUntil(() => Form<ScheduleForm>() != null));
            form.OnClickShopBtn();
            // The shop button only shows the message 该功能暂未开放, with no form.
            Assert.True(Scene.StepUntil(() => Screen().Contains("该功能暂未开放")));
        }

        [Fact]
        public void APhotoIsSavedUnderPersistentDataPreviewedSharedAndClosed()
        {
            Localise().OnClickScreenShot();
            Scene.Step(0.1f);
            // The UI root is hidden while the photo form is up.
            Assert.False(GameEntry.UI.GetInstanceRoot().gameObject.activeSelf);
            PhotoForm photo = Object.FindObjectsOfType<PhotoForm>().Single();
            // Child 0 is the shooting panel and child 1 the preview.
            GameObject shoot = photo.transform.GetChild(0).gameObject, preview = photo.transform.GetChild(1).gameObject;
            Assert.False(preview.activeSelf);
            string saved = null;
            GameEntry.Event.Subscribe(PhotoSuccessEventArgs.EventId, (s, e) => saved = ((PhotoSuccessEventArgs)e)._imgname);
            photo.OnClickPhoto();
            Assert.True(Scene.StepUntil(() => photo.img.sprite != null));
            Assert.Equal(Path.Combine(Application.persistentDataPath, "Photos"), Path.GetDirectoryName(saved));
            // The saved file starts with the PNG signature bytes.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(saved).Take(4));
            Assert.True(preview.activeSelf && !shoot.activeSelf);
            var sdk = Object.FindObjectOfType<cn.sharesdk.unity3d.ShareSDK>();
            var answers = new List<cn.sharesdk.unity3d.ResponseState>();
            var game = sdk.shareHandler;
            // The handler is wrapped so the test records each share answer and still passes it to
            // the game's handler.
            sdk.shareHandler = (id, state, type, data) => { answers.Add(state); game(id, state, type, data); };
            photo.OnClickShare();
            // Sharing answers with a single Cancel.
            Assert.Equal(new[] { cn.sharesdk.unity3d.ResponseState.Cancel }, answers);
            photo.onClickCancle();
            Assert.True(shoot.activeSelf && !preview.activeSelf);
            photo.OnClickShowUI();
            Scene.Step(0.1f);
            Assert.True(GameEntry.UI.GetInstanceRoot().gameObject.activeSelf);
            // Showing the UI again brings the root back and removes the photo form.
            Assert.Empty(Object.FindObjectsOfType<PhotoForm>());
        }
    }
}
