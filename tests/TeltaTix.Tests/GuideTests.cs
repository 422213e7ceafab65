using System.Linq;
using TeltaTix;
using UnityEngine;
using Xunit;

namespace TeltaTix.Tests
{
    // The indoor AR guide (iOS build: GameConfig.plantform ios), entered from MainForm as a tourist in Central Mall.
    public class GuideTests : SceneTest
    {
        GuideForm Enter()
        {
            GameConfig.plantform = PlantForm.ios;
            Form<LoginForm>().TouristButtonClick();
            Assert.True(Scene.StepUntil(() => Form<MainForm>() != null && GameEntry.GameData.cityMarketMaps != null));
            Form<MainForm>().EnterMarket(GameEntry.GameData.cityMarketMaps.First(m => m.id == 15));
            Assert.True(Scene.StepUntil(() => Form<GuideForm>() != null && Object.FindObjectsOfType<CubeCheck>().Length > 0));
            return Form<GuideForm>();
        }

        // Localises by an image: the camera sees the target, the progress runs, the AR world of that map opens.
        GuideForm Localise(string target = "MallEntrance")
        {
            GuideForm form = Enter();
            Assert.True(Vuforia.VuforiaHost.See(target));
            Assert.True(Scene.StepUntil(() => form.goArWorld.activeSelf, 15));
            return form;
        }

        [Fact]
        public void SeeingAnImageOpensTheArWorldOfItsMap()
        {
            GuideForm form = Localise();
            Assert.Contains("Central Mall", Screen());
        }
    }
}
