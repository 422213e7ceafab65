/*
 * Property bag describing a dialog: title, message, confirm and cancel texts, a maximum number,
 * confirm and cancel callbacks, and a string of user data; every member is a plain auto-property
 * with no checks.
 */
using GameFramework;

namespace TeltaTix
{
    public class DialogOperateParams
    {
        public DialogOperateParams()
        {
        }
        //标题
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

        //最大值
        public int MaxNum
        {
            get;
            set;
        }

        /// <summary>
        /// The confirm callback takes an object and an int, the cancel one only an object.
        /// </summary>
        public GameFrameworkAction<object, int> OnClickConfirm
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

        public string UserData
        {
            get;
            set;
        }
    }
}
