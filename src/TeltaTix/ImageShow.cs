/*
 * Shows a screen-space label for a world object while its renderer is visible and the camera is
 * within showLenth horizontally. Start picks the camera by platform and requests the sign prefab.
 * LoadUiSign builds a hidden copy under the UI root, and Update, which waits for that copy, moves
 * it over the object's screen position each frame. Becoming invisible hides the label and stops
 * the updates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TeltaTix;

namespace TeltaTix
{
    public class ImageShow : MonoBehaviour
    {
        public string showName = "会议室";
        private Camera mainCamera;
        public int showId;
        public float mapRate = 1;
        public float showLenth = 5;

        private bool canShow;
        private GameObject showSignUI;
        private Text txtLenth;
        void Start()
        {
            canShow = false;
            if (GameConfig.plantform == PlantForm.android)
            {
                mainCamera = GameEntityCompment.Instances.androidCamera.GetComponent<Camera>();
            }
            else
            {
                mainCamera = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera;
            }

            ResourceUtility.LoadUIItem("imagesign", LoadUiSign);
        }

        public void LoadUiSign(GameObject target)
        {
            // Until this callback runs showSignUI is null and Update does nothing.
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            ResourceUtility.LoadUISprite("UISignImage/" + showName + ".png", showSignUI.transform.GetChild(0).GetComponent<Image>());
            showSignUI.name = showId.ToString();
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(false);
        }

        public void DestoryUiSign()
        {
            if (showSignUI != null)
            {
                // Destroy takes effect at the end of the frame, so detaching first removes the
                // label from its parent's children straight away.
                showSignUI.transform.SetParent(null);
                Destroy(showSignUI);
            }
        }

        void Update()
        {
            if (canShow && showSignUI != null)
            {
                Vector3 a = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                Vector2 screenpos = mainCamera.WorldToScreenPoint(a);
                screenpos = new Vector2(screenpos.x, screenpos.y);

                float lenth = Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(mainCamera.transform.position.x, 0, mainCamera.transform.position.z)) * mapRate;
                //截取合适的显示范围
                if (lenth <= showLenth)
                {
                    // WorldToScreenPoint counts pixels from the bottom-left corner; subtracting
                    // half the screen makes this an offset from the centre, e.g. pixel (960,540)
                    // on a 1920x1080 screen becomes (0,0).
                    showSignUI.transform.localPosition = screenpos - new Vector2(Screen.width / 2, Screen.height / 2);
                    showSignUI.SetActive(true);
                }
                else
                {
                    showSignUI.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Rounds half up to digit decimals by scaling, adding 0.5 and flooring: 3.14159 with digit
        /// 2 gives 314.659, floored to 314, so 3.14; -1.25 with digit 1 gives -1.2.
        /// </summary>
        public static double Round(double value, int digit)
        {
            double vt = System.Math.Pow(10, digit);
            double tp = value * vt + 0.5;
            double temp = System.Math.Floor(tp);
            return (temp / vt);
        }

        void OnBecameVisible()
        {
            canShow = true;
        }
        void OnBecameInvisible()
        {
            if (showSignUI != null)
            {
                showSignUI.SetActive(false);
            }
            canShow = false;
        }

    }

}
