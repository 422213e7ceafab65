using System.Collections.Generic;
using TeltaTix;
using UnityEngine;
using Xunit;

namespace TeltaTix.Tests
{
    public class StartTests : SceneTest
    {
        // The game's log from the scene's start on (a derived class's field initializers run before its base's).
        readonly List<string> log = Listen();
        static List<string> Listen() { var log = new List<string>(); Debug.Listener = (type, message) => log.Add(message); return log; }

        [Fact]
        public void LoginFormOpensAndTheCitiesArrive()
        {
            Assert.Contains("CallBack stringEnterGame", log); // the launch asked the SDK to start, which let the game in
            Assert.True(Scene.StepUntil(() => GameEntry.GameData.cityInfos != null));
            Assert.NotNull(Form<LoginForm>());
            Assert.Contains("LoginForm/PhoneInputField [input]", Screen());
            Assert.Contains(GameEntry.GameData.cityInfos, c => c.cityName == "南京市");
            Assert.NotEmpty(Scene.Server.RequestsNamed("cityInfo/all"));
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
