/*
 * Ids of the UI forms. Each id is the Id of a row of the UIForm data table (asset name, UI group,
 * multi-instance and pause-covered flags); data opens forms by these numbers too (mapSignCommon), so
 * they stay fixed.
 */
namespace TeltaTix
{
    public enum UIFormId
    {
        Undefined = 0,
        DialogForm = 1,
        MyDialogForm = 2,
        MyDialogsDownForm = 3,
        ConnectForm = 4,
        MessageForm = 10,
        TipsForm = 11,
        Tips10Form = 12,
        MessageShowForm1 = 13,
        MessageShowForm2 = 14,
        LoginForm = 100,
        RegisterForm = 101,
        ForgetForm = 102,
        MainForm = 103,
        PlaceForm = 104,
        GuideForm = 105,
        MapGuideForm = 106,
        MapPlayForm = 107,
        ARContentPlayForm = 108,
        ArInteractForm = 109,
        ScanningWhatForm = 110,
        CommendForm = 111,
        GuidePackagesMainForm = 112,
        GuidePackageDetailForm = 113,
        DealForm = 114,
        OrderForm = 115,
        AboutMeterForm = 116,
        ScheduleForm = 117,
        ScheduleAddForm = 118,
        ScheduleDetailForm = 119,
        BagForm = 120,
        DesForm = 121,
        RewardForm = 122,
        ShopForm = 123,
        StoreForm = 124,
        LocalShopForm = 125,
        MissionForm = 126,
        TaskForm = 127,
        DuiHuanForm = 128,
        MatchForm = 129,
        MenuForm = 130,
    }
}
