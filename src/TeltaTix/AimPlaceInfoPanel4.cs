/*
 * Spawns and places the AR content for one aim point. InitItem reads the first entry of the
 * point's arContentList and, by its type code, loads a prefab or model. The loader's callback
 * instantiates it under GameEntityCompment.Instances.tempSignParent and stores it in goArMedio.
 * Placement adds offsets parsed from the point data to the position from
 * uIThingSignT.GetFatherTransformPositiom, then turns the object by arKitAngle plus the map cube's
 * yaw. The media loaders use gyro offsets on Android and arKit offsets elsewhere. OnEnable
 * re-places and shows the content and OnDisable hides it, so the content follows the panel's
 * visibility.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

namespace TeltaTix
{
    public class AimPlaceInfoPanel4 : MonoBehaviour
    {
        /// <summary>
        /// 当前坐标点的数据源
        /// </summary>
        private AimPlaceInfoList currentAimGroupInfo; 
        /// <summary>
        /// 响应T点
        /// </summary>
        [HideInInspector]
        public UIImageItemBase uIThingSignT;

        public Transform tfTempsParent;
        public Transform tgIconsParent;

        public List<GameObject> goTemps = new List<GameObject>();

        /// <summary>
        /// The single spawned content object; each loader overwrites it. It stays null if the type
        /// matches no loader or a model is null.
        /// </summary>
        private GameObject goArMedio;

        public void InitItem(AimPlaceInfoList capl)
        {
            // Only arContentList[0] is used, so a non-null list needs at least one entry; a null
            // list spawns nothing.
            currentAimGroupInfo = capl;
            if (currentAimGroupInfo.arContentList != null)//创建全息信息
            {
                // This check stands apart from the chain below, but the codes differ, so at most
                // one loader runs.
                if (currentAimGroupInfo.arContentList[0].type == "1001") //市场ar
                {
                    InitTemp1001(currentAimGroupInfo.arContentList[0]);
                }
                if (currentAimGroupInfo.arContentList[0].type == "1003")  //ar图片
                {
                    InitTemp1003(currentAimGroupInfo.arContentList[0]);
                }
                else if (currentAimGroupInfo.arContentList[0].type == "1004")//ar 视频
                {
                    InitTemp1004(currentAimGroupInfo.arContentList[0]);
                }
                else if (currentAimGroupInfo.arContentList[0].type == "1017")//ar 播放语音
                {
                    // Code 1017 goes to InitTemp1016, the voice prefab, and 1018 goes to
                    // InitTemp1017, the picture prefab. OnEnable also tests 1017 to replay the
                    // voice.
                    InitTemp1016(currentAimGroupInfo.arContentList[0]);
                }
                else if (currentAimGroupInfo.arContentList[0].type == "1018")//ar 播放图片
                {
                    InitTemp1017(currentAimGroupInfo.arContentList[0]);
                }
            }
        }
        //加载 市场ar
        private void InitTemp1001(ArContentList arcontent)
        {
            ResourceUtility.LoadMediaPlayerItem("armarketinfo1", LoadRoomMarketInfo, arcontent);
        }
        //加载 ar 图片
        private void InitTemp1003(ArContentList arcontent)
        {
            // This name loads the prefab at role/Role001 through ResourceUtility. Any other name
            // loads a model from the asset bundle path built from market, the map id, a slash and
            // the name, for example market7/tree for id 7.
            if (arcontent.name == "girlxiaoyi")
            {
                ResourceUtility.LoadMediaPlayerItem("role/Role001", LoadModelOnWorld, arcontent);
            }
            else
            {
                GameObject model = AssetBundleLoadModel.Instance.LoadModelByName("market" + GameEntry.GameData.aCurrentMarketMap.id + "/" + arcontent.name);
                // A null model is ignored by LoadModelOnWorld.
                LoadModelOnWorld(model, arcontent);
            }
        }
        //加载 ar 视频
        private void InitTemp1004(ArContentList arcontent)
        {
            ResourceUtility.LoadMediaPlayerItem("RoomMeidaPlayer", LoadRoomMediaPlayer, arcontent);
        }

        //加载AR语音
        private void InitTemp1016(ArContentList arcontent)
        {
            ResourceUtility.LoadMediaPlayerItem("arbofangvoice", LoadRoomMediaVoice, arcontent);
        }

        //播放图片预设体arbofangpic
        private void InitTemp1017(ArContentList arcontent)
        {
            ResourceUtility.LoadMediaPlayerItem("arbofangpic", LoadRoomMediaPicture, arcontent);
        }

        public void LoadRoomMarketInfo(GameObject target, object item)
        {
            ArContentList arcontent = item as ArContentList;

            goArMedio = Instantiate(target);
            goArMedio.transform.GetComponent<RoomMediaMarketInfo>().InitArContent(arcontent);
            // Spawned content sits under the shared tempSignParent, not under this panel, so it is
            // shown and hidden by hand in OnEnable and OnDisable.
            goArMedio.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);

            // Offsets are strings parsed with the invariant culture, so a dot is the decimal
            // separator on any device locale, and text that is not a number throws. On other
            // platforms the point is also lowered by 2: an anchor at (10, 0, 5) with arKit offsets
            // 1, 0.5 and 0 gives (11, -1.5, 5).
            if (GameConfig.plantform == PlantForm.android)
            {
                goArMedio.transform.position = uIThingSignT.GetFatherTransformPositiom().position + new Vector3(float.Parse(currentAimGroupInfo.gyroPosX, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.gyroPosY, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.gyroPosZ, CultureInfo.InvariantCulture));
            }
            else
            {
                goArMedio.transform.position = uIThingSignT.GetFatherTransformPositiom().position - new Vector3(0, 2, 0) + new Vector3(float.Parse(currentAimGroupInfo.arKitPosX, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosY, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosZ, CultureInfo.InvariantCulture));
            }
            goArMedio.transform.localScale = Vector3.one * 2;
            // Yaw is arKitAngle, parsed as an integer, plus the map cube's current yaw: an angle
            // of 30 with the cube at 90 turns the object 120 degrees about Y.
            goArMedio.transform.Rotate(new Vector3(0, int.Parse(currentAimGroupInfo.arKitAngle) + GameEntityCompment.Instances.goMapCube.transform.rotation.eulerAngles.y, 0));
            // The spawned object takes the panel's current active state, so content that finishes
            // loading while the panel is hidden stays hidden until OnEnable.
            goArMedio.SetActive(gameObject.activeInHierarchy);
        }

        public void LoadRoomMediaPlayer(GameObject target, object item)
        {
            ArContentList arcontent = item as ArContentList;

            goArMedio = Instantiate(target);
            // Placement, scale and yaw below follow the same rules as LoadRoomMarketInfo.
            goArMedio.GetComponent<CheckSignAndShow>().showLenth = 100;
            goArMedio.transform.GetChild(0).GetComponent<MediaPlayerCtrl>().m_strFileName = arcontent.movie;
            goArMedio.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);

            if (GameConfig.plantform == PlantForm.android)
            {
                goArMedio.transform.position = uIThingSignT.GetFatherTransformPositiom().position + new Vector3(float.Parse(currentAimGroupInfo.gyroPosX, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.gyroPosY, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.gyroPosZ, CultureInfo.InvariantCulture));
            }
            else
            {
                goArMedio.transform.position = uIThingSignT.GetFatherTransformPositiom().position - new Vector3(0, 2, 0) + new Vector3(float.Parse(currentAimGroupInfo.arKitPosX, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosY, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosZ, CultureInfo.InvariantCulture));
            }
            goArMedio.transform.localScale = Vector3.one * 2;

            goArMedio.transform.Rotate(new Vector3(0, int.Parse(currentAimGroupInfo.arKitAngle) + GameEntityCompment.Instances.goMapCube.transform.rotation.eulerAngles.y, 0));
            goArMedio.SetActive(gameObject.activeInHierarchy);
        }

        public void LoadRoomMediaVoice(GameObject target, object item)
        {
            ArContentList arcontent = item as ArContentList;

            goArMedio = Instantiate(target);
            // Unlike the other loaders' content, this one is restarted with PlayVoice each time
            // the panel is re-enabled.
            goArMedio.transform.GetComponent<RoomMediaVoicePlayer>().InitParam(arcontent.voice, true);
            goArMedio.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);

            if (GameConfig.plantform == PlantForm.android)
            {
                goArMedio.transform.position = uIThingSignT.GetFatherTransformPositiom().position + new Vector3(float.Parse(currentAimGroupInfo.gyroPosX, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.gyroPosY, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.gyroPosZ, CultureInfo.InvariantCulture));
            }
            else
            {
                goArMedio.transform.position = uIThingSignT.GetFatherTransformPositiom().position - new Vector3(0, 2, 0) + new Vector3(float.Parse(currentAimGroupInfo.arKitPosX, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosY, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosZ, CultureInfo.InvariantCulture));
            }
            goArMedio.transform.localScale = Vector3.one * 2;

            goArMedio.transform.Rotate(new Vector3(0, int.Parse(currentAimGroupInfo.arKitAngle) + GameEntityCompment.Instances.goMapCube.transform.rotation.eulerAngles.y, 0));
            goArMedio.SetActive(gameObject.activeInHierarchy);
        }

        public void LoadRoomMediaPicture(GameObject target, object item)
        {
            ArContentList arcontent = item as ArContentList;

            goArMedio = Instantiate(target);
            goArMedio.transform.GetComponent<RoomMediaPicturePlayer>().InitArContent(arcontent);
            goArMedio.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);

            if (GameConfig.plantform == PlantForm.android)
            {
                goArMedio.transform.position = uIThingSignT.GetFatherTransformPositiom().position + new Vector3(float.Parse(currentAimGroupInfo.gyroPosX, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.gyroPosY, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.gyroPosZ, CultureInfo.InvariantCulture));
            }
            else
            {
                goArMedio.transform.position = uIThingSignT.GetFatherTransformPositiom().position - new Vector3(0, 2, 0) + new Vector3(float.Parse(currentAimGroupInfo.arKitPosX, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosY, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosZ, CultureInfo.InvariantCulture));
            }
            goArMedio.transform.localScale = Vector3.one * 2;

            goArMedio.transform.Rotate(new Vector3(0, int.Parse(currentAimGroupInfo.arKitAngle) + GameEntityCompment.Instances.goMapCube.transform.rotation.eulerAngles.y, 0));
            goArMedio.SetActive(gameObject.activeInHierarchy);
        }

        public void LoadModelOnWorld(GameObject target, object list1)
        {
            ArContentList arcontent = list1 as ArContentList;

            // A null target spawns nothing and leaves goArMedio unchanged.
            if (target != null)
            {
                float px = 0;
                float py = 0;
                float pz = 0;
                // TryParse writes 0 on failure, so a blank or unreadable remark2, remark3 or
                // remark4 leaves that axis offset at 0. A blank remark5 keeps this scale of 1.
                float pScale = 1;
                //比特模型的偏移值
                float.TryParse(arcontent.remark2.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out px);
                float.TryParse(arcontent.remark3.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out py);
                float.TryParse(arcontent.remark4.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out pz);
                if (arcontent.remark5.Trim() != string.Empty)
                {
                    float.TryParse(arcontent.remark5.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out pScale);
                }
                //偏移点
                Vector3 vpianyi = new Vector3(px, py, pz) + new Vector3(float.Parse(currentAimGroupInfo.arKitPosX, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosY, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosZ, CultureInfo.InvariantCulture));

                goArMedio = Instantiate(target);
                goArMedio.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);

                // Unlike the media loaders, this always uses the arKit offsets, with no Android
                // branch and no drop of 2: a remark2 of 0.5 and an arKitPosX of 1 move the model
                // 1.5 along x from the anchor.
                goArMedio.transform.position = uIThingSignT.GetFatherTransformPositiom().position + vpianyi;
                goArMedio.transform.localScale = Vector3.one * pScale;
                goArMedio.transform.Rotate(new Vector3(0, int.Parse(currentAimGroupInfo.arKitAngle) + GameEntityCompment.Instances.goMapCube.transform.rotation.eulerAngles.y, 0));
                // ArModelRotateBySelf is added only to models, not to the media prefabs.
                goArMedio.AddComponent<ArModelRotateBySelf>();
                goArMedio.SetActive(gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Re-places goArMedio from the current anchor and map cube. It is called from OnEnable
        /// only when content exists, so it assumes goArMedio is set.
        /// </summary>
        private void RefreshPositon()
        {
            // Type 1003 takes the arKit path even on Android, matching how LoadModelOnWorld placed
            // it.
            if (GameConfig.plantform == PlantForm.android && currentAimGroupInfo.arContentList[0].type != "1003")
            {
                goArMedio.transform.position = uIThingSignT.GetFatherTransformPositiom().position + new Vector3(float.Parse(currentAimGroupInfo.gyroPosX, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.gyroPosY, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.gyroPosZ, CultureInfo.InvariantCulture));
            }
            else
            {
                if (currentAimGroupInfo.arContentList[0].type == "1003")//ar图片
                {
                    float px = 0;
                    float py = 0;
                    float pz = 0;
                    //比特模型的偏移值
                    float.TryParse(currentAimGroupInfo.arContentList[0].remark2.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out px);
                    float.TryParse(currentAimGroupInfo.arContentList[0].remark3.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out py);
                    float.TryParse(currentAimGroupInfo.arContentList[0].remark4.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out pz);

                    //偏移点
                    Vector3 vpianyi = new Vector3(px, py, pz) + new Vector3(float.Parse(currentAimGroupInfo.arKitPosX, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosY, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosZ, CultureInfo.InvariantCulture));
                    // Scale is not touched here, so a model keeps the remark5 scale set at load.
                    goArMedio.transform.position = uIThingSignT.GetFatherTransformPositiom().position + vpianyi;
                }
                else
                {
                    goArMedio.transform.position = uIThingSignT.GetFatherTransformPositiom().position - new Vector3(0, 2, 0) + new Vector3(float.Parse(currentAimGroupInfo.arKitPosX, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosY, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosZ, CultureInfo.InvariantCulture));
                    goArMedio.transform.localScale = Vector3.one * 2;
                }


            }
            // Rotation is reset first so the yaw is applied absolutely; without it, every
            // re-enable would add another arKitAngle plus cube yaw.
            goArMedio.transform.rotation = Quaternion.identity;
            goArMedio.transform.Rotate(new Vector3(0, int.Parse(currentAimGroupInfo.arKitAngle) + GameEntityCompment.Instances.goMapCube.transform.rotation.eulerAngles.y, 0));
        }

        private void CloseAllPanel()
        {

        }
        // Update is called once per frame
        void Update()
        {

        }

        void OnEnable()
        {
            // The parent of tfTempsParent is switched on each time the panel is enabled.
            tfTempsParent.parent.gameObject.SetActive(true);
            if (goArMedio != null)
            {
                // Placement is recomputed so the content follows the anchor and map cube as they
                // are now.
                RefreshPositon();
                goArMedio.SetActive(true);

                if (currentAimGroupInfo.arContentList[0].type == "1017")//ar 播放语音
                {
                    goArMedio.transform.GetComponent<RoomMediaVoicePlayer>().PlayVoice();
                }
            }
        }
        void OnDisable()
        {
            // Content is hidden only while the UI instance root is active in the hierarchy; when
            // that root itself is inactive, the content keeps its state.
            if (goArMedio != null && GameEntry.UI.GetInstanceRoot().gameObject.activeInHierarchy)
            {
                goArMedio.SetActive(false);
            }
        }
    }
}
