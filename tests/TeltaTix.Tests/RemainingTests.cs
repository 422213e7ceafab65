/*
 * Covers the client's remaining parts against the scene and its in-process server. These are the
 * resource update that syncs local files with the server's files list, model loading from a
 * downloaded bundle, the reconnect dialog, a Lua-backed form, the image filters, the text helpers,
 * the AR guide arrows, the touch widgets, a scan progress bar, the message forms and the pay-check
 * screen. Several tests build bare GameObjects, add the component under test and step the scene
 * clock, so behaviour driven by Update or coroutines runs before the asserts. Local files are read
 * and written under Application.persistentDataPath, and server traffic is checked through the
 * server's request log.
 */
using System;
using System.IO;
using System.Linq;
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using UGF = UnityGameFramework.Runtime;

namespace TeltaTix.Tests
{
    public class RemainingTests : SceneTest
    {
        /// <summary>
        /// Maps a relative name into persistentDataPath, where the update writes files.txt and the
        /// downloaded files.
        /// </summary>
        static string Local(string name) => Path.Combine(Application.persistentDataPath, name);

        [Fact]
        public void ResourceUpdateDeletesExtrasThenDownloadsNewAndChangedFilesWithTheirFolders()
        {
            Assert.True(Scene.StepUntil(() => BundleDownLoadHelper.serverFilesList.Count > 0));
            // Each line of the server's list is "path|md5", split here so that s[0] is the path
            // and s[1] the hash compared with Util.md5file.
            var server = BundleDownLoadHelper.serverFilesList.Select(l => l.Split('|')).ToList();
            // As many extra local files as the server lists: they must still go.
            for (int i = 0; i < server.Count; i++) { Directory.CreateDirectory(Local("Vuforia")); File.WriteAllText(Local("Vuforia/Old" + i + ".xml"), "old"); }
            // Init deletes local files the list doesn't name, so every Old file goes, even though
            // there are as many of them as listed files.
            BundleDownLoadHelper.Instance.Init();
            Assert.True(Scene.StepUntil(() => !Directory.GetFiles(Local("Vuforia"), "Old*").Any()));

            BundleDownLoadHelper.Instance.DownLoadAllFiles();
            Assert.True(Scene.StepUntil(() => server.All(s => File.Exists(Local(s[0])) && Util.md5file(Local(s[0])) == s[1])));
            // files.txt must end up with exactly the server's lines; both sides are sorted because
            // the write order may differ.
            Assert.Equal(server.Select(s => string.Join("|", s)).OrderBy(x => x), File.ReadAllLines(Local("files.txt")).OrderBy(x => x));

            // A changed file: dropped at the next start's check, fetched again by the next update.
            string changed = server[0][0];
            File.WriteAllText(Local(changed), "changed");
            BundleDownLoadHelper.Instance.Init();
            // The file's hash no longer matches its listed one, so Init deletes it.
            Assert.True(Scene.StepUntil(() => !File.Exists(Local(changed))));
            BundleDownLoadHelper.Instance.DownLoadAllFiles();
            Assert.True(Scene.StepUntil(() => File.Exists(Local(changed)) && Util.md5file(Local(changed)) == server[0][1]));
            // Two requests for this path: the first full download and the refetch after the
            // change.
            Assert.Equal(2, Scene.Server.RequestsNamed("StreamingAssets/" + changed).Count);

            var dialog = new GameObject("UpdateResourceDialog").AddComponent<UpdateResourceDialog>();
            // 1572864 bytes is 1.5 × 1048576, so the title reports 1.5M.
            dialog.InitForm(1572864);
            Assert.Equal("有1.5M资源需要解压，是否立刻解压？", dialog.txtTitle.text);
            // confirmed starts as a non-null value, so seeing null afterwards proves act was
            // called with null; the dialog also hides itself.
            object confirmed = "no";
            dialog.act = o => confirmed = o;
            dialog.OnClickConfirm();
            Assert.True(confirmed == null && !dialog.gameObject.activeSelf);
        }

        [Fact]
        public void AModelLoadsFromTheDownloadedMarketBundleAsAPlaceholderWithItsName()
        {
            // Only market15 is requested. Its bundle lands under assetbundles_android in a folder
            // named from the asset path with @ between the parts, and nothing is fetched for
            // market16.
            new DownLoadAssetBundle().DownLoadMainFileList(new System.Collections.Generic.List<string> { "market15" });
            string bundle = Local("assetbundles_android/sets@resources@prefabs@model@market15/shophost.unity3d");
            Assert.True(Scene.StepUntil(() => File.Exists(bundle) && File.Exists(Local("assetbundles_android/files.txt"))));
            Assert.False(File.Exists(Local("assetbundles_android/market16")));
            GameObject model = AssetBundleLoadModel.Instance.LoadModelByName("market15/shophost");
            Assert.Equal("shophost", model.name);
            // The object is named after the last path part, and a second call returns the same
            // object rather than loading it again.
            Assert.Same(model, AssetBundleLoadModel.Instance.LoadModelByName("market15/shophost"));
        }

        [Fact]
        public void ConnectFormShowsItsDialogAtTheSecondFailureAndResendsOnReconnect()
        {
            Assert.True(Scene.StepUntil(() => Form<LoginForm>() != null));
            Form<LoginForm>().ForgetButtonClick();
            Assert.True(Scene.StepUntil(() => Form<ForgetForm>() != null));
            Form<ForgetForm>().PhoneInput.text = "13800000000";
            int port = Scene.Server.Port;
            // With the server stopped, the code request fails; the first failure shows only a
            // DialogForm, and the second brings up ConnectForm's dialog.
            Scene.Server.Stop();
            Form<ForgetForm>().getSessin();
            Assert.True(Scene.StepUntil(() => Form<DialogForm>() != null));
            Assert.Null(Form<ConnectForm>());
            Form<ForgetForm>().getSessin();
            Assert.True(Scene.StepUntil(() => Form<ConnectForm>()?.UIConnectDialog.activeSelf == true));

            // Restarting on the same port lets the reconnect button resend the failed sendCode
            // request; exactly one arrives, and ConnectForm closes.
            Scene.Server.Start(port);
            Form<ConnectForm>().ReConnectAndWait.GetComponent<Button>().onClick.Invoke();
            Assert.True(Scene.StepUntil(() => Scene.Server.RequestsNamed("rong/sendCode").Count == 1 && Form<ConnectForm>() == null));
            // The server now holds a code for the phone, so the resent request was handled in
            // full.
            Assert.NotNull(Scene.Server.CodeFor("13800000000"));
        }

        [Fact]
        public void LuaBaseFormRunsTheLifecycleFunctionsOfItsLuaAsset()
        {
            string dataPath = Application.dataPath;
            // dataPath points at the test's LuaData assets only while the form opens, and finally
            // restores it, so a failure can't leave later tests reading from there.
            Application.dataPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../LuaData/Assets"));
            try
            {
                UGF.GameEntry.GetComponent<UGF.UIComponent>().OpenUIForm("Assets/GameMain/UI/UIForms/LuaBaseForm.prefab", "Default");
                Assert.True(Scene.StepUntil(() => Form<LuaBaseForm>() != null));
            }
            finally { Application.dataPath = dataPath; }
            var form = Form<LuaBaseForm>();
            Scene.Step(0.2f);
            // The Lua asset records each lifecycle call in the object's name; after opening it
            // shows init and then open1.
            Assert.Equal("init,open1", form.gameObject.name);
            form.Close();
            // Closing appends a close entry that also reports whether update ran during the 0.2 s
            // step.
            Assert.Equal("init,open1,close(updates>0:true)", form.gameObject.name);
        }

        [Fact]
        public void SmoothingTakesTheRightNeighbourOnlyWithinItsRowAndWhiteningClampsSkinOnly()
        {
            // All six mask entries are true, so these bound results come from the position
            // arguments alone, not from the mask.
            var face = new bool[6] { true, true, true, true, true, true };
            Assert.True(BeautyUtil.IsRightBound(3, 2, 1, face));
            Assert.False(BeautyUtil.IsRightBound(3, 2, 2, face));
            Assert.True(BeautyUtil.IsLeftBound(3, 1, face) && !BeautyUtil.IsLeftBound(3, 3, face));

            var tex = new Texture2D(2, 1);
            tex.SetPixels(new[] { new Color(0.9f, 0.6f, 0.45f, 1), new Color(0, 0, 0, 1) }); // a skin pixel, then background
            // Whitening raises the skin pixel to (1, 0.75, 0.6), capping red at 1 from 0.9. It
            // leaves the black background at 0, and the source texture keeps its original 0.9 red.
            Color[] white = tex.BeautySkinWhitening().GetPixels();
            Assert.Equal(1f, white[0].r, 3); Assert.Equal(0.75f, white[0].g, 3); Assert.Equal(0.6f, white[0].b, 3);
            Assert.Equal(0f, white[1].r, 3);
            Assert.Equal(0.9f, tex.GetPixels()[0].r, 3);
        }
        [Fact]
        public void TextExtensionMasksSensitiveWordsAndCutsWithAnEllipsis()
        {
            var input = new GameObject("Comment").AddComponent<InputField>();
            input.SetSensitiveWord();
            Scene.Step(0.1f);
            // The test takes the first entry of the word list, whose entries are separated by '、',
            // and expects every character of it to become one '*'.
            string word = File.ReadAllText(Path.Combine(Application.dataPath, "GameMain/Configs/SensitiveWord.txt")).Split('、')[0].Trim();
            input.text = "a" + word + "b";
            Assert.Equal("a" + new string('*', word.Length) + "b", input.text);

            var text = new GameObject("Name").AddComponent<Text>();
            // A 10000-character string can't fit, so it is cut and ends with "…"; a short string
            // is set unchanged.
            text.SetTextWithEllipsis(new string('x', 10000));
            Assert.EndsWith("…", text.text);
            Assert.True(text.text.Length < 10000);
            text.SetTextWithEllipsis("short");
            Assert.Equal("short", text.text);
        }

        /// <summary>
        /// Parents a new object and sets its world position, which the guide components read.
        /// </summary>
        static GameObject Child(GameObject parent, string name, Vector3 position)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            go.transform.position = position;
            return go;
        }

        [Fact]
        public void GuideArrowsAimAFewCubesAheadAndTheRouteArrowPulsesFiveTimes()
        {
            var cubes = GameEntityCompment.Instances.tempCubeParent;
            var guide = new GameObject("GuideArrow");
            var arrow = Child(guide, "arrow", Vector3.zero);
            guide.AddComponent<GuideArrow>();
            // The guide arrow aims along the cubes under tempCubeParent; with four cubes in a row
            // it stays hidden.
            for (int i = 0; i < 4; i++) Child(cubes, "c" + i, new Vector3(0, 0, i));
            Scene.Step(0.1f);
            Assert.False(arrow.activeSelf);
            Child(cubes, "c4", new Vector3(4, 5, 0));
            Scene.Step(0.1f);
            Assert.True(arrow.activeSelf);
            // Once c4 at (4,5,0) exists, the arrow faces +x, so height is ignored; adding c6 at
            // (-3,0,0) turns it to -x.
            Assert.True(Vector3.Distance(Vector3.right, arrow.transform.forward) < 0.01f);
            Child(cubes, "c5", Vector3.zero); Child(cubes, "c6", new Vector3(-3, 0, 0));
            Scene.Step(0.1f);
            Assert.True(Vector3.Distance(Vector3.left, arrow.transform.forward) < 0.01f);

            // A current map and a start point are set, so the route arrow has state to clear;
            // before any point event it stays hidden.
            GameEntry.GameData.aCurrentMarketMap = new AMarkerInfo();
            GameEntry.GameData.starPoint = new StarPoint(1, 1);
            var routeArrow = new GameObject("ArrowDirection");
            routeArrow.AddComponent<MeshRenderer>();
            var direction = routeArrow.AddComponent<ArrowDirection>();
            direction.tips = new GameObject("tips");
            direction.tips.AddComponent<MeshRenderer>();
            Scene.Step(0.1f);
            Assert.False(routeArrow.GetComponent<MeshRenderer>().enabled);
            // A route from (0,0) to (3,4) shows the arrow and its tips; they are still shown after
            // 4.2 s, and by 5.7 s both are hidden and starPoint is cleared.
            GameEntry.Event.Fire(this, new GetPointEventArgs(new StarPoint(0, 0), new StarPoint(3, 4)));
            Scene.Step(0.2f);
            Assert.True(routeArrow.GetComponent<MeshRenderer>().enabled && direction.tips.GetComponent<MeshRenderer>().enabled);
            Scene.Step(4f);
            Assert.NotNull(GameEntry.GameData.starPoint);
            Scene.Step(1.5f);
            Assert.False(routeArrow.GetComponent<MeshRenderer>().enabled || direction.tips.GetComponent<MeshRenderer>().enabled);
            Assert.Null(GameEntry.GameData.starPoint);
        }

        [Fact]
        public void TouchComponentsFollowThePointerAndPairEachPressWithOneRelease()
        {
            var ev = new UnityEngine.EventSystems.PointerEventData(null);
            var button = new GameObject("button");
            var click = button.AddComponent<TweenClick>();
            click.OnPointerDown(ev); Scene.Step(0.2f);
            click.OnPointerDown(ev); Scene.Step(0.2f);
            // Two presses without a release move the button down by 30 once, not 60, so presses
            // don't stack; a release and an exit bring it back to 0.
            Assert.Equal(-30f, button.transform.localPosition.y, 2);
            click.OnPointerUp(ev); click.OnPointerExit(ev); Scene.Step(0.2f);
            Assert.Equal(0f, button.transform.localPosition.y, 2);

            var panel = new GameObject("panel");
            panel.AddComponent<RectTransform>();
            panel.transform.localPosition = new Vector3(5, 5, 0);
            var drag = panel.AddComponent<DragAndDrog>();
            ev.position = new Vector2(100, 100); drag.OnBeginDrag(ev);
            ev.position = new Vector2(130, 90); drag.OnDrag(ev);
            // The panel moves by the pointer's delta: (130,90) − (100,100) = (30,−10), added to
            // (5,5,0), gives (35,−5,0).
            Assert.Equal(new Vector3(35, -5, 0), panel.transform.localPosition);

            var menuRoot = new GameObject("menu");
            var content = Child(menuRoot, "quanItemContent", Vector3.zero);
            content.AddComponent<RectTransform>(); content.AddComponent<GridLayoutGroup>();
            var parentMenu = Child(menuRoot, "ParentMenu", Vector3.zero);
            parentMenu.AddComponent<Button>();
            var menu = parentMenu.AddComponent<ParentMenu>();
            menu.Init(new GameObject("quan").AddComponent<RectTransform>(), 5, new GameObject("more").AddComponent<RectTransform>());
            // With a count of 5, the content ends up with three children, the last of them a copy
            // of the more template.
            Assert.Equal(3, content.transform.childCount);
            Assert.Equal("more(Clone)", content.transform.GetChild(2).name);
            parentMenu.GetComponent<Button>().onClick.Invoke(); Scene.Step(0.1f);
            // Each click flips isOpening and the content's active state together.
            Assert.True(menu.isOpening && content.activeSelf);
            parentMenu.GetComponent<Button>().onClick.Invoke(); Scene.Step(0.1f);
            Assert.False(menu.isOpening || content.activeSelf);
        }

        [Fact]
        public void ScanProgressStepsThroughItsFramesWhileTheTargetIsShown()
        {
            var target = new GameObject("locimageA");
            var renderer = target.AddComponent<MeshRenderer>();
            renderer.enabled = false;
            var bar = Child(target, "bar", Vector3.zero);
            for (int i = 0; i < 4; i++) Child(bar, "f" + i, Vector3.zero);
            bar.AddComponent<VuforiaJinDuTiao>();
            // While the parent's renderer is off, only frame 0 shows.
            Scene.Step(0.5f);
            string Shown() => string.Join(",", Enumerable.Range(0, 4).Where(i => bar.transform.GetChild(i).gameObject.activeSelf));
            Assert.Equal("0", Shown());
            renderer.enabled = true;
            Scene.Step(0.4f);
            // After the renderer is enabled, frame 0 stays on while one other frame steps forward:
            // 1 after 0.4 s, then 3 after another 0.7 s.
            Assert.Equal("0,1", Shown());
            Scene.Step(0.7f);
            Assert.Equal("0,3", Shown());
        }
        [Fact]
        public void MessageFormsShowTheirUserDataAndClose()
        {
            // The form takes two keys as user data and shows the localized string of the second;
            // closing through the background button empties that text.
            GameEntry.UI.OpenUIForm(UIFormId.MessageShowForm1, new[] { "Dialog.Title", "Dialog.ConfirmButton" });
            Assert.True(Scene.StepUntil(() => Form<MessageShowForm1>() != null));
            var m1 = Form<MessageShowForm1>();
            Assert.Equal(GameEntry.Localization.GetString("Dialog.ConfirmButton"), m1.IntroduceText.text);
            m1.goBgClose.GetComponent<Button>().onClick.Invoke();
            Assert.True(Scene.StepUntil(() => Form<MessageShowForm1>() == null) && m1.IntroduceText.text == "");

            // The second form shows a plain string as user data; after saving the QR code and
            // closing, opening MenuForm finds it gone.
            GameEntry.UI.OpenUIForm(UIFormId.MessageShowForm2, "Scan to pay");
            Assert.True(Scene.StepUntil(() => Form<MessageShowForm2>()?.IntroduceText.text == "Scan to pay"));
            Form<MessageShowForm2>().SaveQrCodeButtonClick();
            Scene.Step(0.1f);
            Form<MessageShowForm2>().CloseButtonClick();

            GameEntry.UI.OpenUIForm(UIFormId.MenuForm);
            Assert.True(Scene.StepUntil(() => Form<MenuForm>() != null && Form<MessageShowForm2>() == null));
        }
        [Fact]
        public void PayCheckShowsTheOrderAndTheSdkExitQuits()
        {
            var payCheck = UnityEngine.Object.FindObjectOfType<PayCheck>();
            payCheck.OnClickCheckPayCheck();
            // The result text must equal the server's wwpay.txt exactly; the SDK's Exit then asks
            // the application to quit.
            Assert.True(Scene.StepUntil(() => payCheck.txtRes.text == File.ReadAllText(Path.Combine(Scene.Server.DataDir, "files/payserver/wwpay.txt"))));
            CmSDKPageInterface.Instance.Exit();
            Assert.True(Scene.StepUntil(() => Application.QuitRequested));
        }
    }
}
