/*
 * Shows one AR content entry as a 3D model rendered into a RawImage through a render camera's
 * target texture, with title, description and an action button. InitItemT1003 must be called
 * first: it stores the content, clears the shared model parent, finds the child entry, fills the
 * texts, loads the model and its platform, and plays the voice. After that, Update runs three
 * flag-driven effects every frame: the enter animation, automatic rotation and the walk-out
 * sequence. The drag handlers turn the model and resize the image while dragController is true.
 * OnClickMulBtn either starts the walk-out or opens a tips form and tears the item down.
 */
namespace TeltaTix
{
    using GameFramework;
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.EventSystems;

    public class UIImageItemT1010 : UIImageItemBase, IDragHandler, IBeginDragHandler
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
        public Text txtTips;
        public Scrollbar txtScrollBar;
        private Quaternion aimQua = Quaternion.identity;//画面应该移动的四元数
        private GameObject goModel;
        private bool isModeRotate = false;
        private Animator animator;
        public GameObject goItemIcon;

        private string playVoiceName = string.Empty;
        private int currentShowIndex = 0;//当前显示的序号

        /// <summary>
        /// Only the value "1" changes behaviour here, in OnClickMulBtn; that method resets it to
        /// "0", so the next press takes the close branch.
        /// </summary>
        private string canControllerModelWalk = "0";//人物模型能否走动
        private float enterAnimatorTime = 0;
        private bool playEnterAnimator = false;

        private bool isPlayerWalkOut = false;//人物是否走出去
        private bool roleCanController = false;//人物是否可以控制


        private bool dragController = true;//是否可以控制模仿旋转
        /// <summary>
        /// Countdown in seconds that starts when the walk-out starts; ModelRunOut does nothing
        /// visible until it drops to 4.
        /// </summary>
        private float walkOutTime = 5.5f;//模型出去的时间

        private float currentModelAngle;
        /// <summary>
        /// Applied on init and again when the walk-out starts, so the walk-out scale formula always
        /// begins from this size.
        /// </summary>
        private Vector3 initScale = new Vector3(0.7f, 0.7f, 0.7f);
        private float currentModelScanle = 1f;
        private float willModelScanle = 1;
        private Vector3 modelAimPlace = Vector3.zero;

        float speedx = 100f;
        float speedy = 100f;
        private GameObject fuDaoObj;

        public void InitItemT1003(AimPlaceInfoList mmb, mapSignCommon sc, ArContentList arc)
        {
            this.marketMapBox = mmb;
            this.mapSCommon = sc;
            this.arContent = arc;

            // Resets the description scroll position so each item opens at the same place.
            txtScrollBar.value = 1;
            modelImage.texture = GameEntry.entityRenderManager.RenderCameraNo1.targetTexture;
            modelImage.transform.localScale = initScale;

            //把GameEntityCompment.Instances.goRawModelParent的子物体全部删除
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);

            // Must run before OnClickMulBtn; if no entry has groupId "1", arChild stays null and
            // closing only destroys the item.
            RangeArChild();
            
            txtTitle.text = arContent.name;
            txtDes.text = arContent.text;
            txtTips.text = GameEntry.Localization.GetString("imagesignT1003.Tips");

            canControllerModelWalk = arContent.remark5;//0不可点击 1创建模型 2创建播放声音播放视频
            // The path is "market" + map id + "/" + model name; for example, map id 7 and model
            // "boy" give "market7/boy".
            GameObject go = AssetBundleLoadModel.Instance.LoadModelByName("market" + GameEntry.GameData.aCurrentMarketMap.id + @"/" + arContent.model);
            LoadRoleModel(go);
            GameEntry.AudioSourcePlayVoiceManager.PlayVoice(arContent.voice);

            // Items marked "1" also go through BagItemManager in OnClickMulBtn, and that method
            // hides this icon again.
            if (arContent.remark7 == "1")
            {
                this.goItemIcon.SetActive(true);
                txtBtnAcount.text = "  "+arContent.remark1;//展示操作
            }
            else
            {
                txtBtnAcount.text = arContent.remark1;//展示操作
            }
        }

        /// <summary>
        /// All three effects are gated by flags, so an idle item costs only the checks.
        /// </summary>
        private void Update()
        {
            ModelEnterAnimator();
            ModelRotate();
            ModelRunOut();
        }

        /// <summary>
        /// Linear scan in which the first entry with groupId "1" wins and any later ones are
        /// ignored.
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
        /// Places the model at the parent's origin at unit scale, then chooses the enter animation
        /// from remark2 and auto-rotation from remark3.
        /// </summary>
        private void LoadRoleModel(GameObject target)
        {
            goModel = Instantiate(target);
            goModel.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
            goModel.transform.localPosition = Vector3.zero;
            goModel.transform.localScale = Vector3.one;
            goModel.transform.Rotate(new Vector3(0, 0, 0));

            //taibao
            GameObject go =AssetBundleLoadModel.Instance.LoadModelByName("market" + GameEntry.GameData.aCurrentMarketMap.id + @"/" + arContent.remark9);
            // Must come after goModel exists, because the platform is parented to goModel.
            loadZhanShiTai(go);

            // "1" and any unlisted value leave playEnterAnimator false, so the model simply
            // appears.
            if (arContent.remark2 == "1")//模型渐入方式
            {
            }
            else if (arContent.remark2 == "2")
            {
                enterAnimatorTime = 2f;
                playEnterAnimator = true;
                // Starting at alpha 0 keeps the model from showing at full opacity before the
                // first fade frame.
                modelImage.color = new Color(1, 1, 1, 0);
            }
            else if (arContent.remark2 == "3")//模型出现下划动画
            {
                enterAnimatorTime = 1f;
                playEnterAnimator = true;
                modelImage.transform.localPosition = new Vector3(0, 1000, 0);
            }
            else if (arContent.remark2 == "4")//模型出现上划动画
            {
                enterAnimatorTime = 1f;
                playEnterAnimator = true;
                modelImage.transform.localPosition = new Vector3(0, -1000, 0);
            }

            goModel.SetActive(true);

            // "3" auto-rotates and also allows drag rotation; with "2" the drag handlers skip
            // rotation.
            if (arContent.remark3 == "2"|| arContent.remark3 == "3")//模型自动旋转
            {
                isModeRotate = true;
            }
        }

        /// <summary>
        /// Puts the platform and all its descendants on layer 11, 10 units below the model origin
        /// at 0.15 scale; ModelRunOut later moves it toward the model's first child.
        /// </summary>
        private void loadZhanShiTai(GameObject obj)
        {
            fuDaoObj = Instantiate(obj);
            fuDaoObj.transform.SetParent(goModel.transform);
            fuDaoObj.SetLayerRecursively(11);
            fuDaoObj.transform.localPosition = new Vector3(0, -10, 0);
            fuDaoObj.transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
            fuDaoObj.transform.Rotate(new Vector3(0, 0, 0));
        }

        /// <summary>
        /// The per-style methods run only while time remains, so the else branch snaps to the final
        /// state (position 0, alpha 1) to cover the last frame's overshoot.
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
                    modelImage.color = new Color(1, 1, 1, 1f);
                }
            }
        }

        private void ModelEnterAnimator2()
        {
            // Alpha is 1 - t/2: at t = 2 it is 0, at t = 1 it is 0.5, and it nears 1 as t reaches
            // 0.
            modelImage.color = new Color(1, 1, 1, 1 - enterAnimatorTime / 2);
        }

        private void ModelEnterAnimator3()
        {
            // Offset is t × 1000: at 1 s it is 1000, and at 0.5 s it is 500, sliding down to 0.
            modelImage.transform.localPosition = new Vector3(0, enterAnimatorTime * 1000, 0);
        }

        private void ModelEnterAnimator4()
        {
            modelImage.transform.localPosition = new Vector3(0, -enterAnimatorTime * 1000, 0);
        }

        /// <summary>
        /// Runs after OnClickMulBtn sets isPlayerWalkOut. At the end it returns the animator to
        /// state 0 and re-enables rotation, drag and role control.
        /// </summary>
        private void ModelRunOut()
        {
            if (isPlayerWalkOut)
            {
                walkOutTime -= Time.deltaTime;
                if (walkOutTime <= 4f)
                {
                    if (walkOutTime < 0)
                    {
                        isPlayerWalkOut = false;
                        animator.SetInteger("statue", 0);
                        roleCanController = true;
                        isModeRotate = true;
                        dragController = true;
                    }
                    else
                    {
                        // The factor 1.5 - t/8 is 1.0 at t = 4, which matches the initScale set on
                        // click, and 1.5 at t = 0. With 0.7 as the base, that grows the image from
                        // 0.7 to 1.05.
                        modelImage.transform.localScale = initScale * (1.5f - (walkOutTime / 8));
                        //小孩动 父到动 
                        if (fuDaoObj != null&& goModel!=null)
                        {
                            // Each frame moves deltaTime/remaining of the gap, so the gap closes
                            // linearly and ends as the time reaches 0. For example, a gap of 8
                            // with t = 4 and dt = 0.1 moves 0.2. This step requires goModel to
                            // have a child at index 0.
                            float aim = goModel.transform.GetChild(0).localPosition.y;//目标位置
                            float oldY = fuDaoObj.transform.localPosition.y;        //当前位置
                            float moveValue = (oldY - aim) / walkOutTime * Time.deltaTime;
                            fuDaoObj.transform.localPosition = new Vector3(0, oldY - moveValue, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Captures the current angle and scale so that OnDrag applies offsets relative to the
        /// press. Dragging stops auto-rotation, and only the end of the walk-out turns it back on.
        /// </summary>
        public void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (dragController)
            {
                if (goModel != null)
                {
                    if (arContent.remark3 != "0" && arContent.remark3 != "2")
                    {
                        isModeRotate = false;
                        currentModelAngle = goModel.transform.rotation.eulerAngles.y;
                    }
                }
                // Scale is captured even when remark3 disallows rotation, because dragging always
                // resizes.
                currentModelScanle = modelImage.transform.localScale.x;
            }
        }


        public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (dragController)
            {
                if (goModel != null)
                {
                    if (arContent.remark3 != "0"&& arContent.remark3 != "2")
                    {
                        // Each pixel of horizontal movement is one degree; dragging right makes
                        // position.x larger than pressPosition.x, so the angle decreases.
                        goModel.transform.rotation = (Quaternion.Euler(0, (eventData.pressPosition.x - eventData.position.x) + currentModelAngle, 0));
                    }
                }
                // Every 100 px upward adds 1.0 to the scale, clamped to the range 0.5–4. For
                // example, starting at 0.7 and dragging up 150 px gives 2.2.
                willModelScanle = currentModelScanle + (eventData.position.y - eventData.pressPosition.y) / 100;
                if (willModelScanle>4)
                {
                    willModelScanle = 4;
                }
                else if (willModelScanle < 0.5f)
                {
                    willModelScanle = 0.5f;
                }
                modelImage.transform.localScale = willModelScanle * Vector3.one;
            }
        }

        /// <summary>
        /// 模型旋转效果
        /// </summary>
        private void ModelRotate()
        {
            if (isModeRotate && (goModel != null))
            {
                // Turns the model 50 degrees per second around y.
                goModel.transform.Rotate(new Vector3(0,  Time.deltaTime*50, 0));
            }
        }
 
        /// <summary>
        /// 自动跳到下一个页面
        /// </summary>
        public void OnClickMulBtn()
        {
            if (canControllerModelWalk == "1")
            {
                if (arContent.remark7 == "1")
                {
                    goItemIcon.SetActive(false);
                    // If BagItemManager returns false, only the label and flag change and no
                    // walk-out starts, so the next press closes the item.
                    if (GameEntry.BagItemManager.OnClickZhaoHuanBtn(arContent.id.ToString())==false)
                    {
                        txtBtnAcount.text = arContent.remark6;
                        canControllerModelWalk = "0";
                        return;
                    }
                }
                txtBtnAcount.text = arContent.remark6;
                canControllerModelWalk = "0";
                // Resets the pose and disables user input so the walk-out plays undisturbed. The
                // Animator is taken from the model's first child, which is turned to 180° before
                // state 1 starts.
                goModel.transform.rotation = Quaternion.identity;
                isModeRotate = false;
                dragController = false;
                modelImage.transform.localScale = initScale;
                animator = goModel.transform.GetChild(0).GetComponent<Animator>();
                goModel.transform.GetChild(0).localEulerAngles = new Vector3(0, 180, 0);
                animator.SetInteger("statue", 1);
                isPlayerWalkOut = true;
            }
            else
            {
                if (arChild != null)
                {
                    // Stops the voice before the tips form opens, then fires
                    // MissionOriginEventArgs with 2 and this box's id.
                    GameEntry.AudioSourcePlayVoiceManager.StopVoice(true);
                    TipsGuideNextParams tipsParams = new TipsGuideNextParams();
                    tipsParams.imagename = arChild.remark2;
                    tipsParams.title = arChild.remark1;
                    tipsParams.btnText = arChild.remark3;
                    tipsParams.posx = arChild.remark4;
                    tipsParams.posy = arChild.remark5;
                    UIExtension.OpenUIForm(GameEntry.UI, UIFormId.Tips10Form, tipsParams);
                    GameEntry.Event.Fire(MissionOriginEventArgs.EventId, new MissionOriginEventArgs(2, marketMapBox.id));
                }
                // Runs whether or not a child entry exists.
                DestorySelf();
            }
        }

        /// <summary>
        /// Clears the shared model parent before asking mapSCommon to destroy the item, so no model
        /// is left rendering.
        /// </summary>
        private void DestorySelf()
        {
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
            mapSCommon.DestorySelf();
        }

        #region MonoBehaviour Method
        void OnEnable()
        {

        }

        void OnDisable()
        {

        }
        #endregion
    }
}
