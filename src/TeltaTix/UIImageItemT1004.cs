/*
 * Shows a static image card. Text, button label and voice come from arContent, modelImage gets the
 * render camera's texture and then an image download request, and any model left under the shared
 * parent is cleared. Pressing the button opens the tips form for the first groupId "1" entry if
 * there is one. It then fires MissionOriginEventArgs with this sign's id, stops the voice and
 * removes the card.
 */
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    /// <summary>
    /// 类型 1 模型展览
    /// </summary>
    public class UIImageItemT1004 : UIImageItemBase
    {
        [HideInInspector]
        private mapSignCommon mapSCommon;
        private AimPlaceInfoList marketMapBox;
        private ArContentList arContent;
        private ArContentList arChild;

        public RawImage modelImage;
        public Text txtTitle;
        public Text txtDes;
        public Text txtBtnAcount;
        public Scrollbar txtScrollBar;
     
        public void InitItemT1003(AimPlaceInfoList mmb, mapSignCommon sc, ArContentList arc)
        {
            marketMapBox = mmb;
            mapSCommon = sc;
            arContent = arc;
            txtScrollBar.value = 1;
            modelImage.texture = GameEntry.entityRenderManager.RenderCameraNo1.targetTexture;
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
            // Must run before any click, because OnClickMulBtn reads arChild.
            RangeArChild();

            txtTitle.text = arContent.name;
            txtDes.text = arContent.text;
            txtBtnAcount.text = arContent.remark1;

            GameEntry.ImageDownLoadHelper.DownLoadImage(arContent.image, modelImage);
            //播放背景
            GameEntry.AudioSourcePlayVoiceManager.PlayVoice(arContent.voice);
        }

        void Update()
        {
        }

        //整理archild
        private void RangeArChild()
        {
            //模型一个，一个带sign
            for (int i = 0; i < marketMapBox.arContentList.Count; i++)
            {
                // The first entry with groupId "1" becomes the tips target; without one, a click
                // only reports and closes.
                if (marketMapBox.arContentList[i].groupId == "1")
                {
                    arChild= marketMapBox.arContentList[i];
                    break;
                }
            }
        }
        
        public void OnClickMulBtn()
        {
            //创建参数
            if(arChild != null)
            {
                TipsGuideNextParams tpms = new TipsGuideNextParams();
                tpms.imagename = arChild.remark2;
                tpms.title = arChild.remark1;
                tpms.btnText = arChild.remark3;
                tpms.posx = arChild.remark4;
                tpms.posy = arChild.remark5;
                UIExtension.OpenUIForm(GameEntry.UI, UIFormId.Tips10Form, tpms);
            }
          
            //信息流转通知前往，参数：1,所在地和2,物品id
            GameEntry.Event.Fire(MissionOriginEventArgs.EventId, new MissionOriginEventArgs(2, marketMapBox.id));
            // The voice is stopped and the card removed whether or not a tips entry was found.
            GameEntry.AudioSourcePlayVoiceManager.StopVoice(true);
            DestorySelf();
        }

        private void DestorySelf()
        {
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
            mapSCommon.DestorySelf();
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }
    }
}
