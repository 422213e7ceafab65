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
        static string Local(string name) => Path.Combine(Application.persistentDataPath, name);

        [Fact]
        public void ResourceUpdateDeletesExtrasThenDownloadsNewAndChangedFilesWithTheirFolders()
        {
            Assert.True(Scene.StepUntil(() => BundleDownLoadHelper.serverFilesList.Count > 0));
            var server = BundleDownLoadHelper.serverFilesList.Select(l => l.Split('|')).ToList();
            // As many extra local files as the server lists: they must still go.
            for (int i = 0; i < server.Count; i++) { Directory.CreateDirectory(Local("Vuforia")); File.WriteAllText(Local("Vuforia/Old" + i + ".xml"), "old"); }
            BundleDownLoadHelper.Instance.Init();
            Assert.True(Scene.StepUntil(() => !Directory.GetFiles(Local("Vuforia"), "Old*").Any()));

            BundleDownLoadHelper.Instance.DownLoadAllFiles();
            Assert.True(Scene.StepUntil(() => server.All(s => File.Exists(Local(s[0])) && Util.md5file(Local(s[0])) == s[1])));
            Assert.Equal(server.Select(s => string.Join("|", s)).OrderBy(x => x), File.ReadAllLines(Local("files.txt")).OrderBy(x => x));

            // A changed file: dropped at the next start's check, fetched again by the next update.
            string changed = server[0][0];
            File.WriteAllText(Local(changed), "changed");
            BundleDownLoadHelper.Instance.Init();
            Assert.True(Scene.StepUntil(() => !File.Exists(Local(changed))));
            BundleDownLoadHelper.Instance.DownLoadAllFiles();
            Assert.True(Scene.StepUntil(() => File.Exists(Local(changed)) && Util.md5file(Local(changed)) == server[0][1]));
            Assert.Equal(2, Scene.Server.RequestsNamed("StreamingAssets/" + changed).Count);
        }

        [Fact]
        public void ConnectFormShowsItsDialogAtTheSecondFailureAndResendsOnReconnect()
        {
            Assert.True(Scene.StepUntil(() => Form<LoginForm>() != null));
            Form<LoginForm>().ForgetButtonClick();
            Assert.True(Scene.StepUntil(() => Form<ForgetForm>() != null));
            Form<ForgetForm>().PhoneInput.text = "13800000000";
            int port = Scene.Server.Port;
            Scene.Server.Stop();
            Form<ForgetForm>().getSessin();
            Assert.True(Scene.StepUntil(() => Form<DialogForm>() != null));
            Assert.Null(Form<ConnectForm>());
            Form<ForgetForm>().getSessin();
            Assert.True(Scene.StepUntil(() => Form<ConnectForm>()?.UIConnectDialog.activeSelf == true));

            Scene.Server.Start(port);
            Form<ConnectForm>().ReConnectAndWait.GetComponent<Button>().onClick.Invoke();
            Assert.True(Scene.StepUntil(() => Scene.Server.RequestsNamed("rong/sendCode").Count == 1 && Form<ConnectForm>() == null));
            Assert.NotNull(Scene.Server.CodeFor("13800000000"));
        }

        [Fact]
        public void LuaBaseFormRunsTheLifecycleFunctionsOfItsLuaAsset()
        {
            string dataPath = Application.dataPath;
            Application.dataPath = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../LuaData/Assets"));
            try
            {
                UGF.GameEntry.GetComponent<UGF.UIComponent>().OpenUIForm("Assets/GameMain/UI/UIForms/LuaBaseForm.prefab", "Default");
                Assert.True(Scene.StepUntil(() => Form<LuaBaseForm>() != null));
            }
            finally { Application.dataPath = dataPath; }
            var form = Form<LuaBaseForm>();
            Scene.Step(0.2f);
            Assert.Equal("init,open1", form.gameObject.name);
            form.Close();
            Assert.Equal("init,open1,close(updates>0:true)", form.gameObject.name);
        }

        [Fact]
        public void SmoothingTakesTheRightNeighbourOnlyWithinItsRowAndWhiteningClamps()
        {
            var face = new bool[6] { true, true, true, true, true, true };
            Assert.True(BeautyUtil.IsRightBound(3, 2, 1, face));
            Assert.False(BeautyUtil.IsRightBound(3, 2, 2, face));
            Assert.True(BeautyUtil.IsLeftBound(3, 1, face) && !BeautyUtil.IsLeftBound(3, 3, face));

            var tex = new Texture2D(2, 1);
            tex.SetPixels(new[] { new Color(0.9f, 0.5f, 0.2f, 1), new Color(0, 0, 0, 1) });
            Color[] white = tex.BeautySkinWhitening().GetPixels();
            Assert.Equal(1f, white[0].r, 3); Assert.Equal(0.65f, white[0].g, 3); Assert.Equal(0.35f, white[0].b, 3);
            Assert.Equal(0.9f, tex.GetPixels()[0].r, 3);
        }
    }
}
