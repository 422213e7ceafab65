/*
 * Shows a plain text-and-image entry: InitItem stores the content, resets the scrollbar and calls
 * InitPanel. InitPanel puts remark1 into the text and downloads the image named by remark2 into
 * contentImage1.
 */
namespace TeltaTix
{
    using GameFramework;
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.EventSystems;

    public class UIImageItemT1100 : UIImageItemBase
    {
        private mapSignCommon mapSCommon;
        private AimPlaceInfoList marketMapBox;
        private ArContentList arContent;
        private ArContentList arChild;

        public Scrollbar txtScrollBar;
        public Image contentImage1;
        public Text contentText1;

        public void InitItem(AimPlaceInfoList mmb, mapSignCommon sc, ArContentList arc)
        {
            this.marketMapBox = mmb;
            this.mapSCommon = sc;
            this.arContent = arc;
            txtScrollBar.value = 1;
            InitPanel();
        }

        /// <summary>
        /// Needs arContent to be set first, which InitItem does.
        /// </summary>
        public void InitPanel()
        {
            contentText1.text = arContent.remark1;
            GameEntry.ImageDownLoadHelper.DownLoadImage(arContent.remark2, contentImage1);
        }
    }
}
