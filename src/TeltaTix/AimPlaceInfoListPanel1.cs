/*
 * Fills a multi-content display from one AimGroupInfo. Each entry of its aimPlaceInfoList is
 * routed by its type string: "1" and "2" fill the text-and-image panels 1 and 2, "3" loads a model
 * into the scene that feeds the RawImage, and "4" sets the video file of panel 4. Only the first
 * item of each entry's arContentList is used. Toggle handlers later show or hide each panel, and
 * the video toggle also plays or pauses the player. InitItem must run first so that the panels
 * hold content before the toggles are used.
 */
using UnityEngine;
using UnityEngine.UI;
using GameFramework;

namespace TeltaTix
{
    /// <summary>
    /// 多个群展示面板
    /// </summary>
    public class AimPlaceInfoListPanel1 : MonoBehaviour
    {
        /// <summary>
        /// Set by InitItem and read only during that call.
        /// </summary>
        private AimGroupInfo currentAimGroupInfo;
        /*组件相关*/
        public UIThingSignT1 uIThingSignT;
        /*UI相关*/
        public GameObject goMulButton;
        public GameObject goPanel1;
        public GameObject goPanel2;
        public GameObject goPanel3;
        public GameObject goPanel4;
        /*模型展示*/
        /*模型的RawImage*/
        public RawImage modelImage;

        /// <summary>
        /// Model instance for a type "3" entry; LoadModel destroys the old one first, so only one
        /// lives under the raw-model parent.
        /// </summary>
        private GameObject goModel;


        public string strUrl = string.Empty;

        private void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        //主面板小药丸点击了
        public void InitItem(AimGroupInfo capl)
        {
            // The RawImage shows whatever RenderCameraNo1 draws into its target texture, which is
            // where a model loaded by LoadModel is seen.
            modelImage.texture = GameEntry.entityRenderManager.RenderCameraNo1.targetTexture;
            currentAimGroupInfo = capl;
            // If two entries share a type, the later one overwrites the text and image set by the
            // earlier one. Entries of any other type, or with an empty arContentList, are skipped.
            for (int i = 0; i < currentAimGroupInfo.aimPlaceInfoList.Count; i++)
            {
                if (currentAimGroupInfo.aimPlaceInfoList[i].type == "1")
                {
                    if (currentAimGroupInfo.aimPlaceInfoList[i].arContentList.Count > 0)
                    {
                        // This code relies on a fixed child order: child 0 is the title Text, the
                        // first child of child 1 is the body Text, and child 2 is the Image that
                        // receives the downloaded picture.
                        this.goPanel1.transform.GetChild(0).GetComponent<Text>().text = currentAimGroupInfo.aimPlaceInfoList[i].arContentList[0].name;
                        this.goPanel1.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = currentAimGroupInfo.aimPlaceInfoList[i].arContentList[0].text;
                        GameEntry.ImageDownLoadHelper.DownLoadImage(currentAimGroupInfo.aimPlaceInfoList[i].arContentList[0].image, this.goPanel1.transform.GetChild(2).GetComponent<Image>());

                    }
                }
                else if (currentAimGroupInfo.aimPlaceInfoList[i].type == "2")
                {
                    if (currentAimGroupInfo.aimPlaceInfoList[i].arContentList.Count > 0)
                    {
                        this.goPanel2.transform.GetChild(0).GetComponent<Text>().text = currentAimGroupInfo.aimPlaceInfoList[i].arContentList[0].name;
                        this.goPanel2.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = currentAimGroupInfo.aimPlaceInfoList[i].arContentList[0].text;
                        GameEntry.ImageDownLoadHelper.DownLoadImage(currentAimGroupInfo.aimPlaceInfoList[i].arContentList[0].image, this.goPanel2.transform.GetChild(2).GetComponent<Image>());
                    }
                }
                else if (currentAimGroupInfo.aimPlaceInfoList[i].type == "3")
                {
                    if (currentAimGroupInfo.aimPlaceInfoList[i].arContentList.Count > 0)
                    {
                        // Loading is asynchronous through a callback, and the loaded prefab
                        // arrives in LoadModel.
                        ResourceUtility.LoadUIItem(currentAimGroupInfo.aimPlaceInfoList[i].arContentList[0].model, LoadModel);
                    }
                }
                else if (currentAimGroupInfo.aimPlaceInfoList[i].type == "4")
                {
                    if (currentAimGroupInfo.aimPlaceInfoList[i].arContentList.Count > 0)
                    {
                        // Only the file name is set here; playback starts when Toggle4 is switched
                        // on.
                        this.goPanel4.GetComponent<MediaPlayerCtrl>().m_strFileName = currentAimGroupInfo.aimPlaceInfoList[i].arContentList[0].movie;
                    }
                }

            }
        }

       


        /// <summary>
        /// 模型加载回调函数
        /// </summary>
        /// <param name="target"></param>
        public void LoadModel(GameObject target)
        {
            // Destroying the previous instance first stops repeated InitItem calls from piling up
            // models in the render scene.
            if (goModel != null) Destroy(goModel);
            goModel = Instantiate(target) as GameObject;
            goModel.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
            goModel.transform.localPosition = Vector3.zero;
            goModel.transform.localScale = Vector3.one;
            goModel.transform.Rotate(new Vector3(0, 0, 0));
            goModel.SetActive(true);
        }

        //打开各个面板
        public void OnClickToggle(Toggle tog)
        {
            // Toggles are matched by GameObject name, so renaming one in the scene silently
            // disconnects it from its panel.
            if (tog.name == "Toggle1")
            {
                goPanel1.SetActive(tog.isOn);
            }
            if (tog.name == "Toggle2")
            {
                goPanel2.SetActive(tog.isOn);
            }
            if (tog.name == "Toggle3")
            {
                goPanel3.SetActive(tog.isOn);
            }
            if (tog.name == "Toggle4")
            {
                // Only child 0 of panel 4 is shown or hidden, not panel 4 itself, so its
                // MediaPlayerCtrl stays on an active object and can still receive Play and Pause.
                goPanel4.transform.GetChild(0).gameObject.SetActive(tog.isOn);
                if (tog.isOn)
                {
                    goPanel4.transform.GetComponent<MediaPlayerCtrl>().Play();
                    // m_bAutoPlay is kept in step with the toggle state, on when playing and off
                    // when paused.
                    goPanel4.transform.GetComponent<MediaPlayerCtrl>().m_bAutoPlay = true;
                }
                else
                {
                    goPanel4.transform.GetComponent<MediaPlayerCtrl>().Pause();
                    goPanel4.transform.GetComponent<MediaPlayerCtrl>().m_bAutoPlay = false;
                }


            }
            // Child 3 of every toggle follows isOn, which gives each toggle its own on-state
            // indicator.
            tog.transform.GetChild(3).gameObject.SetActive(tog.isOn);

        }

        public void OnClickUrl()
        {
            // The address is fixed and does not depend on the loaded group.
            Application.OpenURL("https://www.baidu.com/");
        }
    }

}
