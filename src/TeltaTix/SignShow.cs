/*
 * Shows a screen-space name-and-distance label for a world object. Start picks the platform camera
 * and loads the "uisign" prefab, which LoadUiSign builds hidden under the UI root. While Unity
 * reports the object visible, Update measures the ground distance to the camera, scaled by
 * mapRate, and shows the label over the object's screen point when the distance is within
 * showLenth.
 */
using System;
using UnityEngine;

namespace TeltaTix
{
    public class SignShow : MonoBehaviour
    {
        public string showName = "会议室";//名称

        public float showLenth = 5;//最大显示范围

        private Camera mainCamera;//主相机

        public int showId;//显示信息的ID

        private bool canShow; //是否显示在屏幕中

        private GameObject showSignUI;//显示界面

        private UnityEngine.UI.Text txtLenth;

        public float mapRate=1;

        //默认获取UI 并实例化
        void Start()
        {
            canShow = false;//默认不要显示更新距离

            //初始化相机
            if (GameConfig.plantform == PlantForm.android)
            {
                mainCamera = GameEntityCompment.Instances.androidCamera.GetComponent<Camera>();
            }
            else
            {
                mainCamera = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera;
            }

            ResourceUtility.LoadUIItem("uisign", this.LoadUiSign);
        }

        public void LoadUiSign(GameObject target)
        {
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            // The prefab's child 2 must hold the name Text and child 3 the distance Text.
            showSignUI.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = showName;
            showSignUI.name = showId.ToString();

            txtLenth = showSignUI.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>();
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(false);
        }

        public void DestoryUiSign()
        {
            if (showSignUI != null)
            {
                showSignUI.transform.SetParent(null);
                Destroy(showSignUI);
            }
        }
        //更新屏幕显示
        void Update()
        {
            //物体显示在屏幕上
            if (canShow)
            {
                if (showSignUI != null)
                {
                    var aim = new Vector3(transform.position.x,  transform.position.y, transform.position.z);

                    var vec2 = (Vector2)mainCamera.WorldToScreenPoint(aim);
                    vec2 = new Vector2(vec2.x, vec2.y);

                    //距离判定
                    var lenth = Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(mainCamera.transform.position.x, 0, mainCamera.transform.position.z));
                    lenth = lenth * mapRate;
                    
                        if (lenth <= showLenth)
                        {
                            txtLenth.text = string.Format("距离：{0}米", Round(lenth,1));

                            // Centred offset, unlike the three-quarter height used by
                            // MapThingCommon.
                            showSignUI.transform.localPosition = vec2 - new Vector2(Screen.width / 2, Screen.height / 2);
                            showSignUI.SetActive(true);
                        }
                        else
                        {
                            showSignUI.SetActive(false);
                        }
                    
                    
                }
            }
        }

        /// <summary>
        /// Rounds half upward at digit decimals: Round(3.27, 1) is floor(32.7 + 0.5) / 10 = 3.3,
        /// and Round(-1.25, 1) is floor(-12.5 + 0.5) / 10 = -1.2.
        /// </summary>
        public static double Round(double value, int digit)
        {
            double vt = System.Math.Pow(10, digit);
            double vx = value * vt + 0.5;
            double vy = System.Math.Floor(vx);
            double vz = vy / vt;
            return vz;
        }

        void OnBecameVisible()
        {
            canShow = true;
        }
        void OnBecameInvisible()
        {
            if (showSignUI != null)
                showSignUI.SetActive(false);
            canShow = false;
        }
    }


}
