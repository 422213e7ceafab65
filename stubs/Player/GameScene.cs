// Stand-in for the game's Unity scene (the host's part): builds in code the framework object with its
// components and UI groups, GameEntry, the game's custom components and the scene singletons, with every
// server address pointed at the given server (the game server stand-in unless told otherwise), and runs frames.
using System;
using System.IO;
using TeltaTix;
using UnityEngine;
using UGF = UnityGameFramework.Runtime;

public sealed class GameScene
{
    public const float FrameTime = 1f / AppConst.GameFrameRate;
    public GameServer.Server Server { get; private set; }
    public string ServerUrl { get; private set; }

    // serverUrl null: a game server stand-in is started on a free loopback port.
    public static GameScene Start(string serverUrl = null, string persistentDataPath = null)
    {
        EngineLoop.Reset();
        // The content forms' prefabs: their item prefabs and the objects whose names or places the code relies on.
        foreach (var part in new[] { "ScheduleForm.itemObj=:ScheduleItem", "ScheduleForm.dataItem=:DataItem", "ScheduleAddForm.scheduleItem=:ScheduleAddItem",
            "ScheduleAddItem.itemToggle=@4", "MissionForm.missionItem=:MissionItem", "ShopForm.shopItem=:ShopItem", "LocalShopForm.shopItem=:ShopItem", "BagForm.youXiItem=:BagItem",
            "MatchForm.bet1Text=startPlanel/long1/bet1", "MatchForm.bet2Text=startPlanel/long2/bet2", "MatchForm.bet3Text=startPlanel/long3/bet3", "MatchForm.bet4Text=startPlanel/long4/bet4",
            "BagForm.shouqiItem=shouQiGoodsItem", "StoreForm.shouqiItem=shouQiGoodsItem", "BagForm.kindsToogle=kind1,kind2,kind3", "StoreForm.kindsToogle=kind1,kind2,kind3",
            // Back-references the code sets at run time (empty in the prefabs): a blank outside the scene, whose Start never runs.
            "UIThingSignT1.mapSCommon=:MapThingCommon", "UIAimPlaceInfoSignT1.mapSCommon=:MapAreaShowPointCommon", "UIImageItemT10.mapSCommon=:mapSignCommon",
            "AimPlaceInfoPanel1.uIThingSignT=:UIThingSignT1", "AimPlaceInfoPanel2.uIThingSignT=:UIThingSignT1", "AimPlaceInfoPanel3.uIThingSignT=:UIThingSignT1",
            "AimPlaceInfoPanel4.uIThingSignT=:UIThingSignT1", "AimPlaceInfoListPanel1.uIThingSignT=:UIThingSignT1" })
            Placeholder.Parts[part.Split('=')[0]] = part.Split('=')[1];
        // The AR world's sign prefabs carry, beside their script, the renderer by which the camera sees them; the type-8 image sign
        // opens its tip; the race model (a type-6 aim place named "race") carries the race and its four runners.
        foreach (var sign in new[] { "tempSign:SignShow", "tempSignImage:ImageShow", "tempMapSignCommon:mapSignCommon", "tempMapThingCommon:MapThingCommon", "tempMapAreaShowPointCommon:MapAreaShowPointCommon" })
            Placeholder.Parts["GameEntityCompment." + sign.Split(':')[0]] = ":" + sign.Split(':')[1] + ",MeshRenderer";
        foreach (var owner in new[] { "MapThingCommon", "MapAreaShowPointCommon", "mapSignCommon" })
            Placeholder.Parts[owner + ".mainCamera"] = "-"; // set in Start to the scene's camera
        Placeholder.Parts["imagesign"] = "UiImageItem";
        Placeholder.Parts["imagesignT1006"] = "UIImageItemT1006";
        Placeholder.Parts["imagesignT1008"] = "UIImageItemT1008";
        for (int i = 1; i <= 4; i++) // the quiz's answers and the films' boxes, which their handlers know by name
        {
            Placeholder.Parts["imagesignT1006/goOptionParent/option" + i] = "Button";
            Placeholder.Parts["imagesignT1008/goBoxs/box" + i] = "Button";
        }
        Placeholder.Parts["race"] = "CheckSignAndShowRacing,RacingLogic,MeshRenderer";
        Placeholder.Parts["RacingLogic.goPlayers"] = "dino1,dino2,dino3,dino4";
        var scene = new GameScene();
        if (serverUrl == null)
        {
            scene.Server = new GameServer.Server();
            serverUrl = scene.Server.Start();
        }
        scene.ServerUrl = serverUrl.EndsWith("/") ? serverUrl : serverUrl + "/";
        Application.persistentDataPath = persistentDataPath ?? Path.Combine(Path.GetTempPath(), "TeltaTix-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
        Application.platform = RuntimePlatform.Android;
        AssetBundleDownLoadFiles.downLoadUrl = scene.ServerUrl + "MarketBundle";
        AssetBundleDownLoadFiles.BundleUrl = AssetBundleDownLoadFiles.downLoadUrl + "/assets/assetbundles_android/";

        var framework = new GameObject("GameFramework");
        framework.SetActive(false);
        framework.AddComponent<UGF.BaseComponent>();
        framework.AddComponent<UGF.DataNodeComponent>();
        framework.AddComponent<UGF.DataTableComponent>();
        framework.AddComponent<UGF.DebuggerComponent>();
        framework.AddComponent<UGF.DownloadComponent>();
        framework.AddComponent<UGF.EntityComponent>();
        framework.AddComponent<UGF.EventComponent>();
        framework.AddComponent<UGF.FsmComponent>();
        framework.AddComponent<UGF.LocalizationComponent>();
        framework.AddComponent<UGF.NetworkComponent>();
        framework.AddComponent<UGF.ObjectPoolComponent>();
        framework.AddComponent<UGF.ProcedureComponent>().EntranceProcedureTypeName = typeof(ProcedureLaunch).FullName;
        framework.AddComponent<UGF.ResourceComponent>();
        framework.AddComponent<UGF.SceneComponent>();
        framework.AddComponent<UGF.SettingComponent>();
        framework.AddComponent<UGF.SoundComponent>();
        framework.AddComponent<UGF.UIComponent>().UIGroupHelperTypeName = typeof(UGuiGroupHelper).FullName;
        framework.AddComponent<UGF.WebRequestComponent>();

        var customs = new GameObject("Customs");
        customs.transform.SetParent(framework.transform);
        customs.AddComponent<BuiltinDataComponent>();
        customs.AddComponent<HPBarComponent>();
        customs.AddComponent<WebRequestToServerComponent>().WebUrl = scene.ServerUrl;
        customs.AddComponent<GameData>();
        customs.AddComponent<AugmentedRealityComponent>();
        customs.AddComponent<EntityRenderComponent>();
        customs.AddComponent<AudioSourcePlayVoiceManager>();
        customs.AddComponent<MissionManager>();
        customs.AddComponent<BagItemManager>();
        customs.AddComponent<PhotoManager>();
        customs.AddComponent<ImageDownLoadHelper>();
        framework.SetActive(true);
        customs.GetComponent<GameData>().toggleName = string.Empty; // the scene's inspector value

        var ui = UGF.GameEntry.GetComponent<UGF.UIComponent>();
        ui.AddUIGroup("Default", 0);
        ui.AddUIGroup("Dialog", 1);
        ui.AddUIGroup("Tips", 2);

        new GameObject("GameEntry").AddComponent<TeltaTix.GameEntry>();
        new GameObject("CmSDKPageInterface").AddComponent<CmSDKPageInterface>();
        var location = new GameObject("Location");
        location.AddComponent<LocationTest>();
        location.AddComponent<cn.sharesdk.unity3d.ShareSDK>();
        var singletons = new GameObject("Singletons");
        singletons.SetActive(false);
        GameObject gyroCamera = singletons.AddComponent<GameEntityCompment>().androidCamera; // the android build's camera, turned by the gyroscope
        gyroCamera.AddComponent<Camera>();
        gyroCamera.AddComponent<CameraControllerByGyro>();
        singletons.AddComponent<AssetBundleDownLoadFiles>();
        singletons.AddComponent<BundleDownLoadHelper>().serverURL = scene.ServerUrl + "StreamingAssets/";
        singletons.AddComponent<VuforiaDataDownLoadHelper>().serverURL = scene.ServerUrl + "StreamingAssets/";
        singletons.AddComponent<PayCheck>().url = scene.ServerUrl + "payserver/wwpay.txt";
        singletons.AddComponent<AssetBundleLoadModel>();
        singletons.SetActive(true);
        // The image-target group prefab (missing) holds its AR camera at child 0, and under its child 4 an image target per
        // data-set target, named "locimage" + target name, with a cube (MeshRenderer, CubeCheck) on it: the targets Vuforia makes are put there.
        Vuforia.VuforiaHost.TargetCreated = t =>
        {
            GameObject group = GameEntityCompment.Instances.goLocalImageTarger;
            if (group == null) return;
            GameObject arCamera = group.transform.parent.GetChild(0).gameObject;
            if (arCamera.GetComponents<Camera>().Length == 0) arCamera.AddComponent<Camera>();
            t.gameObject.name = "locimage" + t.TrackableName;
            t.transform.SetParent(group.transform, false);
            var cube = new GameObject("Cube");
            cube.transform.SetParent(t.transform, false);
            cube.AddComponent<MeshRenderer>();
            cube.AddComponent<CubeCheck>();
        };
        // MainForm's prefab: the venue detail panel holds its tabs (named "1".."3") and its three lists, each in its own scroll view;
        // the bottom tabs are named Toggle1..3; the detail panel and the review-mode mark (goAppStoreCheck) start off.
        foreach (var part in new[] { "goMarketDetailToggle1=goMarketDetailsPanel/1", "goMarketDetailToggle2=goMarketDetailsPanel/2", "goMarketDetailToggle3=goMarketDetailsPanel/3",
            "goMarketDetailsGridParent=goMarketDetailsPanel/childList/goMarketDetailsGridParent", "goMarketVufImageGridParent=goMarketDetailsPanel/scanImageList/goMarketVufImageGridParent",
            "goMarketPackageGridParent=goMarketDetailsPanel/packageList/goMarketPackageGridParent", "toggleMainPage=Toggle1", "toggleMyPayPage=Toggle3", "goAppStoreCheck=goAppStoreCheck!", "goMarketDetailsPanel=goMarketDetailsPanel!" })
            Placeholder.Parts["MainForm." + part.Split('=')[0]] = part.Split('=')[1];
        Placeholder.Parts["MainForm/Toggle2"] = "Toggle"; // the bottom enter tab, beside Toggle1 and Toggle3
        Placeholder.Parts["MainForm"] = "ToggleGroup"; // the bottom tabs' group
        Placeholder.Parts["DialogForm.cancelText"] = "cancelButton/cancelText"; // the label inside its button
        Placeholder.Parts["PlaceForm.item"] = ":CommonPlaceItem";
        // MapPlayForm's prefab: the detail texts in their panel, the search hits in theirs; both panels start off.
        foreach (var part in new[] { "goDetImagePanel=goDetImagePanel!", "txtMarketDetName=goDetImagePanel/txtMarketDetName", "txtMarketDetInfo=goDetImagePanel/txtMarketDetInfo",
            "goSearchPanel=goSearchPanel!", "goSearchItemParent=goSearchPanel/goSearchItemParent" })
            Placeholder.Parts["MapPlayForm." + part.Split('=')[0]] = part.Split('=')[1];
        // GuideForm's photo prefab; the AR sign item's owner, which the code sets (empty in the prefab).
        Placeholder.Parts["GuideForm.photoForm"] = "PhotoForm:PhotoForm";
        Placeholder.Parts["UIAimPlaceInfoSignT1.mapSCommon"] = "-";
        Placeholder.Parts["mapSignCommon.uiImageItem"] = Placeholder.Parts["mapSignCommon.goNextMapSign"] = "-"; // the aim-place sign's panel and next sign: set by the code
        // The AR video prefab: its box (MediaPlayerBoxManager, tapped to pause/play, shown by sight) drives the video player at its child 0.
        Placeholder.Parts["RoomMeidaPlayer"] = "MediaPlayerBoxManager,CheckSignAndShow,MeshRenderer";
        Placeholder.Parts["MediaPlayerBoxManager.mediaPalyerCtrl"] = "video@0";
        Placeholder.Parts["RoomMediaVoicePlayer.textVoiceLenth"] = "textVoiceLenth=00:00"; // the AR voice's length, until it is known
        scene.Step(0.2f);
        return scene;
    }

    // Runs the frame loop at the game's frame rate for the given time (at least one frame).
    public void Step(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
        for (int i = 0; i < frames; i++) EngineLoop.Step(FrameTime);
    }

    // Runs frames until the condition holds or the time (in seconds of real waiting) runs out; HTTP replies come on other threads.
    public bool StepUntil(Func<bool> condition, float timeoutSeconds = 10f)
    {
        var end = DateTime.UtcNow.AddSeconds(timeoutSeconds);
        while (!condition())
        {
            if (DateTime.UtcNow > end) return false;
            EngineLoop.Step(FrameTime);
            System.Threading.Thread.Sleep(5);
        }
        return true;
    }

    public void Stop()
    {
        EngineLoop.Reset();
        Server?.Stop();
    }
}
