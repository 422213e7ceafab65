/*
 * What a dialog shows and does: Mode 1 has a confirm button only, Mode 2 confirm and cancel. Empty
 * title and button texts fall back to the dictionary's Dialog.* strings. The chosen button's
 * callback gets UserData.
 */
using GameFramework;

namespace TeltaTix
{
    public class DialogParams
    {
        /// <summary>
        /// 模式，即按钮数量。取值 1、2。
        /// </summary>
        public int Mode
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public string ConfirmText
        {
            get;
            set;
        }

        public GameFrameworkAction<object> OnClickConfirm
        {
            get;
            set;
        }

        public string CancelText
        {
            get;
            set;
        }

        public GameFrameworkAction<object> OnClickCancel
        {
            get;
            set;
        }

        public object UserData
        {
            get;
            set;
        }
    }
}
