using TeltaTix;
using UnityEngine;
using Xunit;

namespace TeltaTix.Tests
{
    public class StartTests : SceneTest
    {
        [Fact]
        public void LoginFormOpensAndTheCitiesArrive()
        {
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
