/*
 * Shows one place's name, a localized tip and a render-camera texture, and places a 3D model from
 * a DRMarketMapBox row under a shared model parent. InitItemT10 clears that parent, LoadModel
 * fills it, and the model's visibility then follows this component's enabled state.
 */
using GameFramework.DataTable;
using UnityEngine;
using UnityEngine.UI;
namespace TeltaTix
{
    public class UIImageItemT10 : UIImageItemBase
    {
        [SerializeField]
        private RawImage modelImg;

        private float totalTime;      
        [HideInInspector]
        public mapSignCommon mapSCommon;
        public AimPlaceInfoList marketMapBox;
        public Image modelImage;
        public Text txtTitle,txtDes,modelTips;
        public Scrollbar txtScrollBar;
        private GameObject goModel;      
        private int curstep;
        private float existTime=0;

        /// <summary>
        /// Title and description both receive the place name; modelImg shows RenderCameraNo1's
        /// target texture, and old models under the shared parent are removed.
        /// </summary>
        public void InitItemT10(AimPlaceInfoList mmb)
        {
            marketMapBox = mmb;
            txtTitle.text =marketMapBox.name;
            txtDes.text = marketMapBox.name;
            modelTips.text= GameEntry.Localization.GetString("imagesignT1003.Tips");
            txtScrollBar.value = 1f;
            modelImg.texture = GameEntry.entityRenderManager.RenderCameraNo1.targetTexture;
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
        }

        /// <summary>
        /// Load callback; item must be a DRMarketMapBox or the cast throws. The model takes the
        /// row's model offset, a uniform AndroidScale and a yaw of AndroidAngle degrees.
        /// </summary>
        public void LoadModel(GameObject target, object item) {
            DRMarketMapBox dRMarketMapBox = (DRMarketMapBox)item;
            Vector3 bindloc = new Vector3(dRMarketMapBox.PosX, dRMarketMapBox.PosY, dRMarketMapBox.PosZ);
            // tempSignParent is reset to no rotation here and, outside editor resource mode,
            // turned back to goMapCube's rotation afterwards.
            GameEntityCompment.Instances.tempSignParent.transform.rotation = Quaternion.identity;
            goModel = GameObject.Instantiate(target);
            goModel.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
            goModel.transform.localPosition = new Vector3(dRMarketMapBox.ModelX, dRMarketMapBox.ModelY, dRMarketMapBox.ModelZ);
            goModel.transform.localScale = Vector3.one * dRMarketMapBox.AndroidScale;
            goModel.transform.Rotate(new Vector3(0, dRMarketMapBox.AndroidAngle, 0));
            goModel.SetActive(true);
            if (!GameEntry.Base.EditorResourceMode)
            {
                GameEntityCompment.Instances.tempSignParent.transform.rotation = GameEntityCompment.Instances.goMapCube.transform.rotation;
            }
        }

        public void ImageChangeClick()
        {
           
        }

        void Update()
        {
            
        }

        /// <summary>
        /// Enabling and disabling this component shows and hides the model; before LoadModel has
        /// run there is nothing to toggle.
        /// </summary>
        private void OnEnable()
        {
            Debug.Log("UIImageItemT10 OnEnable");
            if (goModel != null)
            {
                goModel.SetActive(true);
            }
        }
        private void OnDisable()
        {
            Debug.Log("UIImageItemT10 OnDisable");
            if (goModel != null)
            {
                goModel.SetActive(false);
            }
        }
    }
}
