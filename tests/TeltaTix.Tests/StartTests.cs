using System;
using System.Linq;
using TeltaTix;
using UnityEngine;
using Xunit;
using UGF = UnityGameFramework.Runtime;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeltaTix.Tests
{
    // Builds the scene as the player does, with the game server stand-in on a free loopback port.
    public abstract class SceneTest : IDisposable
    {
        protected readonly GameScene Scene = GameScene.Start();

        public void Dispose() => Scene.Stop();

        protected static T Form<T>() where T : UGuiForm =>
            UGF.GameEntry.GetComponent<UGF.UIComponent>().GetAllLoadedUIForms().Select(f => f.Logic).OfType<T>().FirstOrDefault(f => f.gameObject.activeInHierarchy);

        protected string Screen() => Program.Screen();
    }

    public class StartTests : SceneTest
    {
        [Fact]
        public void LoginFormOpensAndTheCitiesArrive()
        {
            Assert.True(Scene.StepUntil(() => GameEntry.GameData.cityInfos != null));
            Assert.NotNull(Form<LoginForm>());
            Assert.Contains("LoginForm/PhoneInputField [input]", Screen());
            Assert.Contains(GameEntry.GameData.cityInfos, c => c.cityName == "南京市");
            Assert.Contains(Scene.Server.Requests, r => r.MsgName == "cityInfo/all");
        }

        [Fact]
        public void TouristEntersMainFormWithTheSameIdNextTime()
        {
            Form<LoginForm>().TouristButtonClick();
            Assert.True(Scene.StepUntil(() => Form<MainForm>() != null));
            string id = GameEntry.GameData.userSign;
            Assert.False(string.IsNullOrEmpty(id));
            Assert.Equal(id, PlayerPrefs.GetString("touristid"));
        }
    }
}
