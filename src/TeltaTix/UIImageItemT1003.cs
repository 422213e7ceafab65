/*
 * Shows a single-content card whose model can leave the card and walk in the scene. InitItemT1003
 * fills the text, picks a follow-up guide entry (groupId "0001"), loads and animates the model and
 * starts its voice. Each frame, Update runs the entry animation, optional spin, walk-out,
 * click-to-move and click detection. With remark5 "1", the first press (after an optional bag
 * check) hides the text and starts a 1 s walk-out; after that a ground marker is spawned and
 * clicks on Ground colliders steer the model. The next press, or the only press otherwise, opens
 * the follow-up tips form if one exists and removes the card.
 */
using System;
using GameFramework;
using GameFramework.Event;
using TeltaTix;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

namespace TeltaTix
{
    /// <summary>
    ///  //类型3，模型为一个webgl，一个不透明底图，一个文字和按钮，
    //>子对象为一个带点击的模型--说话
    //>文字框--提示语
    //人物是否可以控制移动，小手点击可以指定移动地点
    //人物是否可以旋转查看--
    /// </summary>
    public class UIImageItemT1003 : UIImageItemBase
    {
        [HideInInspector]
        private mapSignCommon mapSCommon;
        private AimPlaceInfoList marketMapBox;
        private ArContentList arContent;
        /// <summary>
        /// Holds the first entry with groupId "0001", or null if there is none. When null, leaving
        /// skips the tips form, the MissionOrigin event and the voice stop.
        /// </summary>
        private ArContentList arChildNextGuide;

        public GameObject goContent;
        public RawImage modelImage;
        public Text txtTitle;
        public Text txtDes;
        public Text txtBtnAcount;
        public Text txtTips;
        public Scrollbar txtScrollBar;
        private GameObject goModel;// 模型载入点
        /// <summary>
        /// Set when remark3 is "2" or "3", and cleared when walk mode starts.
        /// </summary>
        private bool isModeRotate;// 模型旋转
        private Animator animator;
        public GameObject goItemIcon;

        private int currentShowIndex;// 播放内容--用于多步骤播放
        private float enterAnimatorTime; //模型展示动画
        private bool playEnterAnimator = false;//模型展示动画
        private bool isPlayerWalkOut = false;//模型走出
        /// <summary>
        /// Gates MoveToAimPlace, and only becomes true when the walk-out finishes.
        /// </summary>
        private bool roleCanController = false;//人物能否控制
        private float currentModelAngle;//模型画面中的朝向，通过模型朝向计算
        private string playVoiceName = String.Empty;
        /// <summary>
        /// Copy of remark5. "1" makes the next press start walk mode; it then drops to "0", so the
        /// press after that exits.
        /// </summary>
        private string canControllerModelWalk = "0";//模型卡片是否需要
        private bool dragController = true;//是否可以拖拽控制
        /// <summary>
        /// Walk-out length in seconds. It is never reset, so the walk-out runs once per card.
        /// </summary>
        private float walkOutTime = 1;//墙字离开的时间
        private Quaternion aimQua = Quaternion.identity;
        private float currentModelScanle = 1;//当前模型的Y轴大小
        private float willModelScanle = 1;//预期模型的Y轴大小
        /// <summary>
        /// The click target. Vector3.zero means no target, so a hit exactly at the world origin is
        /// ignored.
        /// </summary>
        private Vector3 modelAimPlace = Vector3.zero;//预期模型的目标位置
        private float speedx = 100f;
        private float speedy = 100f;

        public void InitItemT1003(AimPlaceInfoList mmb, mapSignCommon sc, ArContentList arc)
        {
            marketMapBox = mmb;
            mapSCommon = sc;
            arContent = arc;
            txtScrollBar.value = 1;
            modelImage.texture = GameEntry.entityRenderManager.RenderCameraNo1.targetTexture;
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);

            RangeArChild();//album中找出需要的arContent

            txtTitle.text = arContent.name;
            txtDes.text = arContent.text;
            txtTips.text = GameEntry.Localization.GetString("imagesignT1003.Tips");

            canControllerModelWalk = arContent.remark5;//模型卡片是否需要

            //加载模型
            GameObject roleModel = AssetBundleLoadModel.Instance.LoadModelByName("market" + GameEntry.GameData.aCurrentMarketMap.id + "/" + arContent.model);
            // The model is loaded synchronously, so LoadRoleModel finishes before the voice
            // starts.
            LoadRoleModel(roleModel);

            //播放背景
            GameEntry.AudioSourcePlayVoiceManager.PlayVoice(arContent.voice);

            //按钮文字显示 //退出模式取文件内容remark1
            if (arContent.remark7 == "1")
            {
                // When remark7 is "1", the icon shows and the label is padded with two leading
                // spaces beside it.
                goItemIcon.SetActive(true);
                txtBtnAcount.text = "  " + arContent.remark1;
            }
            else
            {
                txtBtnAcount.text = arContent.remark1;
            }
        }

        private void Update()
        {
            // CheckRay can record a target at any time, but MoveToAimPlace acts on it only after
            // the walk-out ends.
            ModelEnterAnimator();//模型动画
            ModelRotate();//模型旋转
            ModelRunOut();//模型走出画面
            MoveToAimPlace();//物体自动移动脚本
            CheckRay();//检查点击
        }
        //整理archild
        private void RangeArChild()
        {
            //模型一个，一个带sign
            for (int i = 0; i < marketMapBox.arContentList.Count; i++)
            {
                // Only the first match is kept, because break stops the scan.
                if (marketMapBox.arContentList[i].groupId == "0001")
                {
                    arChildNextGuide = marketMapBox.arContentList[i];
                    break;
                }
            }
        }

        //上层canvas
        private void LoadRoleModel(GameObject target)
        {
            goModel = GameObject.Instantiate(target);
            goModel.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
            goModel.transform.localPosition = Vector3.zero;
            goModel.transform.localScale = Vector3.one;
            goModel.transform.Rotate(new Vector3(0, 0, 0));//模型方向无所谓，需要时调整
            //模型动画
            if (arContent.remark2 == "1")
            {
                //暂无
            }
            else if (arContent.remark2 == "2")
            {
                //渐显
                enterAnimatorTime = 2f;
                playEnterAnimator = true;
                modelImage.color = new Color(1, 1, 1, 0);
            }
            else if (arContent.remark2 == "3")
            {
                //上滑
                enterAnimatorTime = 1;
                playEnterAnimator = true;
                modelImage.transform.localPosition = new Vector3(0, 1000, 0);
            }
            else if (arContent.remark2 == "4")
            {
                //下滑
                enterAnimatorTime = 1;
                playEnterAnimator = true;
                modelImage.transform.localPosition = new Vector3(0, -1000, 0);
            }
            goModel.SetActive(true);

            //是否设置旋转
            if (arContent.remark3 == "2" || arContent.remark3 == "3")
            {
                // ModelRotate then spins the model at 50 degrees per second until walk mode clears
                // this flag.
                isModeRotate = true;
            }
        }

        //模型动画
        private void ModelEnterAnimator()
        {
            if (playEnterAnimator)
            {
                // Same countdown as the other cards: a 2 s fade or 1 s slides from plus or minus
                // 1000, snapped to full opacity and centre when time runs out. Nothing further is
                // triggered when it ends.
                enterAnimatorTime -= Time.deltaTime;
                if (enterAnimatorTime > 0)//这样写会最后要留一帧，即0000闪一下再执行后面程序--效果可以接受
                {
                    if (arContent.remark2 == "2")
                    {
                        //渐显
                        ModelEnterAnimator2();
                    }
                    else if (arContent.remark2 == "3")
                    {
                        //上滑
                        ModelEnterAnimator3();
                    }
                    else if (arContent.remark2 == "4")
                    {
                        //下滑
                        ModelEnterAnimator4();
                    }
                }
                else
                {
                    playEnterAnimator = false;
                    modelImage.transform.localPosition = new Vector3(0, 0, 0);
                    modelImage.color = new Color(1, 1, 1, 1);
                }
            }
        }
        //渐显
        private void ModelEnterAnimator2()
        {
            modelImage.color = new Color(1, 1, 1, 1 - (enterAnimatorTime / 2));
        }
        //上滑
        private void ModelEnterAnimator3()
        {
            modelImage.transform.localPosition = new Vector3(0, (enterAnimatorTime * 1000), 0);
        }
        //下滑
        private void ModelEnterAnimator4()
        {
            modelImage.transform.localPosition = new Vector3(0, -(enterAnimatorTime * 1000), 0);
        }

        //模型走出--推出模型后，走出点击龙的球
        private void ModelRunOut()
        {
            if (isPlayerWalkOut)
            {
                walkOutTime -= Time.deltaTime;
                // The walk-out has two phases. From 1 s down to 0.5 s left, world Y rises as (1 -
                // t) * 30; for example, 0.75 s left gives y = 7.5, ending at 15. Below 0.5 s, the
                // model sits at 15 times the camera's forward vector and falls as t * 30, from 15
                // to 0.
                if (walkOutTime >= 0.5f)
                {

                    goModel.transform.position = new Vector3(goModel.transform.position.x, (1 - walkOutTime) * 30, goModel.transform.position.z);
                }
                else if (walkOutTime > 0)
                {
                    goModel.transform.position = GameEntityCompment.Instances.GetCurrentCamera().transform.forward * 15 + new Vector3(0, (walkOutTime) * 30, 0);
                }
                else if (walkOutTime < 0)
                {
                    // A frame that lands exactly on 0 does nothing. Once the timer is negative,
                    // the model settles, returns to statue 0, hands control to the player and
                    // requests the ground marker.
                    goModel.transform.position = GameEntityCompment.Instances.GetCurrentCamera().transform.forward * 15;
                    isPlayerWalkOut = false;
                    animator.SetInteger("statue", 0);
                    roleCanController = true;
                    ResourceUtility.LoadUIItem("model/MoveGround", LoadMoveGround);
                }
            }
        }
        // 出现地面标记
        public void LoadMoveGround(GameObject target)
        {
            GameObject goMoveGround = GameObject.Instantiate(target);
            goMoveGround.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
            // The marker goes 3 units below the camera, scaled by 100, under the model parent, so
            // DestorySelf removes it together with the model.
            goMoveGround.transform.position = GameEntityCompment.Instances.GetCurrentCamera().transform.position + new Vector3(0, -3, 0);
            goMoveGround.transform.localScale = Vector3.one * 100;
            goMoveGround.transform.Rotate(new Vector3(0, 0, 0));//模型方向无所谓，需要时调整
            goMoveGround.SetActive(true);
        }
        //模型旋转
        private void ModelRotate()
        {
            if (isModeRotate && goModel != null)
            {
                goModel.transform.Rotate(new Vector3(0, Time.deltaTime * 50f, 0));
            }
        }
        //移动到点击坐标
        private void MoveToAimPlace()
        {
            if (!roleCanController)
            {
                return;
            }
            if (modelAimPlace != Vector3.zero)
            {
                // The model moves at 2 units per second while its rotation eases toward aimQua.
                // Arriving within 1 unit clears the target and sets statue 0.
                goModel.transform.position = Vector3.MoveTowards(goModel.transform.position, modelAimPlace, 2 * Time.deltaTime);
                goModel.transform.rotation = Quaternion.Lerp(goModel.transform.rotation, aimQua, 2 * Time.deltaTime);
                if (Vector3.Distance(modelAimPlace, goModel.transform.position) < 1)
                {
                    modelAimPlace = Vector3.zero;
                    animator.SetInteger("statue", 0);
                }
            }
        }

        //下一步
        public void OnClickMulBtn()
        {
            if (canControllerModelWalk == "1")
            {
                //打开交互模式，文字自动消失，
                if (arContent.remark7 == "1")
                {
                    goItemIcon.SetActive(false);
                    // If the bag check returns false, the button shows its exit label and walk
                    // mode is dropped, so the next press exits.
                    if (!GameEntry.BagItemManager.OnClickZhaoHuanBtn(arContent.id.ToString()))
                    {
                        txtBtnAcount.text = arContent.remark6;//背包不存在时退出
                        canControllerModelWalk = "0";
                        return;
                    }
                }
                goContent.SetActive(false);
                txtBtnAcount.text = arContent.remark6;
                canControllerModelWalk = "0";
                // Resets the facing and stops the spin, so the walk-out starts from a known pose.
                goModel.transform.rotation = Quaternion.identity;
                isModeRotate = false;
                dragController = false;
                modelImage.transform.localScale = Vector3.one;//加载正常状态

                // The Animator is fetched only here, from the model's first child. ModelRunOut,
                // MoveToAimPlace and CheckRay's Ground branch all use it afterwards.
                animator = goModel.transform.GetChild(0).GetComponent<Animator>();
                animator.SetInteger("statue", 1);
                isPlayerWalkOut = true;
            }
            else
            {
                //信息流转通知前往，参数：1,所在地和2,物品id
                if (arChildNextGuide != null)
                {
                    GameEntry.AudioSourcePlayVoiceManager.StopVoice(true);
                    TipsGuideNextParams tpms = new TipsGuideNextParams();
                    tpms.imagename = arChildNextGuide.remark2;
                    tpms.title = arChildNextGuide.remark1;
                    tpms.btnText = arChildNextGuide.remark3;
                    tpms.posx = arChildNextGuide.remark4;
                    tpms.posy = arChildNextGuide.remark5;
                    UIExtension.OpenUIForm(GameEntry.UI, UIFormId.Tips10Form, tpms);

                    GameEntry.Event.Fire(MissionOriginEventArgs.EventId, new MissionOriginEventArgs(2, marketMapBox.id));
                }

                DestorySelf();
            }
        }

        //检查点击
        private void CheckRay()
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Presses over UI are ignored. If there are touches, the first touch's fingerId is
                // checked; otherwise the mouse pointer is.
                if (!(Input.touchCount > 0 ? EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId) : EventSystem.current.IsPointerOverGameObject()))
                {
                    Ray ray = GameEntityCompment.Instances.GetCurrentCamera().GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit))
                    {
                        GameObject go = hit.collider.gameObject;
                        if (go.tag == "Ground")
                        {
                            animator.SetInteger("statue", 1);
                            //转向
                            Quaternion temp = goModel.transform.rotation;
                            goModel.transform.LookAt(hit.point);
                            // Reads the look-at rotation, turns it a further 180 degrees about Y,
                            // then restores the old rotation, so MoveToAimPlace turns the model
                            // gradually instead of snapping.
                            aimQua = Quaternion.Euler(goModel.transform.rotation.eulerAngles + new Vector3(0, 180, 0));
                            goModel.transform.rotation = temp;
                            //计算,
                            modelAimPlace = hit.point;
                        }
                    }
                }
            }
        }

        private void DestorySelf()
        {
            // The one exit path: it clears the model and ground marker, then removes the card
            // through mapSCommon.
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
