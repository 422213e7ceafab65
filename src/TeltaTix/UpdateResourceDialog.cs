/*
 * Shows the size of a pending resource batch in megabytes. Confirming runs the caller's act
 * callback and hides the dialog; cancelling quits the application.
 */
using GameFramework;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    public class UpdateResourceDialog : MonoBehaviour
    {
        public Text txtTitle;
        private bool isDownLoad;

        public System.Action<object> act;

        public void InitForm(int lenth)
        {
            // Bytes to megabytes: 1,572,864 gives 1.5, which is shown rounded to two decimals.
            float currentDataSize = (float)lenth / 1024 / 1024;

            // A stored step of 0 selects the unpack wording; any other value selects the download
            // wording.
            bool isDownLoadInt = GameEntry.Setting.GetInt("StarUpAppStep") == 0;
            if (!isDownLoadInt)
            {
                txtTitle.text = string.Format("有{0}M资源需要下载，是否立刻下载？", System.Math.Round(currentDataSize, 2));
            }
            else
            {
                txtTitle.text = string.Format("有{0}M资源需要解压，是否立刻解压？", System.Math.Round(currentDataSize, 2));
            }
        }

        public void OnClickConfirm()
        {
            act(null);
            gameObject.SetActive(false);
        }

        public void OnClickCancle()
        {
            UnityGameFramework.Runtime.GameEntry.Shutdown(UnityGameFramework.Runtime.ShutdownType.Quit);
        }
    }
}
