/*
 * Builds the screen-space label for one AimPlaceInfoList marker, choosing the prefab and item
 * component from the marker's type and the group of its head AR content. On Android, Start sets a
 * range of 200 and calls GetAimGroupContent at once; elsewhere it only reads the range. Each
 * LoadUiSign callback builds the prefab hidden under the UI root and passes the data to its item.
 * Update then shows the label while the marker is visible and in range, and calls UIUpdate on the
 * item every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TeltaTix
{
    public class mapSignCommon : MonoBehaviour
    {
        public Camera mainCamera;//主相机
        private bool canShow; //是否显示在屏幕中
        private GameObject showSignUI;//显示界面
        private UnityEngine.UI.Text txtLenth;

        public AimPlaceInfoList marketMapBox;
        /// <summary>
        /// Chosen by GetAimGroupContent and passed by the LoadUiSign callbacks to their items.
        /// </summary>
        public ArContentList headArContent;
        private List<ARContentData> arContent;

        public float mapRate = 1;
        /// <summary>
        /// Replaced in Start: set to 200 on Android, and otherwise to arKitShowLenth parsed as an
        /// integer.
        /// </summary>
        private float showLenth = 5;//最大显示范围

        public UIImageItemBase uiImageItem;

        /// <summary>
        /// When set, DestorySelf activates this object instead of telling the AR component to clear
        /// its current sign.
        /// </summary>
        public GameObject goNextMapSign;


        //默认获取UI 并实例化
        //获取实例化UI 根据类型初始化设置UI 设置成一个点集合  还需要做类型的改变
        void Start()
        {

            canShow = false;//默认不要显示更新距离

            //初始化相机
            if (GameConfig.plantform==PlantForm.android)
            {
                mainCamera = GameEntityCompment.Instances.androidCamera.GetComponent<Camera>();
                showLenth = 200;
                // Only the Android path loads content here.
                GetAimGroupContent(marketMapBox.arContentGroupId);
            }
            else
            {
                mainCamera = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera;
                showLenth = int.Parse(marketMapBox.arKitShowLenth);
            }

        }

        public void GetAimGroupContent(string groupId)
        {
            // Types "10" and "11" both load the imagesignT10 prefab through LoadUiSign and do not
            // look at the content list.
            if (marketMapBox.type=="10")
            {
                ResourceUtility.LoadUIItem("imagesignT10", this.LoadUiSign);
                return;
            }
            if(marketMapBox.type=="11")
            {
                ResourceUtility.LoadUIItem("imagesignT10", this.LoadUiSign);
                return;
            }
            // For types "100" and "101", the head is the first entry whose remark10 is "1". If no
            // entry is flagged, headArContent keeps any value it already had.
            if (marketMapBox.type=="100"||marketMapBox.type=="101")
            {
                for (int i=0;i<marketMapBox.arContentList.Count;i++)
                {
                    if(marketMapBox.arContentList[i].remark10=="1")
                    {
                        headArContent = marketMapBox.arContentList[i];
                        break;
                    }
                }

                if(headArContent != null)
                {
                    // Each listed groupId loads the imagesignT prefab with the same number through
                    // its own loader; a groupId not listed here loads nothing.
                    if (headArContent.groupId == "1001")
                    {
                        ResourceUtility.LoadUIItem("imagesignT1001", this.LoadUiSign1001);
                    }
                    else if (headArContent.groupId == "1002")
                    {
                        ResourceUtility.LoadUIItem("imagesignT1002", this.LoadUiSign1002);
                    }
                    else if (headArContent.groupId == "1003")
                    {
                        ResourceUtility.LoadUIItem("imagesignT1003", this.LoadUiSign1003);
                    }
                    else if (headArContent.groupId == "1004")
                    {
                        ResourceUtility.LoadUIItem("imagesignT1004", this.LoadUiSign1004);
                    }
                    else if (headArContent.groupId == "1005")
                    {
                        ResourceUtility.LoadUIItem("imagesignT1005", this.LoadUiSign1005);
                    }
                    else if (headArContent.groupId == "1006")
                    {
                        ResourceUtility.LoadUIItem("imagesignT1006", this.LoadUiSign1006);
                    }
                    else if (headArContent.groupId == "1007")
                    {
                        ResourceUtility.LoadUIItem("imagesignT1007", this.LoadUiSign1007);
                    }
                    else if (headArContent.groupId == "1008")
                    {
                        ResourceUtility.LoadUIItem("imagesignT1008", this.LoadUiSign1008);
                    }
                    else if (headArContent.groupId == "1009")
                    {
                        ResourceUtility.LoadUIItem("imagesignT1009", this.LoadUiSign1009);
                    }
                    else if (headArContent.groupId == "1100")
                    {
                        ResourceUtility.LoadUIItem("imagesignT1100", this.LoadUiSign1100);
                    }
                    else if (headArContent.groupId == "2001")
                    {
                        // Group "2001" builds no label: it opens the UI form whose id is remark1
                        // parsed as an integer, passing the head content, and removes this marker
                        // right away.
                        UIExtension.OpenUIForm(GameEntry.UI, int.Parse(headArContent.remark1), headArContent);
                        DestorySelf();
                    }
                    else if (headArContent.groupId == "1010")
                    {
                        ResourceUtility.LoadUIItem("imagesignT1010", this.LoadUiSign1010);
                    }
                }
                else
                {
                    // Fallback when no head was found: the first entry becomes the head, and a
                    // label (imagesignT1100) is built only when that entry's type is "1012". An
                    // empty list loads nothing.
                    if(marketMapBox.arContentList.Count!=0)
                    {
                        headArContent = marketMapBox.arContentList[0];

                        if (headArContent.type == "1012")
                        {
                            ResourceUtility.LoadUIItem("imagesignT1100", this.LoadUiSign1100);
                        }
                    }
                }

                return;
            }

            // All other types use the same first-entry rule.
            if (marketMapBox.arContentList.Count != 0)
            {
                headArContent = marketMapBox.arContentList[0];

                if (headArContent.type == "1012")
                {
                    ResourceUtility.LoadUIItem("imagesignT1100", this.LoadUiSign1100);
                }
            }
        }

        public void LoadUiSign(GameObject target)
        {
            // Steps shared by every loader: instantiate, parent under the first child of the UI
            // instance root, name by marketMapBox.id, reset the scale and start hidden. Update
            // decides when the label shows.
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            showSignUI.name = marketMapBox.id.ToString();
            // SetParent keeps the world transform by default, so the scale is reset to one.
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(false);

          

            // The prefab must carry the matching item component, otherwise the initialization call
            // throws. This item gets only the marker data, and mapSCommon is set after InitItemT10
            // runs.
            UIImageItemT10 imageT10 = showSignUI.GetComponent<UIImageItemT10>();
            uiImageItem = imageT10;
            imageT10.InitItemT10(marketMapBox);
            imageT10.mapSCommon = this;
        }

        public void LoadUiSign1001(GameObject target)
        {
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            showSignUI.name = marketMapBox.id.ToString();
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(false);

            // This loader and those after it pass the marker, this object and the head content to
            // the item in one call.
            UIImageItemT1001 imageT = showSignUI.GetComponent<UIImageItemT1001>();
            uiImageItem = imageT;
            imageT.InitItemT1001(marketMapBox, this, headArContent);
        }

        public void LoadUiSign1002(GameObject target)
        {
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            showSignUI.name = marketMapBox.id.ToString();
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(false);

            UIImageItemT1002 imageT = showSignUI.GetComponent<UIImageItemT1002>();
            uiImageItem = imageT;
            imageT.InitItemT1002(marketMapBox, this, headArContent);
        }

        public void LoadUiSign1003(GameObject target)
        {
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            showSignUI.name = marketMapBox.id.ToString();
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(false);

            UIImageItemT1003 imageT = showSignUI.GetComponent<UIImageItemT1003>();
            uiImageItem = imageT;
            imageT.InitItemT1003(marketMapBox, this, headArContent);
        }

        public void LoadUiSign1004(GameObject target)
        {
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            showSignUI.name = marketMapBox.id.ToString();
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(false);

            UIImageItemT1004 imageT = showSignUI.GetComponent<UIImageItemT1004>();
            uiImageItem = imageT;
            imageT.InitItemT1003(marketMapBox, this, headArContent);
        }

        public void LoadUiSign1005(GameObject target)
        {
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            showSignUI.name = marketMapBox.id.ToString();
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(false);

            UIImageItemT1005 imageT = showSignUI.GetComponent<UIImageItemT1005>();
            uiImageItem = imageT;
            imageT.InitItemT1000(marketMapBox, this, headArContent);
        }

        public void LoadUiSign1006(GameObject target)
        {
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            showSignUI.name = marketMapBox.id.ToString();
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(false);

            UIImageItemT1006 imageT = showSignUI.GetComponent<UIImageItemT1006>();
            uiImageItem = imageT;
            imageT.InitItem(marketMapBox, this, headArContent);
        }

        public void LoadUiSign1007(GameObject target)
        {
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            showSignUI.name = marketMapBox.id.ToString();
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(false);

            UIImageItemT1007 imageT = showSignUI.GetComponent<UIImageItemT1007>();
            uiImageItem = imageT;
            imageT.InitItem(marketMapBox, this, headArContent);
        }

        public void LoadUiSign1008(GameObject target)
        {
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            showSignUI.name = marketMapBox.id.ToString();
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(false);

            UIImageItemT1008 imageT = showSignUI.GetComponent<UIImageItemT1008>();
            uiImageItem = imageT;
            // This item receives a new ARContentData holding only the head's text and child list,
            // not the head object itself.
            imageT.InitItem(marketMapBox, this, new ARContentData { Text = headArContent.text, arContentChildList = headArContent.arContentChildList });
        }

        public void LoadUiSign1009(GameObject target)
        {
            // Moves the marker to local x 1000 before building the label, so the screen placement
            // and range test in Update use that position.
            transform.localPosition = new Vector3(1000, 0, 0);
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            showSignUI.name = marketMapBox.id.ToString();
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(false);

            UIImageItemT1009 imageT = showSignUI.GetComponent<UIImageItemT1009>();
            uiImageItem = imageT;
            imageT.InitItem(marketMapBox, this, headArContent);
        }

        public void LoadUiSign1100(GameObject target)
        {
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            showSignUI.name = marketMapBox.id.ToString();
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(false);

            UIImageItemT1100 imageT = showSignUI.GetComponent<UIImageItemT1100>();
            uiImageItem = imageT;
            imageT.InitItem(marketMapBox, this, headArContent);
        }

        public void LoadUiSign1010(GameObject target)
        {
            showSignUI = Instantiate(target);
            showSignUI.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            showSignUI.name = marketMapBox.id.ToString();
            showSignUI.transform.localScale = Vector3.one;
            showSignUI.SetActive(false);

            UIImageItemT1010 imageT = showSignUI.GetComponent<UIImageItemT1010>();
            uiImageItem = imageT;
            imageT.InitItemT1003(marketMapBox, this, headArContent);
        }

        public void DestorySelf()
        {
            DestoryUiSign();
            // With a follow-up marker, that marker is activated and the AR component is not asked
            // to clear its current sign.
            if (goNextMapSign!=null)
            {
                goNextMapSign.SetActive(true);
            }
            else
            {
                GameEntry.AugmentedRealityComponent.SetCurrentSignNull(false);
            }
            // Destroy is deferred to the end of the frame, so detaching first removes the marker
            // from its parent's children at once.
            transform.SetParent(null);
            Destroy(gameObject);
        }

        public void DestoryUiSign()
        {
            if (showSignUI != null)
            {
                showSignUI.transform.SetParent(null);
                Destroy(showSignUI);

                // Voice is stopped only when a label existed.
                GameEntry.AudioSourcePlayVoiceManager.StopVoice();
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

                    
                    // Ground-plane distance multiplied by mapRate. For example, 150 world units
                    // with mapRate 1 is within the Android range of 200 but outside the default of
                    // 5.
                    var lenth = Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(mainCamera.transform.position.x, 0, mainCamera.transform.position.z));
                    lenth = lenth * mapRate;

                        if (lenth <= showLenth)
                        {
                            // On a 1920×1080 screen, a marker projecting to (960, 540) lands at
                            // local (0, 0).
                            showSignUI.transform.localPosition = vec2 - new Vector2(Screen.width / 2, Screen.height / 2);
                            showSignUI.SetActive(true);
                        }
                        else
                        {
                            showSignUI.SetActive(false);
                        }
                    
                    
                }
            }


            // UIUpdate runs every frame, whether or not the marker is visible or in range.
            if (uiImageItem!=null)
            {
                uiImageItem.UIUpdate();
            }

        }


        /// <summary>
        /// Same half-up rounding as in SignShow: Round(12.345, 2) is floor(1234.5 + 0.5) / 100 =
        /// 12.35, subject to floating-point representation.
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
            // Unity calls this when a renderer on this object becomes visible; it enables the
            // range check in Update.
            canShow = true;
        }
        void OnBecameInvisible()
        {
            // The label must be hidden here because Update stops touching it once canShow is
            // false.
            if (showSignUI != null)
                showSignUI.SetActive(false);
            canShow = false;
        }

       
    }
}
