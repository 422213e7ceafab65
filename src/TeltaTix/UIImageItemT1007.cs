/*
 * Shows one AR content entry as a model rendered into a RawImage, with a title, a description, a
 * side image that fades out and a voice, and lets the user send the model out into the scene.
 * InitItem fills the texts, instantiates the model under the shared raw-model parent and arms the
 * entry animation. Update then runs, each frame, the entry animation, idle rotation, walk-out,
 * tap-to-move and side-image fade. The main button either starts the walk-out, after which taps on
 * Ground steer the model, or opens the follow-up tips form and tears the item down.
 */
using GameFramework;
using GameFramework.Event;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TeltaTix
{
    /// <summary>
    /// smallbox+model
    /// </summary>
    public class UIImageItemT1007 : UIImageItemBase
    {
        /// <summary>
        /// Owner of this item; its DestorySelf is called when the item closes.
        /// </summary>
        [HideInInspector]
        private mapSignCommon mapSCommon;

        private AimPlaceInfoList marketMapBox;
        private ArContentList arContent;
        /// <summary>
        /// First entry of marketMapBox.arContentList whose groupId is "1"; stays null when none
        /// matches, and then the closing path opens no tips form.
        /// </summary>
        private ArContentList arChild;

        /// <summary>
        /// Content panel that is hidden once the walk-out starts.
        /// </summary>
        public GameObject goContent;

        /// <summary>
        /// Shows the target texture of RenderCameraNo1; the entry animations fade and move this
        /// image, not the model itself.
        /// </summary>
        public RawImage modelImage;

        public Text txtTitle;

        public Text txtDes;

        public Text txtBtnAcount;

        public Scrollbar txtScrollBar;

        private GameObject goModel;

        private bool isModeRotate;

        private Animator animator;

        /// <summary>
        /// Side image downloaded from arContent.image and faded out by HideLeftImage.
        /// </summary>
        public Image leftShowImage;
        public GameObject goItemIcon;
        /// <summary>
        /// Deactivated when a timed entry animation finishes.
        /// </summary>
        public GameObject goEffectBirdExist;

        private int currentShowIndex;

        private float enterAnimatorTime;

        private bool playEnterAnimator;

        /// <summary>
        /// Set by OnClickMulBtn; while true, ModelRunOut advances the walk-out each frame.
        /// </summary>
        private bool isPlayerWalkOut;

        /// <summary>
        /// Rotation the model eases toward while walking to a tapped point; set by CheckRay.
        /// </summary>
        private Quaternion aimQua = Quaternion.identity;

        private string playVoiceName = string.Empty;

        /// <summary>
        /// 控制模型走动
        /// </summary>
        private string canControllerModelWalk = "0";

        /// <summary>
        /// Becomes true only when the walk-out ends; MoveToAimPlace does nothing before that.
        /// </summary>
        private bool roleCanController;

        private bool dragController = true;

        /// <summary>
        /// Walk-out length in seconds, counted down by ModelRunOut.
        /// </summary>
        private float walkOutTime = 1f;

        /// <summary>
        /// Seconds the side image stays visible; the last 2 of them are a fade.
        /// </summary>
        private float leftImageShowTime = 5.5f;

        private float currentModelScanle = 1;
        private float willModelScanle = 1;

        /// <summary>
        /// Walk target in world space; Vector3.zero doubles as "no target".
        /// </summary>
        private Vector3 modelAimPlace = Vector3.zero;
        private float speedx = 100f;
        private float speedy = 100f;

        public Text modelTips;

        private float currentModelAngle;

        public void InitItem(AimPlaceInfoList mmb, mapSignCommon sc, ArContentList arc)
        {
            marketMapBox = mmb;
            mapSCommon = sc;
            arContent = arc;
            // Resets the description scrollbar to value 1 for each new entry.
            txtScrollBar.value = 1;
            // The model is seen through this camera's target texture, not directly.
            modelImage.texture = GameEntry.entityRenderManager.RenderCameraNo1.targetTexture;
            // Clears models left under the shared parent by an earlier item before this one is
            // loaded.
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);

            RangeArChild();

            txtTitle.text = arContent.name;
            txtDes.text = arContent.text;
            modelTips.text = GameEntry.Localization.GetString("imagesignT1003.Tips");
            txtBtnAcount.text = arContent.remark1;
            canControllerModelWalk = arContent.remark5;
            GameEntry.ImageDownLoadHelper.DownLoadImage(arContent.image, leftShowImage);
            // The bundle path is "market" + current market map id + "/" + the entry's model name,
            // e.g. "market12/fox" for id 12 and model "fox".
            GameObject aimObject = AssetBundleLoadModel.Instance.LoadModelByName("market" + GameEntry.GameData.aCurrentMarketMap.id + "/" + arContent.model);

            LoadRoleModel(aimObject);

            // remark7 "1" shows the item icon and pads the label with two spaces; either branch
            // overwrites the label set a few lines above.
            if (arContent.remark7 == "1")
            {
                goItemIcon.SetActive(true);
                txtBtnAcount.text = "  " + arContent.remark1;
            }
            else
            {
                txtBtnAcount.text = arContent.remark1;
            }
        }

        /// <summary>
        /// Order within a frame matters: CheckRay runs after MoveToAimPlace, so a new tap target
        /// starts moving the model on the next frame.
        /// </summary>
        private void Update()
        {
            ModelEnterAnimator();

            ModelRotate();
            ModelRunOut();

            MoveToAimPlace();

            HideLeftImage();
            CheckRay();
        }

        /// <summary>
        /// Linear scan that keeps the first groupId "1" match; later matches are ignored.
        /// </summary>
        private void RangeArChild()
        {
            for (int i = 0; i < marketMapBox.arContentList.Count; i++)
            {
                if (marketMapBox.arContentList[i].groupId == "1")
                {
                    arChild = marketMapBox.arContentList[i];
                    break;
                }
            }
        }

        /// <summary>
        /// Instantiates the model at the parent's origin with unit scale, arms the entry animation
        /// chosen by remark2, turns on idle rotation for remark3 "2" or "3", and starts the entry's
        /// voice.
        /// </summary>
        private void LoadRoleModel(GameObject target)
        {
            goModel = Instantiate(target);
            goModel.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
            goModel.transform.localPosition = Vector3.zero;
            goModel.transform.localScale = Vector3.one;
            goModel.transform.Rotate(new Vector3(0, 0, 0));

            // remark2 "1", and any value not listed, leaves the image in place with no entry
            // animation.
            if (arContent.remark2 == "1")
            {
                
            }
            else if (arContent.remark2 == "2")
            {
                // Fade-in over 5.5 s, starting from alpha 0.
                enterAnimatorTime = 5.5f;
                playEnterAnimator = true;
                modelImage.color = new Color(1, 1, 1, 0);
            }
            else if (arContent.remark2 == "3")
            {
                // "3" slides the image down from y = 1000 and "4" slides it up from y = -1000,
                // each over 1 s.
                enterAnimatorTime = 1f;
                playEnterAnimator = true;
                modelImage.transform.localPosition = new Vector3(0, 1000, 0);
            }
            else if (arContent.remark2 == "4")
            {
                enterAnimatorTime = 1f;
                playEnterAnimator = true;
                modelImage.transform.localPosition = new Vector3(0, -1000, 0);
            }

            goModel.SetActive(true);

            // Only these two remark3 values start idle rotation.
            if(arContent.remark3 == "2" || arContent.remark3 == "3")
            {
                isModeRotate = true;
            }

            // The voice starts as soon as the model is loaded.
            GameEntry.AudioSourcePlayVoiceManager.PlayVoice(arContent.voice);
        }

        /// <summary>
        /// Counts enterAnimatorTime down and applies the remark2 effect while it is positive; once
        /// it is no longer positive, the image is set exactly to position 0 and full opacity,
        /// whatever the last frame's timing was.
        /// </summary>
        private void ModelEnterAnimator()
        {
            if (playEnterAnimator)
            {
                
                enterAnimatorTime -= Time.deltaTime;
                if (enterAnimatorTime > 0)
                {
                    if (arContent.remark2 == "2")
                    {
                        ModelEnterAnimator2();
                    }
                    else if (arContent.remark2 == "3")
                    {
                        ModelEnterAnimator3();
                    }
                    else if (arContent.remark2 == "4")
                    {
                        ModelEnterAnimator4();
                    }
                }
                else
                {
                    playEnterAnimator = false;
                    modelImage.transform.localPosition = new Vector3(0, 0, 0);
                    modelImage.color = new Color(1, 1, 1, 1);
                    // This object is turned off only here, so only when a timed entry animation
                    // ran.
                    goEffectBirdExist.SetActive(false);
                }
            }
        }

        private void ModelEnterAnimator2()
        {
            // alpha = 1 - t/2 with t the time left: at the 5.5 s start it is -1.75, it reaches 0
            // at t = 2 and 1 at t = 0, so the image stays invisible for 3.5 s and fades in over
            // the last 2.
            modelImage.color = new Color(1, 1, 1, (1 - enterAnimatorTime / 2f));
        }

        private void ModelEnterAnimator3()
        {
            // y = t*1000: 1000 at t = 1, 500 at t = 0.5, 0 at the end; ModelEnterAnimator4 mirrors
            // this below the centre.
            modelImage.transform.localPosition = new Vector3(0, enterAnimatorTime * 1000f, 0);
        }

        private void ModelEnterAnimator4()
        {
            modelImage.transform.localPosition = new Vector3(0, -enterAnimatorTime * 1000f, 0);
        }

        /// <summary>
        /// Walk-out over 1 s in two halves. While t runs from 1 down to 0.5, y rises as (1 - t)*30,
        /// from 0 to 15, with x and z unchanged. From 0.5 down to 0, the model sits 15 units along
        /// the camera's forward with a y offset of t*30 that sinks from 15 to 0. Once t is
        /// negative, the model is left exactly on the camera-forward point.
        /// </summary>
        private void ModelRunOut()
        {
            if (isPlayerWalkOut)
            {
                walkOutTime -= Time.deltaTime;
                if (walkOutTime >= 0.5f)
                {
                    goModel.transform.position = new Vector3(goModel.transform.position.x, (1f - walkOutTime) * 30f, goModel.transform.position.z);
                }
                else if(walkOutTime > 0)
                {
                    goModel.transform.position = GameEntityCompment.Instances.GetCurrentCamera().transform.forward * 15f + new Vector3(0, walkOutTime * 30f, 0);
                }
                else if (walkOutTime < 0)
                {
                    goModel.transform.position = GameEntityCompment.Instances.GetCurrentCamera().transform.forward * 15f;

                    // Ends the walk-out: idle animation, taps may now steer the model, and the
                    // walking ground is loaded.
                    isPlayerWalkOut = false;
                    animator.SetInteger("statue", 0);
                    roleCanController = true;

                    // Loads the ground prefab asynchronously; LoadMoveGround receives it.
                    ResourceUtility.LoadUIItem("model/MoveGround",LoadMoveGround);
                }
            }
        }

        /// <summary>
        /// Places the ground under the shared parent, 3 units below the camera and scaled 100x, so
        /// DestorySelf clears it together with the model.
        /// </summary>
        public void LoadMoveGround(GameObject target)
        {
            GameObject itemObj = Instantiate(target);
            itemObj.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
            itemObj.transform.position = GameEntityCompment.Instances.GetCurrentCamera().transform.position + new Vector3(0,-3,0);
            itemObj.transform.localScale = Vector3.one * 100f;
            itemObj.transform.Rotate(new Vector3(0, 0, 0));
            itemObj.SetActive(true);
        }

        /// <summary>
        /// Starting from 5.5 s, the image stays fully shown until 2 s remain. Then alpha = t/2
        /// falls from 1 to 0 (0.5 at t = 1), and the object is deactivated once the time drops
        /// below zero, which also ends the countdown.
        /// </summary>
        private void HideLeftImage()
        {
            if(leftImageShowTime > 0)
            {
                leftImageShowTime -= Time.deltaTime;
                if(leftImageShowTime < 2f)
                {
                    leftShowImage.color = new Color(1,1,1, (leftImageShowTime / 2f));
                }
                if(leftImageShowTime<0f)
                {
                    leftShowImage.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 后台模型旋转
        /// </summary>
        private void ModelRotate()
        {
            if(isModeRotate && goModel != null)
            {
                // Turns 50 degrees per second about y, one full turn every 7.2 s.
                goModel.transform.Rotate(new Vector3(0, Time.deltaTime * 50f, 0 ));
            }
        }

        /// <summary>
        /// 模型移动到指定位置
        /// </summary>
        private void MoveToAimPlace()
        {
            if(!roleCanController)
            {
                return;
            }

            // A zero target means idle; CheckRay sets a non-zero point.
            if (modelAimPlace != Vector3.zero)
            {
                // Moves at 2 units per second, so a point 9 units away is within 1 unit after 4 s;
                // the rotation eases toward aimQua with the same factor.
                goModel.transform.position = Vector3.MoveTowards(goModel.transform.position, modelAimPlace, 2 *  Time.deltaTime);
                goModel.transform.rotation = Quaternion.Lerp(goModel.transform.rotation, aimQua, 2 * Time.deltaTime);
                // Within 1 unit the target is cleared and the animator "statue" goes back to 0.
                if (Vector3.Distance(modelAimPlace, goModel.transform.position) < 1f)
                {
                    modelAimPlace = Vector3.zero;
                    animator.SetInteger("statue", 0);
                }
            }
        }

        /// <summary>
        /// With canControllerModelWalk "1" the button starts the walk-out; otherwise it closes the
        /// item, opening the arChild tips form first when one exists. Both walk paths set the flag
        /// to "0", so a second press takes the closing path.
        /// </summary>
        public void OnClickMulBtn()
        {
            if (canControllerModelWalk == "1")
            {
                    if (arContent.remark7 == "1")
                    {
                        goItemIcon.SetActive(false);
                        // When remark7 is "1", BagItemManager.OnClickZhaoHuanBtn must accept the
                        // entry id; on false the label shows remark6 and the flag drops to "0"
                        // without any walk.
                        if (!GameEntry.BagItemManager.OnClickZhaoHuanBtn(arContent.id.ToString()))
                        {
                            txtBtnAcount.text = arContent.remark6;
                            canControllerModelWalk = "0";
                            return;
                        }
                    }
                goContent.SetActive(false);
                txtBtnAcount.text = arContent.remark6;
                canControllerModelWalk = "0";
                // Resets rotation and stops idle spinning, so the walk starts facing forward from
                // a unit-scale image.
                goModel.transform.rotation = Quaternion.identity;
                isModeRotate = false;
                dragController = false;

                modelImage.transform.localScale = Vector3.one;
                // The animator is taken from the model's first child here; ModelRunOut,
                // MoveToAimPlace and CheckRay use it afterwards.
                animator = goModel.transform.GetChild(0).GetComponent<Animator>();
                animator.SetInteger("statue", 1);
                isPlayerWalkOut = true;

            }
            else
            {
                // The tips form takes its image, title, button text and position from remark2 to
                // remark5 of arChild.
                if (arChild != null)
                {
                    TipsGuideNextParams tip11Params = new TipsGuideNextParams();
                    tip11Params.imagename = arChild.remark2;
                    tip11Params.title = arChild.remark1;
                    tip11Params.btnText = arChild.remark3;
                    tip11Params.posx = arChild.remark4;
                    tip11Params.posy = arChild.remark5;
                    UIExtension.OpenUIForm(GameEntry.UI, UIFormId.Tips10Form, tip11Params);
                }

                DestorySelf();

                // Fires MissionOriginEventArgs with 2 and the map box id after the teardown.
                GameEntry.Event.Fire(MissionOriginEventArgs.EventId, new MissionOriginEventArgs(2, marketMapBox.id));
                GameEntry.AudioSourcePlayVoiceManager.StopVoice(true);
            }
        }

        /// <summary>
        /// Removes every child of the shared raw-model parent, the ground included, then lets the
        /// owner destroy itself.
        /// </summary>
        private void DestorySelf()
        {
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
            mapSCommon.DestorySelf();
        }

        /// <summary>
        /// On a press that is not over UI, casts a ray from the current camera; a hit on an object
        /// tagged "Ground" becomes the walk target and starts the walk animation.
        /// </summary>
        private void CheckRay()
        {
            if (Input.GetMouseButtonDown(0))
            {
                // With a touch active, the first touch's fingerId is checked; with none, -1 checks
                // the mouse pointer.
                if (EventSystem.current.IsPointerOverGameObject(Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1))
                {
                    
                }
                else
                {
                    Ray ray = GameEntityCompment.Instances.GetCurrentCamera().GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                    RaycastHit info;
                    if (Physics.Raycast(ray, out info))
                    {
                        GameObject hitObj = info.collider.gameObject;
                        if (hitObj.tag == "Ground")
                        {
                            animator.SetInteger("statue", 1);
                            // The facing is found with a temporary LookAt plus 180 degrees of yaw,
                            // and the old rotation is then restored, so MoveToAimPlace eases into
                            // the new facing instead of snapping.
                            var backQua = goModel.transform.rotation;
                            goModel.transform.LookAt(info.point);
                            aimQua = Quaternion.Euler(goModel.transform.rotation.eulerAngles + new Vector3(0, 180f, 0));
                            goModel.transform.rotation = backQua;
                            modelAimPlace = info.point;
                        }
                    }
                }
            }
        }

        private void OnEnable()
        {

        }

        private void OnDisable()
        {
            
        }

    }
}
