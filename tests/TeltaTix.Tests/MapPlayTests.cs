using System.Linq;
using TeltaTix;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace TeltaTix.Tests
{
    public class MapPlayTests : SceneTest
    {
        readonly ITestOutputHelper output;
        public MapPlayTests(ITestOutputHelper o) { output = o; Debug.Listener = (t, m) => { if (t != LogType.Log) output.WriteLine(t + ": " + m); }; }

        [Fact]
        public void Scratch()
        {
            Form<LoginForm>().TouristButtonClick();
            Assert.True(Scene.StepUntil(() => Form<MainForm>() != null && GameEntry.GameData.cityMarketMaps != null && GameEntry.GameData.needBuyNavePackage != null));
            Form<MainForm>().EnterMarket(GameEntry.GameData.cityMarketMaps.First(m => m.id == 17));
            Scene.StepUntil(() => Form<GuideForm>() != null || Form<MapPlayForm>() != null, 5);
            output.WriteLine(Screen());
        }
    }
}
