/*
 * Builds and drives the on-screen and in-scene info panels for one tapped market item. On the
 * first show request it clones one side toggle per aim place and lays out the connector lines. It
 * then asks ResourceUtility to load one of four panel prefabs per aim place, chosen by
 * GetTempTypeId. Each load callback creates the panel under the UI root, moves its third child
 * under this object at gyro or ARKit coordinates, and appends to three parallel lists. When the
 * last load arrives, CheckInitShow switches on the first auto-display toggle; later show/hide
 * calls, toggle clicks and enable/disable events only switch those objects on and off by toggle
 * index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TeltaTix;
using UnityGameFramework.Runtime;
using System.Globalization;

namespace TeltaTix
{
    /// <summary>
    /// The info panels and the toggle panel are parented under the UI instance root, not under this
    /// object, so they do not go away with it; OnDestroy and DestorySelf remove the panels by hand.
    /// </summary>
    public class UIThingSignT1 : UIImageItemBase
    {
        /// <summary>
        /// On first build this panel is moved under the UI instance root's first child, placed at
        /// (465, 100) and renamed to this object's name.
        /// </summary>
        public GameObject goSideTogglePanel;
        /// <summary>
        /// Holds the cloned toggles; child i is the toggle for aim place i of the group, and its
        /// name is i so that OnClickToggle can recover the index.
        /// </summary>
        public GameObject goTempParent;
        /// <summary>
        /// Template cloned once per aim place; its child 1 Image gets the lined icon and that
        /// child's own child 0 gets the plain icon.
        /// </summary>
        public GameObject goTempSideToggle;
        /// <summary>
        /// Its children are connector segments; only the first Count − 1 are shown, one between
        /// each neighbouring pair of toggles.
        /// </summary>
        public GameObject goLinesParent;

        /// <summary>
        /// Set from outside; its transform is what GetFatherTransformPositiom returns, and its
        /// active state decides how much OnDisable hides.
        /// </summary>
        [HideInInspector]
        public MapThingCommon mapSCommon;
        ThingInfoList thingInfoList;
        AimPlaceInfoList aimPlaceInfoList;
        AimGroupInfo currentAimGroupInfo;
        /// <summary>
        /// Every load callback overwrites this field and the next one, so they hold only the most
        /// recently created panel and its detached part; OnEnable reactivates only that last part.
        /// </summary>
        GameObject goAimPlacePanel;
        GameObject goAimPlacePanelPart;
        public Text titleText;
        MonoBehaviour aimPInfo1Panel;
        /// <summary>
        /// Panels in load-callback order. goAimPlacePanels and aimPlaceInfos are appended in the
        /// same callbacks, so the three lists share one index. That index matches the toggle index
        /// only when callbacks arrive in the order the requests were made.
        /// </summary>
        private List<GameObject> goUiSide = new List<GameObject>();

        private List<GameObject> goAimPlacePanels = new List<GameObject>();
        private List<AimPlaceInfoList> aimPlaceInfos = new List<AimPlaceInfoList>();

        /// <summary>
        /// Set before any load is requested, so a second show request that comes while loads are
        /// pending takes the show/hide branch and does not build the toggles again.
        /// </summary>
        bool isLoaded;
        /// <summary>
        /// On the gyro platform the panels are built right away through a non-hiding click, without
        /// waiting for a tap.
        /// </summary>
        public void InitItem(ThingInfoList mmb)
        {
            thingInfoList = mmb;
            titleText.text = thingInfoList.textIntroduction;
            if(GameConfig.plantform == PlantForm.android)
            {
                OnClickThing(false);
            }
        }

        void Update()
        {
        }

        /// <summary>
        /// Hiding does nothing until at least one panel has loaded, and it always returns false.
        /// Showing returns whatever ShowCurrentAimPlaceInfo returns.
        /// </summary>
        public override bool OnClickThing(bool ishide = false)
        {
            if (ishide)
            {
                if (goUiSide.Count != 0)
                {
                    //1.side
                    SetUiSideActive(false);
                    //2.gyro
                    SetAimPointActive(false);
                    goSideTogglePanel.SetActive(false);
                }
                return false;
            }

            currentAimGroupInfo = thingInfoList.aimGroupInfo;
            return ShowCurrentAimPlaceInfo();
        }
        public override Transform GetFatherTransformPositiom()
        {
            return mapSCommon.transform;
        }

        /// <summary>
        /// Runs the same build-or-show steps as ShowCurrentAimPlaceInfo but does not report whether
        /// anything became visible.
        /// </summary>
        public void AutoShowPanel()
        {
            if (isLoaded)
            {
                if (!goSideTogglePanel.activeInHierarchy)
                {
                    if (goUiSide.Count != 0)
                    {
                        //1.side
                        SetUiSideActive(true);
                    }
                    //2.gyro
                    if (goAimPlacePanels.Count != 0)
                    {
                        SetAimPointActive(true);
                        goSideTogglePanel.SetActive(true);
                    }
                }
            }
            else
            {
                currentAimGroupInfo = thingInfoList.aimGroupInfo;
                isLoaded = true;
                if (currentAimGroupInfo.aimPlaceInfoList != null)
                {
                    InitToggles();
                    for (int i = 0; i < currentAimGroupInfo.aimPlaceInfoList.Count; i++)
                    {
                        // GetTempTypeId only returns 1 to 4, so each aim place requests exactly
                        // one prefab. That lets aimPlaceInfos reach the group count that
                        // CheckInitShow waits for.
                        int tempType = GetTempTypeId(currentAimGroupInfo.aimPlaceInfoList[i]);
                        if (tempType == 2)
                        {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel2",
                                 (item, value) => LoadAimPlacePanel2(item, value), currentAimGroupInfo.aimPlaceInfoList[i]);
                        }
                        else if (tempType == 3)
                        {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel3",
                            (item, value) => LoadAimPlacePanel3(item, value), currentAimGroupInfo.aimPlaceInfoList[i]);
                        }
                        else if (tempType == 1)
                        {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel1",
                            (item, value) => LoadAimPlacePanel1(item, value), currentAimGroupInfo.aimPlaceInfoList[i]);
                        }
                        else if(tempType == 4)
                        {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel4",
                            (item, value) => LoadAimPlacePanel4(item, value), currentAimGroupInfo.aimPlaceInfoList[i]);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Example with 3 aim places: toggles are named 0, 1 and 2; line children 0 and 1 are shown
        /// and the rest hidden. The line container becomes 150 × 450 at y = −225 + 250 = 25. With
        /// one aim place no line shows, and y is 175.
        /// </summary>
        private void InitToggles()
        {
            for (int i = 0; i < currentAimGroupInfo.aimPlaceInfoList.Count; i++)
            {
                GameObject go = Object.Instantiate(goTempSideToggle);
                go.transform.SetParent(goTempParent.transform);
                // Position and scale are reset after SetParent because the default SetParent keeps
                // world placement, which would leave the clone offset and scaled inside its new
                // parent.
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.name = i.ToString();
                go.SetActive(true);
                ResourceUtility.LoadUISprite(GetIcomByAimPointTempId(currentAimGroupInfo.aimPlaceInfoList[i], true),
                    go.transform.GetChild(1).GetComponent<Image>());
                ResourceUtility.LoadUISprite(GetIcomByAimPointTempId(currentAimGroupInfo.aimPlaceInfoList[i]),
                    go.transform.GetChild(1).GetChild(0).GetComponent<Image>());
            }

            for (int i = 0; i < goLinesParent.transform.childCount; i++)
            {
                if (i < currentAimGroupInfo.aimPlaceInfoList.Count - 1)
                {
                    goLinesParent.transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    goLinesParent.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            goLinesParent.GetComponent<RectTransform>().sizeDelta 
                = new Vector2(150, currentAimGroupInfo.aimPlaceInfoList.Count * 150);
            goLinesParent.GetComponent<RectTransform>().localPosition 
                = new Vector3(0, -(currentAimGroupInfo.aimPlaceInfoList.Count * 75) + 250);

            goSideTogglePanel.name = transform.name;
            goSideTogglePanel.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            goSideTogglePanel.transform.localPosition = new Vector2(465, 100);
        }

        public bool ShowCurrentAimPlaceInfo()
        {
            if (isLoaded)
            {
                // True means the panel was hidden before this call. The method returns true on the
                // first build and when the panel was hidden, and false when it was already
                // showing.
                bool firstLoadTemp = !goSideTogglePanel.activeInHierarchy;
                if (!goSideTogglePanel.activeInHierarchy)
                {
                    if (goUiSide.Count != 0)
                    {
                        //1.side
                        SetUiSideActive(true);
                    }
                    //2.gyro
                    if (goAimPlacePanels.Count != 0)
                    {
                        SetAimPointActive(true);
                        goSideTogglePanel.SetActive(true);
                    }
                }

                return firstLoadTemp;
                
            }
            else
            {
                currentAimGroupInfo = thingInfoList.aimGroupInfo;
                isLoaded = true;
                if (currentAimGroupInfo.aimPlaceInfoList != null)
                {
                    InitToggles();
                    for (int i = 0; i < currentAimGroupInfo.aimPlaceInfoList.Count; i++)
                    {
                        int tempType = GetTempTypeId(currentAimGroupInfo.aimPlaceInfoList[i]);
                        if (tempType == 2)
                        {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel2",
                                 (item, value) => LoadAimPlacePanel2(item, value), currentAimGroupInfo.aimPlaceInfoList[i]);
                        }
                        else if (tempType == 3)
                        {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel3",
                            (item, value) => LoadAimPlacePanel3(item, value), currentAimGroupInfo.aimPlaceInfoList[i]);
                        }
                        else if (tempType == 1)
                        {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel1",
                            (item, value) => LoadAimPlacePanel1(item, value), currentAimGroupInfo.aimPlaceInfoList[i]);
                        }
                        else if (tempType == 4)
                        {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel4",
                            (item, value) => LoadAimPlacePanel4(item, value), currentAimGroupInfo.aimPlaceInfoList[i]);
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Load callback for the type 1 prefab, where objValue is the aim place given to
        /// LoadUIItem. The other three callbacks differ only in which panel component they
        /// initialise.
        /// </summary>
        public void LoadAimPlacePanel1(GameObject target, object objValue)
        {
            aimPlaceInfoList = objValue as AimPlaceInfoList;

            goAimPlacePanel = Object.Instantiate(target);
            goAimPlacePanel.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            goAimPlacePanel.name = aimPlaceInfoList.id.ToString();
            goAimPlacePanel.transform.localScale = Vector3.one;
            goAimPlacePanel.transform.localPosition = Vector3.zero;
            goAimPlacePanel.SetActive(true);

            var aimPInfo1 = goAimPlacePanel.GetComponent<AimPlaceInfoPanel1>();
            aimPInfo1.uIThingSignT = this;
            aimPInfo1.InitItem(aimPlaceInfoList);
            aimPInfo1Panel = aimPInfo1;
            goUiSide.Add(goAimPlacePanel);

            //处理瞄点
            aimPlaceInfos.Add(aimPlaceInfoList);
            // Child 2 of the prefab is the in-scene marker. It is read before it is detached,
            // because reparenting removes it from the panel's children.
            goAimPlacePanels.Add(goAimPlacePanel.transform.GetChild(2).gameObject);
            goAimPlacePanelPart = goAimPlacePanel.transform.GetChild(2).gameObject;

            // Under this object the part is placed relative to the item and follows this object's
            // active state.
            goAimPlacePanelPart.transform.SetParent(this.gameObject.transform);
            if (GameConfig.plantform == PlantForm.android)
            {
                // The coordinates are text parsed with float.Parse in the invariant culture.
                // Non-numeric text throws FormatException, which stops the callback before
                // CheckInitShow runs. A scale of "0.5" halves the part.
                goAimPlacePanelPart.transform.localPosition = new Vector3(float.Parse(aimPlaceInfoList.gyroPosX, CultureInfo.InvariantCulture),
                    float.Parse(aimPlaceInfoList.gyroPosY, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.gyroPosZ, CultureInfo.InvariantCulture));
                goAimPlacePanelPart.transform.localScale = Vector3.one * float.Parse(aimPlaceInfoList.gyroPosScale, CultureInfo.InvariantCulture);
            }
            else
            {
                goAimPlacePanelPart.transform.localPosition = new Vector3(float.Parse(aimPlaceInfoList.arKitPosX, CultureInfo.InvariantCulture),
                    float.Parse(aimPlaceInfoList.arKitPosY, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.arKitPosZ, CultureInfo.InvariantCulture));
                goAimPlacePanelPart.transform.localScale = Vector3.one * float.Parse(aimPlaceInfoList.arKitScale, CultureInfo.InvariantCulture);
            }
            // This runs after every load but acts only when the last one has arrived.
            CheckInitShow();
        }
        public void LoadAimPlacePanel2(GameObject target, object objValue)
        {
            aimPlaceInfoList = objValue as AimPlaceInfoList;

            goAimPlacePanel = Object.Instantiate(target);
            goAimPlacePanel.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            goAimPlacePanel.name = aimPlaceInfoList.id.ToString();
            goAimPlacePanel.transform.localScale = Vector3.one;
            goAimPlacePanel.transform.localPosition = Vector3.zero;
            goAimPlacePanel.SetActive(true);

            var aimPInfo1 = goAimPlacePanel.GetComponent<AimPlaceInfoPanel2>();
            aimPInfo1.uIThingSignT = this;
            aimPInfo1.InitItem(aimPlaceInfoList);
            aimPInfo1Panel = aimPInfo1;
            goUiSide.Add(goAimPlacePanel);

            //处理瞄点
            aimPlaceInfos.Add(aimPlaceInfoList);
            goAimPlacePanels.Add(goAimPlacePanel.transform.GetChild(2).gameObject);
            goAimPlacePanelPart = goAimPlacePanel.transform.GetChild(2).gameObject;

            goAimPlacePanelPart.transform.SetParent(this.gameObject.transform);
            if (GameConfig.plantform == PlantForm.android)
            {
                goAimPlacePanelPart.transform.localPosition = new Vector3(float.Parse(aimPlaceInfoList.gyroPosX, CultureInfo.InvariantCulture),
                    float.Parse(aimPlaceInfoList.gyroPosY, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.gyroPosZ, CultureInfo.InvariantCulture));
                goAimPlacePanelPart.transform.localScale = Vector3.one * float.Parse(aimPlaceInfoList.gyroPosScale, CultureInfo.InvariantCulture);
            }
            else
            {
                goAimPlacePanelPart.transform.localPosition = new Vector3(float.Parse(aimPlaceInfoList.arKitPosX, CultureInfo.InvariantCulture),
                    float.Parse(aimPlaceInfoList.arKitPosY, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.arKitPosZ, CultureInfo.InvariantCulture));
                goAimPlacePanelPart.transform.localScale = Vector3.one * float.Parse(aimPlaceInfoList.arKitScale, CultureInfo.InvariantCulture);
            }

            CheckInitShow();
        }
        public void LoadAimPlacePanel3(GameObject target, object objValue)
        {
            aimPlaceInfoList = objValue as AimPlaceInfoList;

            goAimPlacePanel = Object.Instantiate(target);
            goAimPlacePanel.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            goAimPlacePanel.name = aimPlaceInfoList.id.ToString();
            goAimPlacePanel.transform.localPosition = Vector3.zero;
            goAimPlacePanel.transform.localScale = Vector3.one;
            goAimPlacePanel.SetActive(true);

            var aimPInfo1 = goAimPlacePanel.GetComponent<AimPlaceInfoPanel3>();
            aimPInfo1.uIThingSignT = this;
            aimPInfo1.InitItem(aimPlaceInfoList);
            aimPInfo1Panel = aimPInfo1;
            goUiSide.Add(goAimPlacePanel);

            aimPlaceInfos.Add(aimPlaceInfoList);
            goAimPlacePanels.Add(goAimPlacePanel.transform.GetChild(2).gameObject);
            goAimPlacePanelPart = goAimPlacePanel.transform.GetChild(2).gameObject;

            goAimPlacePanelPart.transform.SetParent(this.gameObject.transform);
            if (GameConfig.plantform == PlantForm.android)
            {
                goAimPlacePanelPart.transform.localPosition = new Vector3(float.Parse(aimPlaceInfoList.gyroPosX, CultureInfo.InvariantCulture),
                    float.Parse(aimPlaceInfoList.gyroPosY, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.gyroPosZ, CultureInfo.InvariantCulture));
                goAimPlacePanelPart.transform.localScale = Vector3.one * float.Parse(aimPlaceInfoList.gyroPosScale, CultureInfo.InvariantCulture);
            }
            else
            {
                goAimPlacePanelPart.transform.localPosition = new Vector3(float.Parse(aimPlaceInfoList.arKitPosX, CultureInfo.InvariantCulture),
                    float.Parse(aimPlaceInfoList.arKitPosY, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.arKitPosZ, CultureInfo.InvariantCulture));
                goAimPlacePanelPart.transform.localScale = Vector3.one * float.Parse(aimPlaceInfoList.arKitScale, CultureInfo.InvariantCulture);
            }

            CheckInitShow();
        }
        public void LoadAimPlacePanel4(GameObject target, object objValue)
        {
            aimPlaceInfoList = objValue as AimPlaceInfoList;

            goAimPlacePanel = Object.Instantiate(target);
            goAimPlacePanel.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            goAimPlacePanel.name = aimPlaceInfoList.id.ToString();
            goAimPlacePanel.transform.localPosition = Vector3.zero;
            goAimPlacePanel.transform.localScale = Vector3.one;
            goAimPlacePanel.SetActive(true);

            var aimPInfo1 = goAimPlacePanel.GetComponent<AimPlaceInfoPanel4>();
            aimPInfo1.uIThingSignT = this;
            aimPInfo1.InitItem(aimPlaceInfoList);
            aimPInfo1Panel = aimPInfo1;
            goUiSide.Add(goAimPlacePanel);

            //处理瞄点
            aimPlaceInfos.Add(aimPlaceInfoList);
            goAimPlacePanels.Add(goAimPlacePanel.transform.GetChild(2).gameObject);
            goAimPlacePanelPart = goAimPlacePanel.transform.GetChild(2).gameObject;

            goAimPlacePanelPart.transform.SetParent(this.gameObject.transform);
            if (GameConfig.plantform == PlantForm.android)
            {
                goAimPlacePanelPart.transform.localPosition = new Vector3(float.Parse(aimPlaceInfoList.gyroPosX, CultureInfo.InvariantCulture),
                    float.Parse(aimPlaceInfoList.gyroPosY, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.gyroPosZ, CultureInfo.InvariantCulture));
                goAimPlacePanelPart.transform.localScale = Vector3.one * float.Parse(aimPlaceInfoList.gyroPosScale, CultureInfo.InvariantCulture);
            }
            else
            {
                goAimPlacePanelPart.transform.localPosition = new Vector3(float.Parse(aimPlaceInfoList.arKitPosX, CultureInfo.InvariantCulture),
                    float.Parse(aimPlaceInfoList.arKitPosY, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.arKitPosZ, CultureInfo.InvariantCulture));
                goAimPlacePanelPart.transform.localScale = Vector3.one * float.Parse(aimPlaceInfoList.arKitScale, CultureInfo.InvariantCulture);
            }
            CheckInitShow();
        }

        /// <summary>
        /// Only a toggle switching on does anything; switching off leaves all panels as they are.
        /// </summary>
        public void OnClickToggle(Toggle tog)
        {
            if (tog.isOn)
            {
                int i = int.Parse(tog.name);
                // An alone-flagged aim place stops any playing voice and shows only its own panel
                // and part. For example, selecting index 1 of three shows index 1 and hides
                // indices 0 and 2.
                if (aimPlaceInfos[i].aloneFlag == "Y")
                {
                    GameEntry.AudioSourcePlayVoiceManager.StopVoice(true);
                    for (int j = 0; j < goAimPlacePanels.Count; j++)
                    {
                        goAimPlacePanels[j].SetActive(i == j);
                    }
                    for (int j = 0; j < goUiSide.Count; j++)
                    {
                        goUiSide[j].SetActive(i == j);
                    }
                }
                else
                {
                    // A non-alone selection shows its own panel, hides only the alone-flagged
                    // others and leaves other non-alone panels as they were. For example, with
                    // flags N, Y, N and panels 0 and 1 showing, selecting 2 hides 1, shows 2 and
                    // keeps 0.
                    for (int j = 0; j < goAimPlacePanels.Count; j++)
                    {
                        if (i != j)
                        {
                            if (aimPlaceInfos[j].aloneFlag == "Y")
                            {
                                goAimPlacePanels[j].SetActive(false);
                                goUiSide[j].SetActive(false);
                            }
                        }
                        else
                        {
                            goAimPlacePanels[j].SetActive(true);
                            goUiSide[j].SetActive(true);
                        }
                    }
                }

                
            }
        }

        /// <summary>
        /// The counts match only once every requested panel has loaded. Then the toggle of the
        /// first aim place whose autoDisplay is "Y" is switched on, and the break stops any later
        /// ones.
        /// </summary>
        public void CheckInitShow()
        {
            if (currentAimGroupInfo.aimPlaceInfoList.Count == aimPlaceInfos.Count)
            {
                for (int i = 0; i < currentAimGroupInfo.aimPlaceInfoList.Count; i++)
                {
                    if (currentAimGroupInfo.aimPlaceInfoList[i].autoDisplay == "Y")
                    {
                        // Switching an off toggle on raises its onValueChanged event, so the
                        // toggle's handlers run as if it had been tapped.
                        goTempParent.transform.GetChild(i).GetComponent<Toggle>().isOn=true;
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Showing copies each toggle's state onto the part with the same index. Hiding switches
        /// every part off regardless of toggle state.
        /// </summary>
        void SetAimPointActive(bool value)
        {
            if (value)
            {
                for (int i = 0; i < goAimPlacePanels.Count; i++)
                {
                    goAimPlacePanels[i].SetActive(goTempParent.transform.GetChild(i).GetComponent<Toggle>().isOn);
                }
            }
            else
            {
                for (int i = 0; i < goAimPlacePanels.Count; i++)
                {
                    goAimPlacePanels[i].SetActive(value);
                }
            }
        }

        /// <summary>
        /// Showing only switches on the panels whose toggle is on and never switches any panel off.
        /// Hiding switches all panels off.
        /// </summary>
        void SetUiSideActive(bool value)
        {
            if (value)
            {
                bool isHadAlone = false;
                for (int i = 0; i < goUiSide.Count; i++)
                {
                    if (goTempParent.transform.GetChild(i).GetComponent<Toggle>().isOn)
                    {
                        // This is overwritten at each toggle that is on, so it ends up reflecting
                        // only the last such toggle.
                        isHadAlone = aimPlaceInfos[i].aloneFlag == "Y";
                        goUiSide[i].SetActive(goTempParent.transform.GetChild(i).GetComponent<Toggle>().isOn);
                    }
                }

                //没有独显示的情况下自动显示自动显示的内容
                if (!isHadAlone)
                {
                    // Example: with no alone toggle on, a non-alone aim place with autoDisplay "Y"
                    // is shown even when its toggle is off.
                    for (int i = 0; i < goUiSide.Count; i++)
                    {
                        if(aimPlaceInfos[i].aloneFlag != "Y")
                        {
                            if (aimPlaceInfos[i].autoDisplay == "Y")
                            {
                                goUiSide[i].SetActive(true);
                            }
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < goUiSide.Count; i++)
                {
                    goUiSide[i].SetActive(value);
                }
            }
        }


        /// <summary>
        /// Destroys the panels, clears every child of the shared raw-model parent, then hands off
        /// to mapSCommon's own DestorySelf.
        /// </summary>
        private void DestorySelf()
        {
            while (goUiSide.Count > 0)
            {
                var go = goUiSide[0];
                goUiSide.RemoveAt(0);
                // Destroy takes effect at the end of the frame, so the panel is detached first to
                // leave the UI hierarchy at once.
                go.transform.SetParent(null);
                Destroy(go);
            }
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
            mapSCommon.DestorySelf();
        }

        /// <summary>
        /// The panels sit outside this object's hierarchy, so they have to be destroyed here or
        /// they would stay on screen.
        /// </summary>
        private void OnDestroy()
        {
            while (goUiSide.Count > 0)
            {
                var go = goUiSide[0];
                goUiSide.RemoveAt(0);
                go.transform.SetParent(null);
                Destroy(go);
            }
        }


        /// <summary>
        /// This only acts when the map object is in its own area and at least one panel has loaded.
        /// It shows the panels and parts as their toggles stand, as showing the sign does, and the
        /// toggle panel.
        /// </summary>
        void OnEnable()
        {
            if (mapSCommon != null && mapSCommon.inSelfArea)
            {
                if (goAimPlacePanels.Count != 0)
                {
                    SetUiSideActive(true);
                    SetAimPointActive(true);
                    goSideTogglePanel.SetActive(true);
                }
            }
        }
        /// <summary>
        /// If the map object itself is inactive, everything is hidden. Otherwise only the toggle
        /// panel hides, and the panels keep their state.
        /// </summary>
        void OnDisable()
        {
            if (goUiSide.Count != 0)
            {
                if (!mapSCommon.gameObject.activeInHierarchy)
                {
                    //1.side
                    SetUiSideActive(false);
                    //2.gyro
                    SetAimPointActive(false);
                    goSideTogglePanel.SetActive(false);
                }
                else
                {
                    goSideTogglePanel.SetActive(false);
                }
            }
        }


        /// <summary>
        /// The key comes from the first content item's type and falls back to "picont1" for a null,
        /// empty or unlisted list. Example: type "1009" with hadLine true gives
        /// "MarketThing/aimpointicon/picpo9-.png". Without hadLine it gives ".../picpo9.png".
        /// </summary>
        public static string GetIcomByAimPointTempId(AimPlaceInfoList value,bool hadLine = false)
        {
            string key = "picont1";
            if (value.arContentList != null && value.arContentList.Count > 0)
            {
                if (value.arContentList[0].type == "1001")
                {
                    key = "picpo5";
                }
                else if (value.arContentList[0].type == "1002")
                {
                    key = "picpo3";
                }
                else if (value.arContentList[0].type == "1003")
                {
                    key = "picpo13";
                }
                else if (value.arContentList[0].type == "1004")
                {
                    key = "picpo2";
                }
                else if (value.arContentList[0].type == "1005")
                {
                    key = "picpo11";
                }
                else if (value.arContentList[0].type == "1006")
                {
                    key = "picpo10";
                }
                else if (value.arContentList[0].type == "1007")
                {
                    key = "picpo7";
                }
                else if (value.arContentList[0].type == "1008")
                {
                    key = "picpo1";
                }
                else if (value.arContentList[0].type == "1009")
                {
                    key = "picpo9";
                }
                else if (value.arContentList[0].type == "1010")
                {
                    key = "picpo4";
                }
                else if (value.arContentList[0].type == "1011")
                {
                    key = "picpo4";
                }
                else if (value.arContentList[0].type == "1012")
                {
                    key = "picpo11";
                }
                else if (value.arContentList[0].type == "1013")
                {
                    key = "picpo12";
                }
                else if (value.arContentList[0].type == "1014")
                {
                    key = "picpo12";
                }
                else if (value.arContentList[0].type == "1015")
                {
                    key = "picpo13";
                }
                else if (value.arContentList[0].type == "1016")
                {
                    key = "picpo2";
                }
                else if (value.arContentList[0].type == "1017")
                {
                    key = "picpo12";
                }
                else if (value.arContentList[0].type == "1018")
                {
                    key = "picont1";
                }
            }

            if (hadLine)
            {
                key = key + "-.png";
            }
            else
            {
                key = key + ".png";
            }

            return "MarketThing/aimpointicon/" + key;
        }

        /// <summary>
        /// The first content item picks the type: 1001–1008 give 1, 1009 gives 2, and 1010–1018 or
        /// anything else give 3. A null or empty list also gives 3.
        /// </summary>
        public static int GetTempTypeId(AimPlaceInfoList aimPlace)
        {
            int tempType = 3;
            if (aimPlace.arContentList != null)
            {
                if (aimPlace.arContentList.Count > 0)
                {
                    switch (aimPlace.arContentList[0].type)
                    {
                        case "1001":
                            tempType = 1;
                            break;
                        case "1002":
                            tempType = 1;
                            break;
                        case "1003":
                            tempType = 1;
                            break;
                        case "1004":
                            tempType = 1;
                            break;
                        case "1005":
                            tempType = 1;
                            break;
                        case "1006":
                            tempType = 1;
                            break;
                        case "1007":
                            tempType = 1;
                            break;
                        case "1008":
                            tempType = 1;
                            break;
                        case "1009":
                            tempType = 2;
                            break;
                        case "1010":
                            tempType = 3;
                            break;
                        case "1011":
                            tempType = 3;
                            break;
                        case "1012":
                            tempType = 3;
                            break;
                        case "1013":
                            tempType = 3;
                            break;
                        case "1014":
                            tempType = 3;
                            break;
                        case "1015":
                            tempType = 3;
                            break;
                        case "1016":
                            tempType = 3;
                            break;
                        case "1017":
                            tempType = 3;
                            break;
                        case "1018":
                            tempType = 3;
                            break;
                        default:
                            break;
                    }
                }

                // A single content item of type 1001, 1003, 1004, 1017 or 1018 is overridden to 4.
                // For example, a lone "1003" gives 4, but "1003" followed by another item stays 1.
                if (aimPlace.arContentList.Count == 1)
                {
                    switch (aimPlace.arContentList[0].type)
                    {
                        case "1001":
                            tempType = 4;
                            break;
                        case "1003":
                            tempType = 4;
                            break;
                        case "1004":
                            tempType = 4;
                            break;
                        case "1017":
                            tempType = 4;
                            break;
                        case "1018":
                            tempType = 4;
                            break;
                        default:
                            break;
                    }
                }
            }
            return tempType;
        }
    }
}
