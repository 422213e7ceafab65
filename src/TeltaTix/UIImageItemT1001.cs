/*
 * Runs a multi-step exhibit card. The sign's AR content list is reordered into a model entry, talk
 * steps sorted by remark1, and then guide steps. Depending on the model entry, a 3.5 s effect may
 * play first; then the character model loads under the shared raw-model parent, which the render
 * camera shows through modelImage. When the model's entry animation ends, InitPanel shows each
 * step's text, image, voice and animator pose. The button, or the end of a talk step's voice,
 * moves currentShowIndex forward. Every exit clears the model parent and asks mapSCommon to remove
 * the card.
 */
using System;
using System.Collections.Generic;
using GameFramework;
using GameFramework.Event;
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    /// <summary>
    /// 类型 1 模型展览
    /// </summary>
    public class UIImageItemT1001 : UIImageItemBase
    {
        /// <summary>
        /// The owner sign; calling its DestorySelf is how this card is removed when the sequence
        /// ends.
        /// </summary>
        [HideInInspector]
        private mapSignCommon mapSCommon;
        private AimPlaceInfoList marketMapBox;
        private ArContentList arContents;
        private List<ArContentList> arChild = new List<ArContentList>();// 0位模型，1位说话，2为物品讲解\引导内容
        /// <summary>
        /// Holds the voice most recently started by InitPanel. PlayViceEnd auto-advances only when
        /// the voice that finished has this name.
        /// </summary>
        private string playVoiceName = String.Empty;

        public Image imgBg;
        public RawImage modelImage;
        public Text txtTitle;
        public Text txtDes;
        public Image contenImage;
        public Text txtBtnAcount;
        public Scrollbar txtScrollBar;

        private GameObject goModel;// 模型载入点
        private Animator animator;

        /// <summary>
        /// Index into arChild of the step on screen. Steps start at 1 because index 0 holds the
        /// model entry.
        /// </summary>
        private int currentShowIndex;// 播放内容--用于多步骤播放
        private float enterAnimatorTime;//模型展示动画
        private bool playEnterAnimator = false;//模型展示动画
        private float palyEffect;//演示特效时间
        private bool isPalyEffect;//演示特效时间
        //播放特效
        public GameObject goEffect1;
        public GameObject goEffect2;

        public void InitItemT1001(AimPlaceInfoList mmb, mapSignCommon sc, ArContentList arc)
        {
            marketMapBox = mmb;
            mapSCommon = sc;
            arContents = arc;

            // Subscribed here and removed in OnDestroy, so voice-end events reach this card only
            // while it exists.
            GameEntry.Event.Subscribe(SoundPlayerEndEventArgs.EventId, PlayViceEnd);
            txtScrollBar.value = 1;
            modelImage.texture = GameEntry.entityRenderManager.RenderCameraNo1.targetTexture;
            // Clears any model left by an earlier card before this card loads its own model into
            // the same parent.
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);

            // Must run before SetModel and the remark1 check, because both read arChild[0].
            RangeArChild();//排序arcontentlist
            //设置排版
            //设置模型放置 //设置背景
            SetModel();

            // If remark1 is "1", goEffect1 plays for 3.5 s and PlayEffect then loads the model.
            // Any other value loads the model at once.
            if(arChild[0].remark1 == "1")
            {
                //显示特效
                goEffect1.SetActive(true);
                goEffect2.SetActive(false);
                isPalyEffect = true;
                palyEffect = 3.5f;
            }
            else
            {
                //显示模型// 后面播放动画
                ResourceUtility.LoadMediaPlayerItem("role/" + arChild[0].remark3, LoadRoleModel, marketMapBox);
            }
            
        }

        private void Update()
        {
            PlayEffect();//模型动画前演示特效
            ModelEnterAnimator();// 模型动画
        }

        //整理archild
        private void RangeArChild()
        {
            //模型一个，名称1，说话另一个名称2，指引多个，名称3
            List<ArContentList> tempChild = new List<ArContentList>();
            // Entries are routed by name. A "1" entry goes to the front, so a later "1" pushes an
            // earlier one to index 1. "3" entries are appended in list order, "2" entries are held
            // back for sorting, and other names are dropped.
            for (int i = 0; i < marketMapBox.arContentList.Count; i++)
            {
                if (marketMapBox.arContentList[i].name == "1")
                {
                    arChild.Insert(0, marketMapBox.arContentList[i]);
                }
                else if (marketMapBox.arContentList[i].name == "2")
                {
                    tempChild.Add(marketMapBox.arContentList[i]);
                }
                else if (marketMapBox.arContentList[i].name == "3")
                {
                    arChild.Add(marketMapBox.arContentList[i]);
                }
            }
            // Each pass takes the largest remaining remark1 and inserts it at index 1, pushing
            // earlier picks back, so talk steps end up ascending. Example: remark1 values 3, 1, 2
            // insert 3, then 2, then 1, giving model, 1, 2, 3, then the guides. Equal values end
            // up in reverse list order.
            while (tempChild.Count > 0)
            {
                // Insert(1, ...) needs arChild to hold an item already. A list with "2" entries
                // but no "1" or "3" entry throws ArgumentOutOfRangeException.
                if (tempChild.Count == 1)
                {
                    arChild.Insert(1, tempChild[0]);
                    tempChild.Remove(tempChild[0]);
                }
                else
                {
                    ArContentList tempVoice = tempChild[0];
                    for (int i = 1; i < tempChild.Count; i++)
                    {
                        // int.Parse throws FormatException on a non-integer remark1. When there is
                        // only one talk entry, it never reaches this parse.
                        if (int.Parse(tempVoice.remark1) < int.Parse(tempChild[i].remark1))
                        {
                            tempVoice = tempChild[i];
                        }
                    }
                    arChild.Insert(1, tempVoice);
                    tempChild.Remove(tempVoice);
                }
            }
        }

        //上层canvas
        private void LoadRoleModel(GameObject target, object item)
        {
            goModel = GameObject.Instantiate(target);
            goModel.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
            goModel.transform.localPosition = Vector3.zero;
            // The Animator sits on the prefab's first child. Its integer "statue" picks the pose
            // and starts at 0 here.
            animator = goModel.transform.GetChild(0).GetComponent<Animator>();
            animator.SetInteger("statue", 0);
            //大小
            if (arChild[0].remark5 == "1")
            {
                //小上
                modelImage.transform.localScale = Vector3.one * 1.5f;
            }
            else if (arChild[0].remark5 == "2")
            {
                //大下
                goModel.transform.localScale = Vector3.one;
            }
            goModel.transform.Rotate(new Vector3(0, 0, 0));//模型方向无所谓，需要时调整
            //模型动画
            if (arChild[0].remark2 == "1")
            {
                // With remark2 "1" there is no entry animation, so the first step shows at once.
                // Values "2" to "4" delay InitPanel(1) until ModelEnterAnimator ends. Any other
                // value arms neither path, so no step is shown.
                InitPanel(1);//模型显示时候话或步骤应该已经在1

            }
            else if (arChild[0].remark2 == "2")
            {
                //渐显
                enterAnimatorTime = 2f;
                playEnterAnimator = true;
                // Alpha starts at 0, and ModelEnterAnimator2 raises it as the 2 s timer runs down.
                modelImage.color = new Color(1, 1, 1, 0);
            }
            else if (arChild[0].remark2 == "3")
            {
                //上滑
                enterAnimatorTime = 1;
                playEnterAnimator = true;
                // The image starts 1000 units up, and ModelEnterAnimator3 brings it back to 0 over
                // 1 s.
                modelImage.transform.localPosition = new Vector3(0, 1000, 0);
            }
            else if (arChild[0].remark2 == "4")
            {
                //下滑
                enterAnimatorTime = 1;
                playEnterAnimator = true;
                modelImage.transform.localPosition = new Vector3(0, -1000, 0);
            }
            goModel.SetActive(true);
            
        }

        //模型动画
        private void ModelEnterAnimator()
        {
            if (playEnterAnimator)
            {
                enterAnimatorTime -= Time.deltaTime;
                if (enterAnimatorTime > 0)//这样写会最后要留一帧，即0000闪一下再执行后面程序--效果可以接受
                {
                    if (arChild[0].remark2 == "2")
                    {
                        //渐显
                        ModelEnterAnimator2();
                    }
                    else if (arChild[0].remark2 == "3")
                    {
                        //上滑
                        ModelEnterAnimator3();
                    }
                    else if (arChild[0].remark2 == "4")
                    {
                        //下滑
                        ModelEnterAnimator4();
                    }
                }
                else
                {
                    // This hands off from animation to content: step 1 is shown, and goEffect1
                    // from the effect path is hidden.
                    InitPanel(1);//模型显示时候话或步骤应该已经在1//结束动画播出文字
                    playEnterAnimator = false;
                    modelImage.transform.localPosition = new Vector3(0, 0, 0);
                    modelImage.color = new Color(1, 1, 1, 1);
                    goEffect1.SetActive(false);
                }
            }
        }
        //渐显
        private void ModelEnterAnimator2()
        {
            // Example: with 0.5 s left, alpha is 1 - 0.5/2 = 0.75. The divisor 2 matches the fade
            // length set in LoadRoleModel.
            modelImage.color = new Color(1, 1, 1, 1 - (enterAnimatorTime / 2));
        }
        //上滑
        private void ModelEnterAnimator3()
        {
            // Example: with 0.3 s left the image sits at y = 300, and it reaches 0 as the 1 s
            // timer ends.
            modelImage.transform.localPosition = new Vector3(0, (enterAnimatorTime * 1000), 0);
        }
        //下滑
        private void ModelEnterAnimator4()
        {
            modelImage.transform.localPosition = new Vector3(0, -(enterAnimatorTime * 1000), 0);
        }
        //播放特效--演示特效后加载下一步demo
        private void PlayEffect()
        {
            if (isPalyEffect)
            {
                palyEffect -= Time.deltaTime;
                // goEffect2 appears as the model load starts. goEffect1 is hidden only at the end
                // of ModelEnterAnimator.
                if (palyEffect <= 0)
                {
                    isPalyEffect = false;
                    goEffect2.SetActive(true);
                    ResourceUtility.LoadMediaPlayerItem("role/" + arChild[0].remark3, LoadRoleModel, marketMapBox);
                }
            }
        }
        //模型放置及背景显示
        private void SetModel()
        {
            // remark5 "1" hides the background, and LoadRoleModel also scales modelImage by 1.5.
            // "2" shows the background. Other values leave imgBg as the prefab set it.
            if (arChild[0].remark5 == "1")
            {
                imgBg.enabled = false;
            }
            else if (arChild[0].remark5 == "2")
            {
                imgBg.enabled = true;
            }
        }
        //播放文字
        private void InitPanel(int showIndex)
        {
            currentShowIndex = showIndex;
            //结束动画
            if (currentShowIndex >= arChild.Count)// ==去掉，改为>=结束动，会违常导致info为空结束
            {
                DestorySelf();
                return;
            }
            //类型 2指引3，说明
            if (arChild[showIndex].name == "2")
            {
                // The pose depends on the model entry's remark4. With "0", the first talk step
                // gets statue 1 and later steps get statue 2. Any other value gives statue 3 on
                // every talk step.
                animator.SetInteger("statue", 0);
                if (arChild[0].remark4 == "0")
                {
                    if (showIndex == 1)
                    {
                        animator.SetInteger("statue", 1);
                    }
                    else
                    {
                        animator.SetInteger("statue", 2);
                    }
                }
                else
                {
                    animator.SetInteger("statue", 3);
                }

                txtTitle.text = arChild[showIndex].remark2;
                txtDes.text = arChild[showIndex].remark3;
                txtBtnAcount.text = arChild[showIndex].remark5;
                GameEntry.ImageDownLoadHelper.DownLoadImage(arChild[showIndex].remark6, contenImage);
                // A voice name of "0" or empty means no voice, and playVoiceName then keeps its
                // previous value.
                if (arChild[showIndex].remark4 != "0" && arChild[showIndex].remark4!=String.Empty)
                {
                    GameEntry.AudioSourcePlayVoiceManager.PlayVoice(arChild[showIndex].remark4);
                    playVoiceName = arChild[showIndex].remark4;
                }
            }
            else if (arChild[showIndex].name == "3")
            {
                //模型举手,//播放一段提示语音
                txtTitle.text = arChild[showIndex].remark1;
                // Guide steps use a different field layout: title remark1, text remark2, image
                // remark4 and voice remark3. On click, remark6 and remark7 are read as
                // coordinates.
                txtDes.text = arChild[showIndex].remark2;
                txtBtnAcount.text = arChild[showIndex].remark5;
                GameEntry.ImageDownLoadHelper.DownLoadImage(arChild[showIndex].remark4, contenImage);
                animator.SetInteger("statue", 0);
                if(arChild[showIndex].remark3 != "0" && arChild[showIndex].remark3 != String.Empty)
                {
                    GameEntry.AudioSourcePlayVoiceManager.PlayVoice(arChild[showIndex].remark3);
                    playVoiceName = arChild[showIndex].remark3;
                }
            }
        }

        public void OnClickMulBtn()
        {
            if (arChild[currentShowIndex].name == "2")
            {
                //改时机，突然关闭道具声音只能混流状态
                GameEntry.AudioSourcePlayVoiceManager.StopVoice(true);
                currentShowIndex += 1;
                if (currentShowIndex < arChild.Count)// !=去掉，改为<结束动，会违常导致info为空结束
                {
                    InitPanel(currentShowIndex);
                }
                else
                {
                    DestorySelf();
                    return;
                }
            }
            else if (arChild[currentShowIndex].name == "3")
            {
                GameEntry.AudioSourcePlayVoiceManager.StopVoice(true);
                // remark6 and remark7 must parse as integers, or int.Parse throws before any event
                // fires. The point is stored in GameData and then broadcast with
                // GuideNextPointEventArgs.
                StarPoint sp = new StarPoint();
                sp.x = int.Parse(arChild[currentShowIndex].remark6);
                sp.y = int.Parse(arChild[currentShowIndex].remark7);
                GameEntry.GameData.starPoint = sp;
                GameEntry.Event.Fire(GuideNextPointEventArgs.EventId, new GuideNextPointEventArgs(GameEntry.GameData.starPoint));
                GameEntry.AugmentedRealityComponent.SetCurrentSignNull(true);

                //信息流转通知前往，参数：1,所在地和2,物品id
                GameEntry.Event.Fire(MissionOriginEventArgs.EventId, new MissionOriginEventArgs(2, marketMapBox.id));

                // Clicking a guide step always ends the card, so only the first guide entry in
                // arChild is ever shown.
                DestorySelf();
                return;
            }
        }

        //活动结束--一段声音全部播出，并非循环播放
        public void PlayViceEnd(object sender, GameEventArgs e)
        {
            SoundPlayerEndEventArgs ne = e as SoundPlayerEndEventArgs;
            // Auto-advance needs all of these: the card is active, the finished voice is the last
            // one started here, and the current step is a talk step with remark7 "0". Otherwise
            // the user must press the button.
            if (this.gameObject.activeInHierarchy && ne._voicename == playVoiceName && arChild[currentShowIndex].name == "2" && arChild[currentShowIndex].remark7 == "0")
            {
                //自动跳转
                currentShowIndex += 1;
                if (currentShowIndex < arChild.Count)// !=去掉，改为<结束动，会违常导致info为空结束
                {
                    InitPanel(currentShowIndex);
                }
                else
                {
                    DestorySelf();
                }
            }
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

        private void OnDestroy()
        {
            // Matches the Subscribe in InitItemT1001, so the event system stops calling
            // PlayViceEnd on a destroyed card.
            GameEntry.Event.Unsubscribe(SoundPlayerEndEventArgs.EventId, PlayViceEnd);
        }
    }
}
