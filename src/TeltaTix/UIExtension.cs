/*
 * The game's ways of opening and closing forms. A form is opened by its UIFormId (or the same number
 * from data): the UIForm data table gives its prefab, UI group and flags, and a form that allows one
 * instance only is not opened twice. The dialogs are forms that take DialogParams as user data.
 */
using GameFramework.DataTable;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace TeltaTix
{
    public static class UIExtension
    {
        private const string InstanceRootName = "UI Form Instances";

        public static int? OpenUIForm(this UIComponent uiComponent, UIFormId uiFormId, object userData = null)
        {
            return uiComponent.OpenUIForm((int)uiFormId, userData);
        }

        public static int? OpenUIForm(this UIComponent uiComponent, int uiFormId, object userData = null)
        {
            IDataTable<DRUIForm> dtUIForm = GameEntry.DataTable.GetDataTable<DRUIForm>();
            DRUIForm drUIForm = dtUIForm.GetDataRow(uiFormId);
            if (drUIForm == null)
            {
                Debug.LogWarning(string.Format("Can not load UI form '{0}' from data table.", uiFormId.ToString()));
                return null;
            }

            string assetName = AssetUtility.GetUIFormAsset(drUIForm.AssetName);
            if (!drUIForm.AllowMultiInstance)
            {
                if (uiComponent.IsLoadingUIForm(assetName) || uiComponent.HasUIForm(assetName))
                {
                    return null;
                }
            }

            return uiComponent.OpenUIForm(assetName, drUIForm.UIGroupName, drUIForm.PauseCoveredUIForm, userData);
        }

        public static void CloseUIForm(this UIComponent uiComponent, UGuiForm uiForm)
        {
            uiComponent.CloseUIForm(uiForm.UIForm);
        }

        public static void OpenDialog(this UIComponent uiComponent, DialogParams dialogParams)
        {
            uiComponent.OpenUIForm(UIFormId.DialogForm, dialogParams);
        }

        public static void OpenMyDialog(this UIComponent uiComponent, DialogParams dialogParams)
        {
            uiComponent.OpenUIForm(UIFormId.MyDialogForm, dialogParams);
        }

        public static void OpenMyDialogDown(this UIComponent uiComponent, DialogParams dialogParams)
        {
            uiComponent.OpenUIForm(UIFormId.MyDialogsDownForm, dialogParams);
        }

        /// <summary>
        /// 界面实例的根节点，其子节点为各界面组。
        /// </summary>
        public static Transform GetInstanceRoot(this UIComponent uiComponent)
        {
            return uiComponent.transform.Find(InstanceRootName);
        }
    }
}
