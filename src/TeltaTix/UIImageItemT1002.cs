/*
 * Shows a single-step card. The model named by arContent.model is loaded synchronously from the
 * current market's asset bundle path and instantiated under the shared raw-model parent, which the
 * render camera shows through modelImage. Its voice starts and a background image is downloaded.
 * The next button clears the model parent and asks mapSCommon to remove the card.
 */
using GameFramework.Event;
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    /// <summary>
    /// 类型2 普通模式 
    /// </summary>
    public class UIImageItemT1002 : UIImageItemBase
    {
        [HideInInspector]
        private mapSignCommon mapSCommon;
        private AimPlaceInfoList marketMapBox;
        private ArContentList arContent;
        public Image imgBg;
        public RawImage modelImage;
        public Text txtBtnAcount;
        private GameObject goModel;

        public void InitItemT1002(AimPlaceInfoList mmb, mapSignCommon sc, ArContentList arc)
        {
            marketMapBox = mmb;
            mapSCommon = sc;
            arContent = arc;
            modelImage.texture = GameEntry.entityRenderManager.RenderCameraNo1.targetTexture;
            txtBtnAcount.text = arc.remark2;
            // Clearing before loading leaves only this card's model under the shared parent.
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
            //加载模型
            GameObject roleModel = AssetBundleLoadModel.Instance.LoadModelByName("market" + GameEntry.GameData.aCurrentMarketMap.id + "/" + arContent.model);
            // LoadModelByName returns the prefab at once, so it is instantiated and its voice
            // started before the background download call.
            LoadRoleModel(roleModel);
            GameEntry.ImageDownLoadHelper.DownLoadImage(arc.image, imgBg);
        }

        // 上层canvas
        private void LoadRoleModel(GameObject target)
        {
            //说话
            GameEntry.AudioSourcePlayVoiceManager.PlayVoice(arContent.voice);
            goModel = GameObject.Instantiate(target);
            goModel.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
            goModel.transform.localPosition = Vector3.zero;
            goModel.SetActive(true);
        }

        //下一步
        public void OnClickNextBtn()
        {
            DestorySelf();
        }

        private void DestorySelf()
        {
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
            mapSCommon.DestorySelf();
        }
    }
}
