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
    }
}
