/*
 * Shows an AR entry as a model in a RawImage, plus a second model flying in the world that has to
 * be caught. InitItem subscribes to the catch events, loads both models and opens the interaction
 * form. UIUpdate circles the flying model around the camera until a catch event pauses it. The
 * catch-complete event hides it, moves the owner to its place and starts the voice. Dragging turns
 * and scales the RawImage model until the main button starts the walk-out; taps then move the
 * image toward the tapped point.
 */
using GameFramework;
using GameFramework.Event;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TeltaTix
{
    /// <summary>
    /// model double
    /// </summary>
    public class UIImageItemT1009 : UIImageItemBase, IDragHandler, IBeginDragHandler, IPointerClickHandler
    {
        /// <summary>
        /// Owner; its transform is moved to the caught model, and its DestorySelf closes the item.
        /// </summary>
        [HideInInspector]
        private mapSignCommon mapSCommon;

        private AimPlaceInfoList marketMapBox;
        private ArContentList arContent;
        /// <summary>
        /// First groupId "1" entry of the map box, or null when there is none.
        /// </summary>
        private ArContentList arChild;

        /// <summary>
        /// Render-texture view of the model; the walk-out and tap-move shift and scale this image
        /// in UI space rather than the model.
        /// </summary>
        public RawImage modelImage;

        public Text txtTitle;

        public Text txtDes;

        public Text txtBtnAcount;

        public Scrollbar txtScrollBar;

        private GameObject goModel;

        /// <summary>
        /// World model that circles the camera until it is caught.
        /// </summary>
        private GameObject goFlyModel;

        private bool isModeRotate;

        private Animator animator;

        public GameObject goItemIcon;

        private int currentShowIndex;

        private float enterAnimatorTime;

        private bool playEnterAnimator;

        private bool isPlayerWalkOut;

        private Quaternion aimQua = Quaternion.identity;

        private string playVoiceName = string.Empty;

        /// <summary>
        /// True only after the walk-out; gates OnPointerClick and MoveToAimPlace.
        /// </summary>
        private bool roleCanController;

        /// <summary>
        /// Cleared when the walk-out starts, which ends drag rotation and scaling.
        /// </summary>
        private bool dragController = true;
        /// <summary>
        /// 控制模型走动
        /// </summary>
        private string canControllerModelWalk = "0";

        /// <summary>
        /// The walk-out lasts 5.5 s, and only the last 4 s move the image.
        /// </summary>
        private float walkOutTime = 5.5f;

        private float currentModelScanle = 1;
        private float willModelScanle = 1;

        /// <summary>
        /// Target in UI units relative to the image's parent; zero means no target.
        /// </summary>
        private Vector3 modelAimPlace = Vector3.zero;
        /// <summary>
        /// Per-axis speed in UI units per second, set by OnPointerClick.
        /// </summary>
        private float speedx = 100f;
        private float speedy = 100f;

        /// <summary>
        /// While true, ModelUpdate keeps the world model circling.
        /// </summary>
        private bool isModelFly;

        private float currentModelAngle;

        public void InitItem(AimPlaceInfoList mmb, mapSignCommon sc, ArContentList arc)
        {
            // Both handlers are removed in OnDestroy.
            GameEntry.Event.Subscribe(CameraCatchModelEventArgs.EventId, OnCameraCatchModelEvent);
            GameEntry.Event.Subscribe(CatchModelOkEventArgs.EventId, OnCatchModelOkEvent);

            marketMapBox = mmb;
            mapSCommon = sc;
            arContent = arc;
            txtScrollBar.value = 1;
            modelImage.texture = GameEntry.entityRenderManager.RenderCameraNo1.targetTexture;
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);

            RangeArChild();

            txtTitle.text = arContent.name;
            txtDes.text = arContent.text;
            canControllerModelWalk = arContent.remark5;

            // The RawImage model comes from the entry's model name and the world model from
            // remark8, both under "market" + current map id.
            GameObject aimObject = AssetBundleLoadModel.Instance.LoadModelByName("market" + GameEntry.GameData.aCurrentMarketMap.id + "/" + arContent.model);
            LoadRoleModel(aimObject);
            GameObject aimObjectInWorld = AssetBundleLoadModel.Instance.LoadModelByName("market" + GameEntry.GameData.aCurrentMarketMap.id + "/" + arContent.remark8);
            LoadRoleModelInWorld(aimObjectInWorld);

            // remark7 "1" shows the item icon and pads the label with two spaces.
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

        private void Update()
        {
            ModelEnterAnimator();

            ModelRotate();
            ModelRunOut();

            MoveToAimPlace();
        }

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
        /// No voice starts here; OnCatchModelOkEvent plays it after the catch.
        /// </summary>
        private void LoadRoleModel(GameObject target)
        {
            goModel = Instantiate(target);
            goModel.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
            goModel.transform.localPosition = Vector3.zero;
            goModel.transform.localScale = Vector3.one;
            goModel.transform.Rotate(new Vector3(0, 0, 0));

            if (arContent.remark2 == "1")
            {
                
            }
            else if (arContent.remark2 == "2")
            {
                // Fade-in over 2 s: alpha = 1 - t/2 runs from 0 to 1 and is 0.5 after 1 s.
                enterAnimatorTime = 2f;
                playEnterAnimator = true;
                modelImage.color = new Color(1, 1, 1, 0);
            }
            else if (arContent.remark2 == "3")
            {
                // "3" and "4" slide from y = 1000 and y = -1000 to 0 over 1 s.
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

            // Only remark3 "2" or "3" starts idle rotation.
            if (arContent.remark3 == "2" || arContent.remark3 == "3")
            {
                isModeRotate = true;
            }
        }

        /// <summary>
        /// Puts the world model at world position (5, 1, 0) under the shared parent, starts its
        /// orbit and opens ArInteractForm with "0".
        /// </summary>
        private void LoadRoleModelInWorld(GameObject target)
        {
            goFlyModel = Instantiate(target);
            goFlyModel.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
            goFlyModel.transform.position = new Vector3(5, 1, 0);
            goFlyModel.transform.localScale = Vector3.one;
            goFlyModel.transform.Rotate(new Vector3(0, 0, 0));
            goFlyModel.SetActive(true);
            isModelFly = true;

            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.ArInteractForm, "0");
        }

        /// <summary>
        /// Counts down and applies the remark2 effect while time is left; after that, the image is
        /// set to the centre at full opacity.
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
                }
            }
        }

        private void ModelEnterAnimator2()
        {
            modelImage.color = new Color(1, 1, 1, (1 - enterAnimatorTime / 2f));
        }

        private void ModelEnterAnimator3()
        {
            modelImage.transform.localPosition = new Vector3(0, enterAnimatorTime * 1000f, 0);
        }

        private void ModelEnterAnimator4()
        {
            modelImage.transform.localPosition = new Vector3(0, -enterAnimatorTime * 1000f, 0);
        }

        /// <summary>
        /// Nothing changes until 4 s remain. From then on, y = (t - 4)*100 and scale = 1.5 - t/8.
        /// At t = 4 the image is at 0 with scale 1, at t = 2 at -200 with 1.25, and near t = 0
        /// close to -400 with 1.5. Once t is negative it keeps that last pose, goes idle and allows
        /// control.
        /// </summary>
        private void ModelRunOut()
        {
            if (isPlayerWalkOut)
            {
                walkOutTime -= Time.deltaTime;
                if(walkOutTime <= 4)
                {
                    if(walkOutTime < 0)
                    {
                        isPlayerWalkOut = false;
                        animator.SetInteger("statue", 0);
                        roleCanController = true;
                    }
                    else
                    {
                        modelImage.transform.localPosition = new Vector3(0, ((walkOutTime - 4f) * 100f), 0);
                        modelImage.transform.localScale = Vector3.one * (1.5f - walkOutTime / 8f);
                    }
                }
            }
        }

        /// <summary>
        /// Records the start yaw and the image scale that OnDrag offsets from. Drag rotation
        /// applies only when remark3 is neither "0" nor "2", and starting it stops idle rotation.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if(dragController)
            {
                if (goModel != null && arContent.remark3 != "0" && arContent.remark3 != "2")
                {
                    isModeRotate = false;
                    currentModelAngle = goModel.transform.rotation.eulerAngles.y;
                }
                currentModelScanle = modelImage.transform.localScale.x;
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if(dragController)
            {
                if (goModel != null && arContent.remark3 != "0" && arContent.remark3 != "2")
                {
                    // Yaw is the start yaw plus press x minus current x, one degree per pixel:
                    // dragging 90 px right turns it by -90 degrees.
                    goModel.transform.rotation = Quaternion.Euler(0, eventData.pressPosition.x - eventData.position.x + currentModelAngle, 0);
                }
                // Vertical drag adds 1 to the scale per 100 px, clamped to 0.5..4: from 1, 150 px
                // up gives 2.5, and 80 px down gives 0.2, clamped to 0.5.
                willModelScanle = currentModelScanle + (eventData.position.y - eventData.pressPosition.y) / 100;
                if (willModelScanle > 4)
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
        /// Turns a tap into a target and a per-axis velocity for MoveToAimPlace; ignored until the
        /// walk-out ends.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if(!roleCanController)
            {
                return;
            }
            // Subtracts half the screen size and the local offsets of this item and of the image's
            // parent from the screen position: on a 1080x1920 screen with zero offsets, a tap at
            // (740, 960) gives (200, 0).
            modelAimPlace = (eventData.position - new Vector2(modelImage.transform.parent.localPosition.x + Screen.width / 2 + gameObject.transform.localPosition.x, modelImage.transform.parent.localPosition.y + Screen.height / 2 + gameObject.transform.localPosition.y));
            float newx = modelAimPlace.x - modelImage.transform.localPosition.x;
            float newy = modelAimPlace.y - modelImage.transform.localPosition.y;

            // Yaw from the signed angle between down and the direction to the target: a target
            // straight below gives 0, and one straight right gives -90.
            aimQua = Quaternion.Euler(0, -Vector2.SignedAngle(Vector2.down, new Vector2(newx, newy)), 0);

            speedx = 100f;
            speedy = 100f;
            // The larger axis moves at 100 units per second, and the other is scaled to keep the
            // direction: newx 200, newy -100 gives speeds 100, -50; newx -50, newy 200 gives -25,
            // 100. Equal magnitudes take the second branch.
            if(Mathf.Abs(newx) > Mathf.Abs(newy))
            {
                speedy = newy / Mathf.Abs(newx) * speedx;
                if(newx < 0)
                {
                    speedx = -speedx;
                }
            }
            else
            {
                speedx = newx / Mathf.Abs(newy) * speedy;
                if (newy < 0)
                {
                    speedy = -speedy;
                }
            }

            // The walk animation plays until MoveToAimPlace reaches the target.
            animator.SetInteger("statue",1);
        }

        /// <summary>
        /// 后台模型旋转
        /// </summary>
        private void ModelRotate()
        {
            if (isModeRotate && goModel != null)
            {
                goModel.transform.Rotate(new Vector3(0, Time.deltaTime * 50f, 0));
            }
        }

        /// <summary>
        /// 模型移动到指定位置
        /// </summary>
        private void MoveToAimPlace()
        {
            if (!roleCanController)
            {
                return;
            }

            if (modelAimPlace != Vector3.zero)
            {
                // Moves the image by the stored velocity each frame; the rotation eases toward
                // aimQua with factor deltaTime.
                modelImage.transform.localPosition += new Vector3(speedx * Time.deltaTime, speedy * Time.deltaTime, 0);
                goModel.transform.rotation = Quaternion.Lerp(goModel.transform.rotation, aimQua, Time.deltaTime);

                // Stops within 100 units of the target, then clears it and returns to idle.
                if(Vector3.Distance(modelAimPlace, modelImage.transform.localPosition) < 100)
                {
                    modelAimPlace = Vector3.zero;
                    animator.SetInteger("statue", 0);
                }
            }
        }

        /// <summary>
        /// canControllerModelWalk "1" starts the walk-out, and any other value closes the item.
        /// Both walk paths set the flag to "0", so the next press closes.
        /// </summary>
        public void OnClickMulBtn()
        {
            if (canControllerModelWalk == "1")
            {
                
                if (arContent.remark7 == "1")
                {
                    goItemIcon.SetActive(false);
                    // With remark7 "1", BagItemManager.OnClickZhaoHuanBtn must accept the id; on
                    // false the label shows remark6 and the flag turns "0" without any walk.
                    if (!GameEntry.BagItemManager.OnClickZhaoHuanBtn(arContent.id.ToString()))
                    {
                        txtBtnAcount.text = arContent.remark6;
                        canControllerModelWalk = "0";
                        return;
                    }
                }
                txtBtnAcount.text = arContent.remark6;
                canControllerModelWalk = "0";
                goModel.transform.rotation = Quaternion.identity;
                isModeRotate = false;
                dragController = false;

                modelImage.transform.localScale = Vector3.one;
                // Animator from the model's first child; ModelRunOut, OnPointerClick and
                // MoveToAimPlace rely on it afterwards.
                animator = goModel.transform.GetChild(0).GetComponent<Animator>();
                animator.SetInteger("statue", 1);
                isPlayerWalkOut = true;


                

            }
            else
            {
                
                // Voice stop, tips form and mission event happen only when arChild exists; the
                // teardown below runs in either case.
                if (arChild != null)
                {
                    GameEntry.AudioSourcePlayVoiceManager.StopVoice(true);
                    TipsGuideNextParams tip11Params = new TipsGuideNextParams();
                    tip11Params.imagename = arChild.remark2;
                    tip11Params.title = arChild.remark1;
                    tip11Params.btnText = arChild.remark3;
                    tip11Params.posx = arChild.remark4;
                    tip11Params.posy = arChild.remark5;
                    UIExtension.OpenUIForm(GameEntry.UI, UIFormId.Tips10Form, tip11Params);

                    GameEntry.Event.Fire(MissionOriginEventArgs.EventId, new MissionOriginEventArgs(2, marketMapBox.id));
                }
                
                DestorySelf();
            }
        }

        /// <summary>
        /// Sends the base class's UIUpdate hook to ModelUpdate.
        /// </summary>
        public override void UIUpdate()
        {
            ModelUpdate();
        }

        public void ModelUpdate()
        {
            if (isModelFly)
            {
                // Orbits the camera position about the downward axis at 20 degrees per second, one
                // turn every 18 s.
                goFlyModel.transform.RotateAround(GameEntityCompment.Instances.androidCamera.transform.position,Vector3.down, 20 * Time.deltaTime);
            }
        }

        /// <summary>
        /// Pauses the orbit while the event reports a catch, and resumes it otherwise.
        /// </summary>
        private void OnCameraCatchModelEvent(object sender, GameEventArgs args)
        {
            CameraCatchModelEventArgs catchModelOkEvent = args as CameraCatchModelEventArgs;
            isModelFly = !catchModelOkEvent._isCatch;
        }

        /// <summary>
        /// Hides the world model, moves the owner to where it was caught and plays the entry's
        /// voice.
        /// </summary>
        private void OnCatchModelOkEvent(object sender, GameEventArgs args)
        {
            CatchModelOkEventArgs catchModelEvent = args as CatchModelOkEventArgs;
            goFlyModel.SetActive(false);
            this.mapSCommon.gameObject.transform.position = goFlyModel.transform.position;

            GameEntry.AudioSourcePlayVoiceManager.PlayVoice(arContent.voice);
        }

        /// <summary>
        /// Clears the shared raw-model parent, then lets the owner close itself.
        /// </summary>
        private void DestorySelf()
        {
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
            mapSCommon.DestorySelf();
        }

        /// <summary>
        /// Unsubscribes both handlers and clears the shared model parent, whether or not
        /// DestorySelf ran first.
        /// </summary>
        private void OnDestroy()
        {
            GameEntry.Event.Unsubscribe(CameraCatchModelEventArgs.EventId, OnCameraCatchModelEvent);
            GameEntry.Event.Unsubscribe(CatchModelOkEventArgs.EventId, OnCatchModelOkEvent);
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
        }

        private void OnEnable()
        {

        }

        private void OnDisable()
        {
            
        }

    }
}
