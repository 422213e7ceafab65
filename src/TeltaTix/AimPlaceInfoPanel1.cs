/*
 * Shows AR annotations for one AimPlaceInfoList. InitItem sorts each arContentList entry by type
 * code 1001 to 1006 into six slots: two text-and-image panels, a world-space model, a world-space
 * video player, a price panel, and a robot model with an effect that plays on demand. It records
 * which slots exist in arcohas, stacks the matching buttons, and builds usPanels, the ordered list
 * of objects to cycle through. Model and video entries reserve a usPanels slot before their
 * objects exist; their loaders later replace that slot by the stored index (modelindex,
 * medioindex). Update runs a timed carousel through usPanels when auto play is on, and a manual
 * toggle delays the next switch by 30 seconds. The panel disables itself when uIThingSignT's
 * object leaves the hierarchy, and OnDisable then hides the world objects it spawned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameFramework;
using System.Globalization;

namespace TeltaTix
{
    public class AimPlaceInfoPanel1 : MonoBehaviour
    {
        private AimPlaceInfoList currentAimGroupInfo;
        /*组件相关*/
        public UIImageItemBase uIThingSignT;
        /*UI相关*/
        public GameObject goMulButton;
        public GameObject goPanel1;
        public GameObject goPanel2;
        public GameObject goPanel3;
        public GameObject goPanel4;
        public GameObject goPanel5;
        public GameObject goPanel6;


        //标记输出的UI
        private int autoNum;
        //总面板集合
        List<GameObject> usPanels;


        /// <summary>
        /// Seconds each item stays visible between carousel switches after the first switch.
        /// </summary>
        private float commonStandTime = 3;
        private float movingStandTime = 5;
        /// <summary>
        /// Countdown to the next carousel switch. It starts at 3, is reset to commonStandTime after
        /// each switch, and is set to 30 by a manual toggle.
        /// </summary>
        private float standLeastTime = 3;
        /*模型展示*/
        /*模型的RawImage*/
        public RawImage modelImage;

        private GameObject goModel;
        /// <summary>
        /// usPanels position reserved for the 1003 model, recorded before the model is loaded.
        /// </summary>
        private int modelindex;
        /*视频*/
        private GameObject goMedio;
        /// <summary>
        /// usPanels position reserved for the 1004 video player, filled later by
        /// LoadRoomMediaPlayer.
        /// </summary>
        int medioindex = 0;

        /*标记集合*/
        private int[] arcohas;
        /*6*/
        private GameObject goAr6Model;
        private GameObject goAr6Effect;
        public GameObject goAr6PlayClick;
        public string strUrl = string.Empty;
        public bool aotuPlay = true;
        /// <summary>
        /// Local y positions for the stacked buttons. The nth present slot takes the nth value, so
        /// the buttons pack with no gaps: if only 1002 and 1004 exist, button 1 goes to y 10 and
        /// button 3 to y -120.
        /// </summary>
        private int[] archorPos = new int[] { 10, -120, -250, -380, -510, -640 };
        //播放的标记
        int index;

        ArContentList ar6ContentList;

        public void InitItem(AimPlaceInfoList capl)
        {
            // The RawImage shows what RenderCameraNo1 renders into its target texture.
            modelImage.texture = GameEntry.entityRenderManager.RenderCameraNo1.targetTexture;
            currentAimGroupInfo = capl;
            // Only the exact string "Y" turns the carousel on.
            aotuPlay = currentAimGroupInfo.autoPlay == "Y";
            // The flags and the usPanels list are created fresh on each call, so slots from a
            // previously loaded group do not carry over.
            arcohas = new int[6];

            usPanels = new List<GameObject>();
            for (int i = 0; i < currentAimGroupInfo.arContentList.Count; i++)
            {
                if (currentAimGroupInfo.arContentList[i].type == "1001")
                {
                    this.goPanel1.transform.GetChild(0).GetComponent<Text>().text = currentAimGroupInfo.arContentList[i].name;
                    this.goPanel1.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = currentAimGroupInfo.arContentList[i].remark1;
                    // For a 1001 entry remark2 is the link OnClickUrl opens; in other types the
                    // remark fields carry other data, such as model offsets and scale.
                    strUrl = currentAimGroupInfo.arContentList[i].remark2;
                    GameEntry.ImageDownLoadHelper.DownLoadImage(currentAimGroupInfo.arContentList[i].image, this.goPanel1.transform.GetChild(2).GetComponent<Image>());
                    arcohas[0] = 1;
                    usPanels.Add(goPanel1);

                }
                else if (currentAimGroupInfo.arContentList[i].type == "1002")
                {
                    this.goPanel2.transform.GetChild(0).GetComponent<Text>().text = currentAimGroupInfo.arContentList[i].name;
                    this.goPanel2.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = currentAimGroupInfo.arContentList[i].remark1;
                    GameEntry.ImageDownLoadHelper.DownLoadImage(currentAimGroupInfo.arContentList[i].image, this.goPanel2.transform.GetChild(2).GetComponent<Image>());
                    arcohas[1] = 1;
                    usPanels.Add(goPanel2);

                }
                else if (currentAimGroupInfo.arContentList[i].type == "1003")
                {
                    arcohas[2] = 1;
                    // The index is taken before Add so the loader can later replace this exact
                    // slot. goModel is normally still null here, so the slot holds null until
                    // LoadModelOnWorld runs, and CloseAllPanel and the carousel skip null entries.
                    modelindex = usPanels.Count;
                    usPanels.Add(goModel);
                    // An empty remark1 disables the caption background Image, but the text is
                    // still set. The caption stays hidden until the model slot is chosen.
                    if (currentAimGroupInfo.arContentList[i].remark1 == string.Empty)
                    {
                        this.goPanel3.transform.GetChild(1).GetComponent<Image>().enabled = false;
                    }
                    this.goPanel3.transform.GetChild(1).gameObject.SetActive(false);
                    this.goPanel3.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = currentAimGroupInfo.arContentList[i].remark1;
                    // The name "girlxiaoyi" selects a fixed role prefab, loaded through a callback
                    // with the entry passed as state. Any other name is loaded straight from the
                    // asset bundle path "market{id}/{name}" and placed at once; for example,
                    // market id 7 and name "car" give "market7/car".
                    if (currentAimGroupInfo.arContentList[i].name == "girlxiaoyi")
                    {
                        ResourceUtility.LoadMediaPlayerItem("role/Role001", LoadModelOnWorld, currentAimGroupInfo.arContentList[i]);
                    }
                    else
                    {
                        GameObject goLoadedModel = AssetBundleLoadModel.Instance.LoadModelByName(string.Format("market{0}/{1}", GameEntry.GameData.aCurrentMarketMap.id, currentAimGroupInfo.arContentList[i].name));
                        LoadModelOnWorld(goLoadedModel, currentAimGroupInfo.arContentList[i]);
                    }
                }
                else if (currentAimGroupInfo.arContentList[i].type == "1004")
                {
                    arcohas[3] = 1;
                    medioindex = usPanels.Count;
                    // Same placeholder pattern as the model: goMedio is usually null here, and
                    // LoadRoomMediaPlayer swaps the real instance in at medioindex.
                    usPanels.Add(goMedio);
                    ResourceUtility.LoadMediaPlayerItem("RoomMeidaPlayer", LoadRoomMediaPlayer, currentAimGroupInfo.arContentList[i]);
                }
                else if (currentAimGroupInfo.arContentList[i].type == "1005")
                {
                    arcohas[4] = 1;
                    GameEntry.ImageDownLoadHelper.DownLoadImage(currentAimGroupInfo.arContentList[i].image, this.goPanel5.transform.GetChild(3).GetComponent<Image>());
                    this.goPanel5.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = currentAimGroupInfo.arContentList[i].remark1;
                    // remark2 and remark3 are shown as prices with a leading ￥ sign, and remark1
                    // is the description text.
                    this.goPanel5.transform.GetChild(1).GetComponent<Text>().text = string.Format("￥{0}", currentAimGroupInfo.arContentList[i].remark2);
                    this.goPanel5.transform.GetChild(0).GetComponent<Text>().text = string.Format("￥{0}", currentAimGroupInfo.arContentList[i].remark3);
                    usPanels.Add(goPanel5);
                    Debug.Log("1005----------------------------------------------");
                }
                else if (currentAimGroupInfo.arContentList[i].type == "1006")
                {
                    arcohas[5] = 1;
                    ar6ContentList = currentAimGroupInfo.arContentList[i];
                    // This local variable hides the field of the same name. The field itself is
                    // set inside LoadAr6ModelOnWorld, and so is goAr6Effect.
                    GameObject goAr6Model = AssetBundleLoadModel.Instance.LoadModelByName(string.Format("market{0}/{1}", GameEntry.GameData.aCurrentMarketMap.id, currentAimGroupInfo.arContentList[i].name));
                    LoadAr6ModelOnWorld(goAr6Model, currentAimGroupInfo.arContentList[i]);
                    // remark1 names the effect asset, taken from the same market folder as the
                    // model.
                    GameObject goAr6Effect = AssetBundleLoadModel.Instance.LoadModelByName(string.Format("market{0}/{1}", GameEntry.GameData.aCurrentMarketMap.id, currentAimGroupInfo.arContentList[i].remark1));
                    LoadAr6EffectOnWorld(goAr6Effect, currentAimGroupInfo.arContentList[i]);
                    // Panel 6 enters the carousel, but the robot model and effect are shown only
                    // by OnClickAr6Play.
                    usPanels.Add(goPanel6);
                }
            }
            //aotuNUm最后的界限，留个显示
            int aotuNUm = 0;
            // Child i of goMulButton is the button for type 1001+i. Present buttons move to the
            // next free archorPos value and absent ones are hidden, so goMulButton needs at least
            // six children.
            for (int i = 0; i < archorPos.Length; i++)
            {
                if (arcohas[i] == 1)
                {
                    goMulButton.transform.GetChild(i).localPosition = new Vector3(10, archorPos[aotuNUm], 0);
                    goMulButton.transform.GetChild(i).gameObject.SetActive(true);
                    aotuNUm++;
                }
                else
                {
                    goMulButton.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            autoNum = aotuNUm;

            //获取第一个存在Panel并SetActive
            for (int i = 0; i < archorPos.Length; i++)
            {
                if (arcohas[i] == 1)
                {
                    if (i == 0)
                    {
                        goPanel1.SetActive(true);
                    }
                    else if (i == 1)
                    {
                        goPanel2.SetActive(true);
                    }
                    else if (i == 2)
                    {
                        goPanel3.SetActive(true);
                    }
                    else if (i == 3)
                    {
                        goPanel4.SetActive(true);
                    }
                    else if (i == 4)
                    {
                        goPanel5.SetActive(true);
                    }
                    else if (i == 5)
                    {
                        goPanel6.SetActive(true);
                    }
                    break;
                }

            }
            // With a single content item there is nothing to switch between, so the button column
            // is hidden.
            if (usPanels.Count == 1)
            {
                goMulButton.SetActive(false);
            }
        }

        private void Update()
        {
            // The carousel advances first. Then, once the tracked sign's object is inactive in the
            // hierarchy, this panel deactivates itself, which runs OnDisable's cleanup.
            UpdateAndCheckPlay();

            if (!this.uIThingSignT.gameObject.activeInHierarchy)
            {
                this.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 模型加载回调函数
        /// </summary>
        /// <param name="target"></param>
        public void LoadModel(GameObject target)
        {
            // Places a loaded model under the raw-model parent at the origin with unit scale.
            if (target != null)
            {
                goModel = Instantiate(target) as GameObject;
                goModel.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
                goModel.transform.localPosition = Vector3.zero;
                goModel.transform.localScale = Vector3.one;
                goModel.transform.Rotate(new Vector3(0, 0, 0));
                goModel.SetActive(true);

            }
        }

        /// <summary>
        /// 模型显示
        /// </summary>
        /// <param name="target"></param>
        /// <param name="list"></param>
        public void LoadModelOnWorld(GameObject target, ArContentList list)
        {
            // InitItem calls this ArContentList overload directly for models loaded from asset
            // bundles.
            if (target != null)
            {
                // Offsets start at 0 and scale at 1, but TryParse writes 0 when parsing fails. So
                // an empty or unparsable remark2 to remark4 gives a 0 offset, and a non-empty but
                // unparsable remark5 gives scale 0. For example, remark2 "0.5", remark3 "" and
                // remark4 "1" give the offset (0.5, 0, 1).
                float x = 0, y = 0, z = 0, scle = 1;

                float.TryParse(list.remark2.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out x);
                float.TryParse(list.remark3.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out y);
                float.TryParse(list.remark4.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out z);
                if (list.remark5.Trim() != string.Empty)
                {
                    float.TryParse(list.remark5.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out scle);
                }
                var temp = new Vector3(x, y, z);
                goModel = Instantiate(target) as GameObject;
                goModel.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
                // The offset is added in world units to the position of the sign's parent
                // transform.
                goModel.transform.position = this.uIThingSignT.GetFatherTransformPositiom().position + temp;
                goModel.transform.localScale = Vector3.one * scle;
                // arKitAngle goes through int.Parse, so an empty or non-integer angle throws here
                // before the model is stored in usPanels.
                goModel.transform.Rotate(new Vector3(0, int.Parse(currentAimGroupInfo.arKitAngle), 0));
                goModel.AddComponent<ArModelRotateBySelf>();
                //把usPanel里原有的删掉
                this.usPanels.RemoveAt(modelindex);
                this.usPanels.Insert(modelindex, goModel);
                //zhuqian是点云，添加点云的那种移动效果
                if (goModel.name == "zhuqian(Clone)" && goModel.GetComponent<LongMove>() == null)
                {
                    goModel.AddComponent<LongMove>();
                }

                // The model is created hidden; the carousel, Toggle3, or UpdateAndCheckPlay shows
                // it.
                goModel.SetActive(false);
            }
        }

        /// <summary>
        /// 模型加载回调，加载后在世界中显示
        /// </summary>
        /// <param name="target"></param>
        /// <param name="obj"></param>
        public void LoadModelOnWorld(GameObject target, object obj)
        {
            // Callback form used for the role prefab. It places the model the same way but applies
            // no arKitAngle rotation and adds no ArModelRotateBySelf or LongMove. obj must be an
            // ArContentList, because as gives null otherwise and reading remark2 then throws.
            if (target != null)
            {
                ArContentList list = obj as ArContentList;
                float x = 0, y = 0, z = 0, scle = 1;

                float.TryParse(list.remark2.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out x);
                float.TryParse(list.remark3.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out y);
                float.TryParse(list.remark4.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out z);
                if (list.remark5.Trim() != string.Empty)
                {
                    float.TryParse(list.remark5.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out scle);
                }
                var temp = new Vector3(x, y, z);
                goModel = Instantiate(target) as GameObject;
                goModel.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
                goModel.transform.position = this.uIThingSignT.GetFatherTransformPositiom().position + temp;
                goModel.transform.localScale = Vector3.one * scle;
                goModel.transform.Rotate(new Vector3(0, 0, 0));
                //把usPanel里原有的删掉
                this.usPanels.RemoveAt(modelindex);
                this.usPanels.Insert(modelindex, goModel);
                goModel.SetActive(false);
            }
        }

        /// <summary>
        /// 视频播放器
        /// </summary>
        /// <param name="target"></param>
        /// <param name="item"></param>
        public void LoadRoomMediaPlayer(GameObject target, object item)
        {
            // A direct cast, so state that is not an ArContentList throws InvalidCastException.
            ArContentList art = (ArContentList)item;
            goMedio = Instantiate(target) as GameObject;
            goMedio.GetComponent<CheckSignAndShow>().showLenth = 100;
            // The video file name goes on the MediaPlayerCtrl in child 0 of the instantiated
            // prefab.
            goMedio.transform.GetChild(0).GetComponent<MediaPlayerCtrl>().m_strFileName = art.movie;

            goMedio.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
            // Android offsets by the gyro fields. Other platforms use the arKit fields and also
            // lower the player by 2 units, so arKitPos (1, 3, 0) gives the sign position plus (1,
            // 1, 0). float.Parse throws on empty or malformed values.
            if (GameConfig.plantform == PlantForm.android)
            {
                goMedio.transform.position = this.uIThingSignT.GetFatherTransformPositiom().position + new Vector3(float.Parse(currentAimGroupInfo.gyroPosX, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.gyroPosY, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.gyroPosZ, CultureInfo.InvariantCulture));
            }
            else
            {
                goMedio.transform.position = this.uIThingSignT.GetFatherTransformPositiom().position - new Vector3(0, 2, 0) + new Vector3(float.Parse(currentAimGroupInfo.arKitPosX, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosY, CultureInfo.InvariantCulture), float.Parse(currentAimGroupInfo.arKitPosZ, CultureInfo.InvariantCulture));
            }
            // Fixed doubled scale, followed by the same arKitAngle turn as the model.
            goMedio.transform.localScale = Vector3.one * 2;
            goMedio.transform.Rotate(new Vector3(0, int.Parse(currentAimGroupInfo.arKitAngle), 0));
            //把usPanel里原有的删掉
            this.usPanels.RemoveAt(medioindex);
            this.usPanels.Insert(medioindex, goMedio);
            goMedio.SetActive(false);
        }

        /// <summary>
        /// 更改是否自动播放状态
        /// </summary>
        /// <param name="tog"></param>
        public void OnClickToggle(Toggle tog)
        {
            // Everything is hidden first, so switching a toggle off leaves nothing shown. Toggle3
            // and Toggle4 act only once their world object has loaded.
            CloseAllPanel();
            if (tog.name == "Toggle1")
            {
                goPanel1.SetActive(tog.isOn);
            }
            if (tog.name == "Toggle2")
            {
                goPanel2.SetActive(tog.isOn);
            }
            if (tog.name == "Toggle3" && goModel != null)
            {
                goModel.SetActive(tog.isOn);
                // Child 1 of panel 3 is the model caption prepared in InitItem, shown together
                // with the model.
                goPanel3.transform.GetChild(1).gameObject.SetActive(tog.isOn);
            }
            if (tog.name == "Toggle4" && goMedio != null)
            {
                goMedio.SetActive(tog.isOn);
            }
            if (tog.name == "Toggle5")
            {
                goPanel5.SetActive(tog.isOn);
            }
            if (tog.name == "Toggle6")
            {
                goPanel6.SetActive(tog.isOn);
            }
            tog.transform.GetChild(3).gameObject.SetActive(tog.isOn);
            // Any manual choice gives 30 seconds before the carousel takes over again.
            standLeastTime = 30;
        }

        public void OnClickUrl()
        {
            // The IsNullOrEmpty test runs first so that Trim is never called on null, and
            // whitespace-only links are ignored.
            if (!string.IsNullOrEmpty(strUrl) && strUrl.Trim() != string.Empty)
            {
                Application.OpenURL(strUrl);
            }
        }

        /// <summary>
        /// 播放Ar6AR机器人播放动画
        /// </summary>
        public void OnClickAr6Play()
        {
            // Runs the robot for 5 seconds. The play button is hidden during the run, which keeps
            // the user from starting overlapping runs.
            StartCoroutine(Ar6PlayModelEffect(5));
        }

        /// <summary>
        /// 播放AR机器人动画
        /// </summary>
        /// <param name="animatorTime"></param>
        /// <returns></returns>
        IEnumerator Ar6PlayModelEffect(float animatorTime)
        {
            // Both objects must have loaded: a 1006 entry whose model or effect asset came back
            // null leaves the field null and throws here.
            goAr6Model.SetActive(true);
            goAr6Effect.SetActive(true);
            goAr6PlayClick.SetActive(false);
            yield return new WaitForSeconds(animatorTime);
            goAr6Model.SetActive(false);
            goAr6Effect.SetActive(false);
            goAr6PlayClick.SetActive(true);
        }

        /// <summary>
        /// 模型显示
        /// </summary>
        /// <param name="target"></param>
        /// <param name="list"></param>
        public void LoadAr6ModelOnWorld(GameObject target, ArContentList list)
        {
            if (target != null)
            {
                float x = 0, y = 0, z = 0, scle = 1;
                // These starting values are always overwritten by the TryParse calls below, so
                // forward, left and waittime come entirely from remark6 to remark8, and a missing
                // or unparsable one yields 0.
                float forward = 0, left = 0.5f, waittime = 1;
                float.TryParse(list.remark2.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out x);
                float.TryParse(list.remark3.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out y);
                float.TryParse(list.remark4.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out z);
                if (list.remark5.Trim() != string.Empty)
                {
                    float.TryParse(list.remark5.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out scle);
                }
                float.TryParse(list.remark6.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out forward);
                float.TryParse(list.remark7.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out left);
                float.TryParse(list.remark8.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out waittime);
                var temp = new Vector3(x, y, z);
                goAr6Model = Instantiate(target) as GameObject;
                goAr6Model.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
                goAr6Model.transform.position = this.uIThingSignT.GetFatherTransformPositiom().position + temp;
                goAr6Model.transform.localScale = Vector3.one * scle;
                goAr6Model.transform.Rotate(new Vector3(0, 0, 0));
                // The component is added once, at load time, and drives the robot's movement with
                // these speeds and wait time.
                ModelSimpleMode modelSimpleMode = goAr6Model.AddComponent<ModelSimpleMode>();
                modelSimpleMode.movespeedfront = forward;
                modelSimpleMode.movespeedleft = left;
                modelSimpleMode.waittime = waittime;
                goAr6Model.SetActive(false);
            }

        }

        /// <summary>
        /// 特效播放
        /// </summary>
        /// <param name="target"></param>
        /// <param name="list"></param>
        public void LoadAr6EffectOnWorld(GameObject target, ArContentList list)
        {
            // Uses the same remark2 to remark5 offset and scale as the robot model, so the effect
            // starts at the robot's position.
            if (target != null)
            {
                float x = 0, y = 0, z = 0, scle = 1;

                float.TryParse(list.remark2.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out x);
                float.TryParse(list.remark3.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out y);
                float.TryParse(list.remark4.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out z);
                if (list.remark5.Trim() != string.Empty)
                {
                    float.TryParse(list.remark5.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out scle);
                }
                var temp = new Vector3(x, y, z);
                goAr6Effect = Instantiate(target) as GameObject;
                goAr6Effect.transform.SetParent(GameEntityCompment.Instances.tempSignParent.transform);
                goAr6Effect.transform.position = this.uIThingSignT.GetFatherTransformPositiom().position + temp;
                goAr6Effect.transform.localScale = Vector3.one * scle;
                goAr6Effect.transform.Rotate(new Vector3(0, 0, 0));
                goAr6Effect.SetActive(false);
            }
        }


        /// <summary>
        /// 是否自动播放
        /// </summary>
        public void UpdateAndCheckPlay()
        {
            // With one or fewer slots auto play is cleared, but this frame's countdown still runs.
            // Each time the countdown drops below zero it resets to commonStandTime, hides
            // everything, shows usPanels[index], and advances the index with wraparound. For
            // [panel1, model, panel5], the first switch after 3 seconds shows panel1, then the
            // model, then panel5, then panel1 again.
            if (aotuPlay)
            {
                if (this.autoNum <= 1)
                {
                    this.aotuPlay = false;
                }
                standLeastTime -= Time.deltaTime;
                if (standLeastTime < 0)
                {
                    standLeastTime = commonStandTime;
                    CloseAllPanel();
                    if (usPanels[index] == goPanel4)
                    {
                        goMedio.SetActive(true);
                    }
                    else
                    {
                        // A slot whose model or video has not loaded yet is still null; it shows
                        // nothing but still uses up a turn.
                        if (usPanels[index] != null)
                        {
                            usPanels[index].SetActive(true);
                        }
                    }
                    index++;
                    if (index == usPanels.Count)
                    {
                        index = 0;
                    }
                    // The model is switched on whenever panel 3 is active. In the non-auto branch
                    // this check runs on every frame.
                    if (goModel != null && goPanel3.activeInHierarchy)
                    {
                        goModel.SetActive(true);
                    }
                }
            }
            else
            {
                if (goModel != null && goPanel3.activeInHierarchy)
                {
                    goModel.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 关闭所有的Panel
        /// </summary>
        private void CloseAllPanel()
        {
            // Hides every usPanels entry, including the world model and video, and then the model
            // caption.
            for (int i = 0; i < usPanels.Count; i++)
            {
                if (usPanels[i] != null)
                {
                    usPanels[i].SetActive(false);
                }
            }
            goPanel3.transform.GetChild(1).gameObject.SetActive(false);
        }

        /// <summary>
        /// 销毁标注
        /// </summary>
        private void OnDisable()
        {
            // The model is hidden only while the UI instance root is still active in the
            // hierarchy.
            if (goModel != null && GameEntry.UI.GetInstanceRoot().gameObject.activeInHierarchy)
            {
                goModel.SetActive(false);
                goPanel3.transform.GetChild(1).gameObject.SetActive(false);
            }
            if (goMedio != null)
            {
                goMedio.SetActive(false);
            }
            if (goAr6Model != null)
            {
                goAr6Model.SetActive(false);
            }
            if (goAr6Effect != null)
            {
                goAr6Effect.SetActive(false);
            }
            // The play button is restored so the robot can be started again after re-enabling.
            goAr6PlayClick.SetActive(true);
        }

        /// <summary>
        /// 如果只有一个标注就把小黄点去掉
        /// </summary>
        private void OnEnable()
        {
            // With a single item the button column is hidden, so that item is shown directly when
            // the panel is re-enabled.
            if (usPanels != null && usPanels.Count == 1)
            {
                usPanels[0].SetActive(true);

            }
        }



    }
}
