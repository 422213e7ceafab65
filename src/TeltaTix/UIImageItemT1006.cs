/*
 * Runs a quiz-style AR sign item. A role model rendered to a texture plays an optional entrance,
 * then the panel steps through group "2" question entries and ends on a group "3" closing entry.
 * InitItem sorts the content into arChild, applies settings from arChild[0] and requests the
 * model. LoadRoleModel then either shows question 1 at once or arms the entrance animation. Update
 * drives that animation and the two-second pause after each answer, and both call InitPanel with
 * the next index. Correct answers raise questionScore, which is reported when the sequence ends,
 * and DestorySelf drops the event subscription taken in InitItem.
 */
using System.Collections.Generic;
using GameFramework.Event;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    public class UIImageItemT1006 : UIImageItemBase
    {
        //传递的数据
        [HideInInspector]
        private mapSignCommon mapSCommon;

        private AimPlaceInfoList marketMapBox;
        private ArContentList arContent;
        /// <summary>
        /// After RangeArChild, index 0 is the group "1" config entry. The group "2" questions
        /// follow in ascending remark1 order, then the group "3" closing entries.
        /// </summary>
        private List<ArContentList> arChild = new List<ArContentList>();

        public Image imgBg;
        public RawImage modelImage;

        public Text txtTitle;

        public Text txtDes;

        public Image contentImage1;

        public Image contentImage2;

        public Text txtBtnAcount;

        private GameObject goModel;

        public GameObject goOptionParent;

        /// <summary>
        /// Set from a group "2" entry's remark4 when it is neither "0" nor empty. A later question
        /// without a voice keeps the previous name.
        /// </summary>
        private string playVoiceName = string.Empty;
        /// <summary>
        /// 当前问题索引
        /// </summary>
        private int currentShowIndex = 0;
        /// <summary>
        /// 模型进入动画时间
        /// </summary>
        private float enterAnimatorTime = 0;
        /// <summary>
        /// 是否播放模型进入动画
        /// </summary>
        private bool playEnterAnimator = false;
        /// <summary>
        /// 是否播放下一题
        /// </summary>
        private bool playerWaitNextQuestion = false;
        /// <summary>
        /// 下一题倒计时
        /// </summary>
        private float playerWaitNextQuestionTime = 2f;
        /// <summary>
        /// 模型上墙得分
        /// </summary>
        private int questionScore = 0;
        public void InitItem(AimPlaceInfoList mmb, mapSignCommon sc, ArContentList arc)
        {
            marketMapBox = mmb;
            mapSCommon = sc;
            arContent = arc;
            // Paired with the Unsubscribe in DestorySelf.
            GameEntry.Event.Subscribe(SoundPlayerEndEventArgs.EventId,PlayViceEnd);
            modelImage.texture = GameEntry.entityRenderManager.RenderCameraNo1.targetTexture;
            // Clears any model left under the shared parent before this item's model is placed
            // there.
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
            // RangeArChild must come first, because SetModel and the load path both read
            // arChild[0]. At least one entry must therefore exist.
            RangeArChild();
            SetModel();
            // LoadRoleModel is passed as the callback that receives the loaded object. The path is
            // "role/" plus remark3 of the config entry.
            ResourceUtility.LoadMediaPlayerItem("role/"+arChild[0].remark3,LoadRoleModel,marketMapBox);            
            GameEntry.AudioSourcePlayVoiceManager.PlayVoice(arContent.voice);
        }

        private void Update()
        {
            //1.播放出场动画
            ModelEnterAnimator();
            //2.点击选项后播放对错 倒计时后自动跳入下一题
            WaitAndStartNextQuestion();
        }

        private void RangeArChild()
        {
            List<ArContentList> arChildParent = new List<ArContentList>();

            for (int i = 0; i < marketMapBox.arContentList.Count; i++)
            {
                
                // Group "1" entries go to the front (with several, the last one ends up first) and
                // group "3" entries are appended. Group "2" entries are held back to be placed
                // between them.
                if (marketMapBox.arContentList[i].groupId == "1")
                {
                    arChild.Insert(0, marketMapBox.arContentList[i]);
                }
                else if (marketMapBox.arContentList[i].groupId == "2")
                {
                    arChildParent.Add(marketMapBox.arContentList[i]);
                }
                else if (marketMapBox.arContentList[i].groupId == "3")
                {
                    arChild.Add(marketMapBox.arContentList[i]);
                }
            }

            // Each pass takes the largest remark1 and inserts it at index 1, pushing earlier picks
            // right. Config A, closing Z and questions with remark1 5, 2, 9 give [A, Z], then [A,
            // 9, Z], [A, 5, 9, Z] and [A, 2, 5, 9, Z]. Inserting at 1 needs arChild to already
            // hold an entry.
            while (arChildParent.Count > 0)
            {
                if (arChildParent.Count == 1)
                {
                    arChild.Insert(1, arChildParent[0]);
                    arChildParent.Remove(arChildParent[0]);
                }
                else
                {
                    var maxItem = arChildParent[0];
                    for (int i = 1; i < arChildParent.Count; i++)
                    {
                        // int.Parse throws a FormatException for a non-integer remark1 once two or
                        // more questions are compared.
                        if (int.Parse(maxItem.remark1) < int.Parse(arChildParent[i].remark1))
                        {
                            maxItem = arChildParent[i];
                        }
                    }
                    arChild.Insert(1, maxItem);
                    arChildParent.Remove(maxItem);
                }
            }
        }

        private void LoadEffect(GameObject target, object item)
        {
       
        }

        private void LoadRoleModel(GameObject target, object item)
        {
            goModel = GameObject.Instantiate<GameObject>(target);
            goModel.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
            goModel.transform.localPosition = Vector3.zero;
            // The config entry's remark5 also picks the background in SetModel. "1" gives a 1.5x
            // model with no background, and "2" gives a 1x model with the background. Other values
            // keep the prefab's scale.
            if (arChild[0].remark5 == "1")
            {
                goModel.transform.localScale = Vector3.one*1.5f;
            }else if (arChild[0].remark5 == "2")
            {
                goModel.transform.localScale = Vector3.one;
            }
            goModel.transform.Rotate(new Vector3(0, 0, 0));
            // remark2 picks the entrance. "1" shows the first question now, "2" fades in over 2 s
            // from alpha 0, "3" slides down from y 1000 over 1 s, and "4" slides up from y -1000
            // over 1 s. Any other value arms nothing and calls no InitPanel here.
            if (arChild[0].remark2 == "1")
            {
                //无动画模式
                InitPanel(1);
            }else if (arChild[0].remark2 == "2")
            {
                //渐入
                enterAnimatorTime = 2f;
                playEnterAnimator = true;
                
                modelImage.color = new Color(1,1,1,0);
            }
            else if (arChild[0].remark2 == "3")
            {
                //从上至下
                enterAnimatorTime = 1f;
                playEnterAnimator = true;
                modelImage.transform.localPosition = new Vector3(0,1000,0);
            }
            else if (arChild[0].remark2 == "4")
            {
                //从下至上
                enterAnimatorTime = 1f;
                playEnterAnimator = true;
                modelImage.transform.localPosition = new Vector3(0,-1000,0);
            }

            goModel.SetActive(true);

        }

        private void ModelEnterAnimator()
        {
            if (playEnterAnimator)
            {
                // The timer counts down. Once it reaches zero or below, the else branch snaps the
                // image to its final position and full opacity and shows the first question.
                enterAnimatorTime -= Time.deltaTime;
                if (enterAnimatorTime > 0f)
                {
                    if (arChild[0].remark2 == "2")
                    {
                        ModelEnterAnimator2();
                    }else if (arChild[0].remark2 == "3")
                    {
                        ModelEnterAnimator3();
                    }else if (arChild[0].remark2 == "4")
                    {
                        ModelEnterAnimator4();
                    }
                }
                else
                {
                    //强制归位显示
                    InitPanel(1);
                    playEnterAnimator = false;
                    modelImage.transform.localPosition = new Vector3(0,0,0);
                    modelImage.color = new Color(1,1,1,1);
                }
            }
        }

        private void ModelEnterAnimator2()
        {
            // Alpha rises as time drains: with 1.5 s left it is 1 - 0.75 = 0.25.
            modelImage.color = new Color(1,1,1,1-enterAnimatorTime/2f);
        }

        private void ModelEnterAnimator3()
        {
            // The offset is 1000 per remaining second, so with 0.4 s left the image sits at y 400.
            modelImage.transform.localPosition = new Vector3(0,enterAnimatorTime*1000f,0);
        }

        private void ModelEnterAnimator4()
        {
            modelImage.transform.localPosition = new Vector3(0,-enterAnimatorTime*1000f,0);
        }
        private void SetModel()
        {
            if (arChild[0].remark5 == "1")
            {
                imgBg.enabled = false;
            }else if (arChild[0].remark5 == "2")
            {
                imgBg.enabled = true;
            }
        }
        /// <summary>
        /// 进入下一个界面
        /// </summary>
        /// <param name="showIndex"></param>
        private void InitPanel(int showIndex)
        {
            // Index 0 is the config entry, so the quiz starts at 1. An index past the end reports
            // the score with mission event code 4 and tears down.
            currentShowIndex = showIndex;
            if (currentShowIndex>=arChild.Count)
            {
                GameEntry.Event.Fire(MissionOriginEventArgs.EventId,new MissionOriginEventArgs(4,questionScore.ToString()));
                DestorySelf();
                return;
            }
            if (arChild[showIndex].groupId == "2")
            {
            
                txtTitle.text = arChild[showIndex].remark2;
                txtDes.text = arChild[showIndex].remark3;
                GameEntry.ImageDownLoadHelper.DownLoadImage("UISignImage/"+arChild[showIndex].remark5,contentImage1);
                GameEntry.ImageDownLoadHelper.DownLoadImage("UISignImage/"+arChild[showIndex].remark6,contentImage2);
                // Option i is child i of goOptionParent, with its image at child 1/child 0 and its
                // label at child 2. The fields pair up per option as remark7/remark8,
                // remark9/remark10, image/url and voice/movie.
                GameEntry.ImageDownLoadHelper.DownLoadImage(arChild[showIndex].remark7,goOptionParent.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Image>());
                goOptionParent.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = arChild[showIndex].remark8;
                GameEntry.ImageDownLoadHelper.DownLoadImage(arChild[showIndex].remark9,goOptionParent.transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<Image>());
                goOptionParent.transform.GetChild(1).GetChild(2).GetComponent<Text>().text = arChild[showIndex].remark10;
                GameEntry.ImageDownLoadHelper.DownLoadImage(arChild[showIndex].image,goOptionParent.transform.GetChild(2).GetChild(1).GetChild(0).GetComponent<Image>());
                goOptionParent.transform.GetChild(2).GetChild(2).GetComponent<Text>().text = arChild[showIndex].url;
                GameEntry.ImageDownLoadHelper.DownLoadImage(arChild[showIndex].voice,goOptionParent.transform.GetChild(3).GetChild(1).GetChild(0).GetComponent<Image>());
                goOptionParent.transform.GetChild(3).GetChild(2).GetComponent<Text>().text = arChild[showIndex].movie;
                
                if (arChild[showIndex].remark4!="0"&&arChild[showIndex].remark4!=string.Empty)
                {
                    playVoiceName = arChild[showIndex].remark4;
                }
            }else if (arChild[showIndex].groupId == "3")
            { 
                // Reaching the closing entry here reports the score, tears down and stops the
                // voice. It then opens Tips10Form with remark2 as image, remark7 as title, remark3
                // as button text and remark4/remark5 as position, and fires code 2 with the box
                // id.
                GameEntry.Event.Fire(MissionOriginEventArgs.EventId,new MissionOriginEventArgs(4,questionScore.ToString()));
                DestorySelf();
                GameEntry.AudioSourcePlayVoiceManager.StopVoice(true);
                TipsGuideNextParams tnp = new TipsGuideNextParams();
                tnp.imagename = arChild[showIndex].remark2;
                tnp.title = arChild[showIndex].remark7;
                tnp.btnText = arChild[showIndex].remark3;
            
                    tnp.posx = arChild[showIndex].remark4;
                    tnp.posy = arChild[showIndex].remark5;
                
                
                GameEntry.UI.OpenUIForm(UIFormId.Tips10Form,tnp);
                GameEntry.Event.Fire(MissionOriginEventArgs.EventId,new MissionOriginEventArgs(2,marketMapBox.id));
            }
        }
        /// <summary>
        /// 跳转下一个界面
        /// </summary>
        public void OnClickMulBtn()
        {
            // A question entry advances to the next panel. Past the end it tears down and fires
            // code 2 without the score event.
            if (arChild[currentShowIndex].groupId == "2")
            {
                currentShowIndex++;
                if (currentShowIndex<arChild.Count)
                {
                    InitPanel(currentShowIndex);
                }
                else
                {
                    DestorySelf();
                    GameEntry.Event.Fire(MissionOriginEventArgs.EventId,new MissionOriginEventArgs(2,marketMapBox.id));
                }
                
            }else if (arChild[currentShowIndex].groupId == "3")
            {
                StarPoint sp = new StarPoint();
                // remark6 and remark7 must parse as integers. They become the star point stored in
                // GameData and broadcast through GuideNextPointEventArgs.
                sp.x = int.Parse(arChild[currentShowIndex].remark6);
                sp.y = int.Parse(arChild[currentShowIndex].remark7);
                GameEntry.GameData.starPoint = sp;
                GameEntry.Event.Fire(GuideNextPointEventArgs.EventId,new GuideNextPointEventArgs(GameEntry.GameData.starPoint));
                GameEntry.AugmentedRealityComponent.SetCurrentSignNull(true);
                DestorySelf();
            }
        }

        public void OnClickOpetionClick(GameObject go)
        {
            // Clicks are ignored during the pause after an answer, so each question takes one
            // answer.
            if (playerWaitNextQuestion)
            {
                return;
            }
            

            // option1 to option4 match model "1" to "4", and any other name counts as wrong.
            bool isTrue = false;
            if (go.name == "option1")
            {
                if (arChild[currentShowIndex].model == "1")
                {
                    isTrue = true;
                }
            }else if (go.name == "option2")
            {
                if (arChild[currentShowIndex].model == "2")
                {
                    isTrue = true;
                }
            }else if (go.name == "option3")
            {
                if (arChild[currentShowIndex].model == "3")
                {
                    isTrue = true;
                }
            }else if (go.name == "option4")
            {
                if (arChild[currentShowIndex].model == "4")
                {
                    isTrue = true;
                }
            }

            if (isTrue)
            {
                // An option's child 3 is its correct marker and child 4 its wrong marker.
                go.transform.GetChild(3).gameObject.SetActive(true);
                questionScore++;
            }
            else
            {
                go.transform.GetChild(4).gameObject.SetActive(true);
                // A wrong answer also marks the correct option. With model "3" and option1
                // clicked, option1's child 4 and option3's child 3 turn on.
                goOptionParent.transform.GetChild(int.Parse(arChild[currentShowIndex].model)-1).GetChild(3).gameObject.SetActive(true);
            }
            //播放完成后显示文案 倒计时后自动选取下一题
            currentShowIndex++;
            // The index advances now, so WaitAndStartNextQuestion only passes it to InitPanel once
            // the 2 s run out.
            playerWaitNextQuestion = true;
            playerWaitNextQuestionTime = 2;
        }
        /// <summary>
        /// 语音播放结束
        /// </summary>
        public void PlayViceEnd(object sender,GameEventArgs e)
        {
            SoundPlayerEndEventArgs ee = e as SoundPlayerEndEventArgs;
        }
        /// <summary>
        /// 等待2s开始进入下一题
        /// </summary>
        private void WaitAndStartNextQuestion()
        {
            if (playerWaitNextQuestion)
            {
                playerWaitNextQuestionTime -= Time.deltaTime;
                // Clears both markers on the four options before the next panel is built, so marks
                // from the answered question do not carry over. goOptionParent needs at least four
                // children, each with at least five children.
                if (playerWaitNextQuestionTime<0)
                {
                    //提前关闭选项展示
                    for (int i = 0; i < 4; i++)
                    {
                        goOptionParent.transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
                        goOptionParent.transform.GetChild(i).GetChild(4).gameObject.SetActive(false);
                    }
                    playerWaitNextQuestion = false;
                    InitPanel(currentShowIndex);
                }
            }
        }
        private void DestorySelf()
        {
            // Removes the subscription added in InitItem before the item is torn down.
            GameEntry.Event.Unsubscribe(SoundPlayerEndEventArgs.EventId,PlayViceEnd);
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
