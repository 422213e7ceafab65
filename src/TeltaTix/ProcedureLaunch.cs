/*
 * The game's entrance procedure: it loads the UI form table and the data tables the game reads, the
 * "Default" dictionary of the current language, and opens the login form once the SDK's start lets the game in.
 */
using GameFramework.Procedure;
using ProcedureOwner = GameFramework.Fsm.IFsm<GameFramework.Procedure.IProcedureManager>;

namespace TeltaTix
{
    public class ProcedureLaunch : ProcedureBase
    {
        protected internal override void OnEnter(ProcedureOwner procedureOwner)
        {
            base.OnEnter(procedureOwner);

            LoadDataTable<DRUIForm>("UIForm");
            LoadDataTable<DRARContent>("ARContent");
            LoadDataTable<DRBagItem>("BagItem");
            LoadDataTable<DRMarketAimPlace>("MarketAimPlace");
            LoadDataTable<DRMarketGuideScanImage>("MarketGuideScanImage");
            LoadDataTable<DRMarketMapBox>("MarketMapBox");
            LoadDataTable<DRMarketMapBoxDes>("MarketMapBoxDes");
            LoadDataTable<DRMarketSchedule>("MarketSchedule");
            LoadDataTable<DRMissionData>("MissionData");
            LoadDataTable<DRShopData>("ShopData");
            GameEntry.Localization.LoadDictionary("Default", AssetUtility.GetDictionaryAsset("Default"));

            CmSDKPageInterface.Instance.StartGame(() => UIExtension.OpenUIForm(GameEntry.UI, UIFormId.LoginForm));
        }

        private static void LoadDataTable<T>(string dataTableName) where T : GameFramework.DataTable.IDataRow, new()
        {
            GameEntry.DataTable.LoadDataTable<T>(dataTableName, AssetUtility.GetDataTableAsset(dataTableName));
        }
    }
}
