/*
 * Builds and drives the information panels for one group of aim places on a map sign. InitItem
 * stores the group. The first OnClickThing or AutoShowPanel call creates one side toggle per
 * place, then asks ResourceUtility to load one of four panel prefabs for each place. Every load
 * callback registers its panel in three parallel lists and calls CheckInitShow. Each loaded panel
 * stays under the UI instance root while its third child moves under this sign; later calls only
 * show or hide these objects, and toggle clicks decide which places are visible, with places
 * flagged aloneFlag "Y" shown by themselves.
 */
using System;
using System.Collections.Generic;
using GameFramework;
using GameFramework.Event;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameFramework.DataTable;
using System.Globalization;

namespace TeltaTix
{
    public class UIAimPlaceInfoSignT1 : UIImageItemBase
    {
        /// <summary>
        /// Side toggle panel; InitToggles moves it under the UI instance root, so after that it is
        /// no longer a child of this sign.
        /// </summary>
        public GameObject goSideTogglePanel;
        /// <summary>
        /// Template cloned once per place; each clone is named with its place index, which
        /// OnClickToggle parses back into an int.
        /// </summary>
        public GameObject goTempSideToggle;
        /// <summary>
        /// Parent of the cloned toggles; its child t is read everywhere as the toggle for place t.
        /// </summary>
        public GameObject goTempParent;
        /// <summary>
        /// Parent of the connector lines between toggles; with n places only the first n - 1 lines
        /// are shown.
        /// </summary>
        public GameObject goLinesParent;

        /// <summary>
        /// Hidden in the inspector, so it has to be assigned from code before
        /// GetFatherTransformPositiom, OnDisable or DestorySelf run.
        /// </summary>
        [HideInInspector]
        public MapAreaShowPointCommon mapSCommon;

        /// <summary>
        /// Whole panel instances in the order their loads finished; they live under the UI root, so
        /// OnDestroy destroys them explicitly.
        /// </summary>
        private List<GameObject> goUiSide = new List<GameObject>();
        /// <summary>
        /// Third child of each panel, moved under this sign. Entry t here, in goUiSide and in
        /// aimPlaceInfos is read as belonging to toggle t, so the three lists are always appended
        /// together and must stay in the same order.
        /// </summary>
        private List<GameObject> goAimPlacePanels = new List<GameObject>();
        /// <summary>
        /// Place data of each loaded panel, read for aloneFlag and autoDisplay.
        /// </summary>
        private List<AimPlaceInfoList> aimPlaceInfos = new List<AimPlaceInfoList>();
        /// <summary>
        /// Group handed to InitItem; copied into currentAimGroupInfo on the first show.
        /// </summary>
        private AimGroupInfo thingInfoList;
        /// <summary>
        /// Working values of the latest load callback; each callback overwrites them.
        /// </summary>
        private AimPlaceInfoList aimPlaceInfoList;
        private AimGroupInfo currentAimGroupInfo;
        private GameObject goAimPlacePanel;
        private GameObject goAimPlacePanelPart;
        public Text titleText;
        private MonoBehaviour aimPInfo1Panel;
        /// <summary>
        /// Set before the loads are requested, so every later show call takes the show-only branch,
        /// even while panels are still arriving.
        /// </summary>
        private bool isLoaded;

        /// <summary>
        /// Stores the group and shows its name; on Android it also runs the first show at once, so
        /// panels start loading without a click.
        /// </summary>
        public void InitItem(AimGroupInfo mmb) {
            thingInfoList = mmb;
            titleText.text = thingInfoList.groupName;
            if(GameConfig.plantform==PlantForm.android) {
                OnClickThing();
            }
        }

        private void Update() {

        }

        /// <summary>
        /// With ishide true it hides panels, parts and the toggle panel, but only once at least one
        /// panel exists, and returns false. Otherwise it returns ShowCurrentAimPlaceInfo's result.
        /// </summary>
        public override bool OnClickThing(bool ishide=false) {            
            if (ishide) {
                if (goUiSide.Count != 0) {
                    SetUiSideActive(false);
                    SetAimPointActive(false);
                    goSideTogglePanel.SetActive(false);
                }
                return false;
            }
            else {
                currentAimGroupInfo = thingInfoList;
                return ShowCurrentAimPlaceInfo();
            }      
            
        }

        /// <summary>
        /// Returns the transform of mapSCommon, so mapSCommon must already be set.
        /// </summary>
        public override Transform GetFatherTransformPositiom() {
            return mapSCommon.transform;
        }

        /// <summary>
        /// Same two branches as ShowCurrentAimPlaceInfo without the return value: the first call
        /// builds toggles and requests panels, later calls reshow what is hidden.
        /// </summary>
        public void AutoShowPanel() {
            if (isLoaded) {
                // An already visible toggle panel means nothing changes. The toggle panel is shown
                // only when a panel part exists, so before any load finishes it stays hidden.
                if (!goSideTogglePanel.activeInHierarchy) {
                    if (goUiSide.Count != 0) {
                        SetUiSideActive(true);
                    }
                    if (goAimPlacePanels.Count != 0) {
                        SetAimPointActive(true);
                        goSideTogglePanel.SetActive(true);
                    }
                }
            } else {
                currentAimGroupInfo = thingInfoList;
                isLoaded = true;
                // A null list creates nothing, yet isLoaded stays true, so later calls reach only
                // the show branch with empty lists.
                if (currentAimGroupInfo.aimPlaceInfoList != null) {
                    InitToggles();
                    for (int t = 0; t < currentAimGroupInfo.aimPlaceInfoList.Count; t++) {
                        // Template ids 1 to 4 pick the matching prefab and callback; any other id
                        // gets a toggle but no panel.
                        int aimTempId = UIThingSignT1.GetTempTypeId(currentAimGroupInfo.aimPlaceInfoList[t]);
                        if (aimTempId == 2) {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel2", LoadAimPlacePanel2, currentAimGroupInfo.aimPlaceInfoList[t]);
                        } else if (aimTempId == 3) {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel3", LoadAimPlacePanel3, currentAimGroupInfo.aimPlaceInfoList[t]);
                        } else if (aimTempId == 1) {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel1", LoadAimPlacePanel1, currentAimGroupInfo.aimPlaceInfoList[t]);
                        } else if (aimTempId == 4) {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel4", LoadAimPlacePanel4, currentAimGroupInfo.aimPlaceInfoList[t]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Has to run before any load callback, since CheckInitShow and the Set...Active methods
        /// read goTempParent children by place index.
        /// </summary>
        void InitToggles() {
            for (int i = 0; i < currentAimGroupInfo.aimPlaceInfoList.Count; i++) {
                GameObject goItem = GameObject.Instantiate(goTempSideToggle);
                goItem.transform.SetParent(goTempParent.transform);
                goItem.transform.localPosition = Vector3.zero;
                goItem.transform.localScale = Vector3.one;
                goItem.name = i.ToString();
                goItem.SetActive(true);
                // The sprite chosen with true goes on child 1 and the one chosen with false on
                // that child's first child, giving two images per toggle.
                ResourceUtility.LoadUISprite(UIThingSignT1.GetIcomByAimPointTempId(currentAimGroupInfo.aimPlaceInfoList[i], true), goItem.transform.GetChild(1).GetComponent<Image>());
                ResourceUtility.LoadUISprite(UIThingSignT1.GetIcomByAimPointTempId(currentAimGroupInfo.aimPlaceInfoList[i], false), goItem.transform.GetChild(1).GetChild(0).GetComponent<Image>());
            }
            for (int i = 0; i < goLinesParent.transform.childCount; i++) {
                if (i < currentAimGroupInfo.aimPlaceInfoList.Count - 1) {
                    goLinesParent.transform.GetChild(i).gameObject.SetActive(true);
                } else {
                    goLinesParent.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            // Height grows by 150 per place and the y offset drops 75 per place from 250; with 3
            // places the size is 150 by 450 and y is 25.
            goLinesParent.GetComponent<RectTransform>().sizeDelta = new Vector2(150, (float)currentAimGroupInfo.aimPlaceInfoList.Count * 150);
            goLinesParent.GetComponent<RectTransform>().localPosition = new Vector3(0, (float)-currentAimGroupInfo.aimPlaceInfoList.Count * 75 + 250);
            // The toggle panel takes this sign's name and moves under the first child of the UI
            // instance root at (465, 100).
            goSideTogglePanel.name = transform.name;
            goSideTogglePanel.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            goSideTogglePanel.transform.localPosition = new Vector2(465, 100);
        }

        /// <summary>
        /// Returns true when the toggle panel was hidden before the call, and on the first call;
        /// returns false when it was already visible. result is taken before anything is activated,
        /// so it reflects the earlier state.
        /// </summary>
        public bool ShowCurrentAimPlaceInfo() {
            if (isLoaded) {
                bool result = !goSideTogglePanel.activeInHierarchy;
                if (!goSideTogglePanel.activeInHierarchy) {
                    if (goUiSide.Count != 0) {
                        SetUiSideActive(true);
                    }
                    if (goAimPlacePanels.Count != 0) {
                        SetAimPointActive(true);
                        goSideTogglePanel.SetActive(true);
                    }
                }
                return result;
            } else {
                currentAimGroupInfo = thingInfoList;
                isLoaded = true;
                if (currentAimGroupInfo.aimPlaceInfoList != null) {
                    InitToggles();
                    for (int t = 0; t < currentAimGroupInfo.aimPlaceInfoList.Count; t++) {
                        int aimTempId = UIThingSignT1.GetTempTypeId(currentAimGroupInfo.aimPlaceInfoList[t]);
                        if (aimTempId == 2) {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel2", LoadAimPlacePanel2, currentAimGroupInfo.aimPlaceInfoList[t]);
                        } else if (aimTempId == 3) {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel3", LoadAimPlacePanel3, currentAimGroupInfo.aimPlaceInfoList[t]);
                        } else if (aimTempId == 1) {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel1", LoadAimPlacePanel1, currentAimGroupInfo.aimPlaceInfoList[t]);
                        } else if (aimTempId == 4) {
                            ResourceUtility.LoadUIItem("AimPlaceInfoPanel4", LoadAimPlacePanel4, currentAimGroupInfo.aimPlaceInfoList[t]);
                        }
                    }
                }
                // The first call reports true although panels appear only as their load callbacks
                // run.
                return true;
            }
        }

        /// <summary>
        /// Load callback for template 1; objValue is the place entry passed to LoadUIItem. It
        /// instantiates the prefab under the UI root, names it by place id, links the panel
        /// component back to this sign, and registers the panel, its data and its third child
        /// together.
        /// </summary>
        public void LoadAimPlacePanel1(GameObject target, object objValue) {
            aimPlaceInfoList = objValue as AimPlaceInfoList;
            goAimPlacePanel = GameObject.Instantiate(target);
            goAimPlacePanel.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            goAimPlacePanel.name = aimPlaceInfoList.id.ToString();
            goAimPlacePanel.transform.localScale = Vector3.one;
            goAimPlacePanel.transform.localPosition = Vector3.zero;
            goAimPlacePanel.SetActive(true);
            var aimInfo1 = goAimPlacePanel.GetComponent<AimPlaceInfoPanel1>();
            aimInfo1.uIThingSignT = this;
            aimInfo1.InitItem(aimPlaceInfoList);
            aimPInfo1Panel = aimInfo1;
            goUiSide.Add(goAimPlacePanel);
            aimPlaceInfos.Add(aimPlaceInfoList);
            goAimPlacePanels.Add(goAimPlacePanel.transform.GetChild(2).gameObject);            

            goAimPlacePanelPart = goAimPlacePanel.transform.GetChild(2).gameObject;
            // Child 2 moves under this sign at local zero with unit scale, so it follows the sign
            // while the rest of the panel stays on the UI root.
            goAimPlacePanelPart.transform.SetParent(gameObject.transform);
            goAimPlacePanelPart.transform.localScale = Vector3.one;
            goAimPlacePanelPart.transform.localPosition = Vector3.zero;            
            // Called after the lists grow so its count check includes this panel.
            CheckInitShow();
        }

        /// <summary>
        /// Same steps as LoadAimPlacePanel1, using the AimPlaceInfoPanel2 component.
        /// </summary>
        public void LoadAimPlacePanel2(GameObject target, object objValue) {
            aimPlaceInfoList = objValue as AimPlaceInfoList;
            goAimPlacePanel = GameObject.Instantiate(target);
            goAimPlacePanel.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            goAimPlacePanel.name = aimPlaceInfoList.id.ToString();
            goAimPlacePanel.transform.localScale = Vector3.one;
            goAimPlacePanel.transform.localPosition = Vector3.zero;
            goAimPlacePanel.SetActive(true);
            var aimInfo1 = goAimPlacePanel.GetComponent<AimPlaceInfoPanel2>();
            aimInfo1.uIThingSignT = this;
            aimInfo1.InitItem(aimPlaceInfoList);
            aimPInfo1Panel = aimInfo1;
            goUiSide.Add(goAimPlacePanel);
            aimPlaceInfos.Add(aimPlaceInfoList);
            goAimPlacePanels.Add(goAimPlacePanel.transform.GetChild(2).gameObject);

            goAimPlacePanelPart = goAimPlacePanel.transform.GetChild(2).gameObject;
            goAimPlacePanelPart.transform.SetParent(gameObject.transform);
            goAimPlacePanelPart.transform.localScale = Vector3.one;
            goAimPlacePanelPart.transform.localPosition = Vector3.zero;           
            CheckInitShow();
        }

        /// <summary>
        /// Same registration as LoadAimPlacePanel1 with AimPlaceInfoPanel3, but the moved child
        /// takes its position and scale from the place data.
        /// </summary>
        public void LoadAimPlacePanel3(GameObject target, object objValue) {
            aimPlaceInfoList = objValue as AimPlaceInfoList;
            goAimPlacePanel = GameObject.Instantiate(target);
            goAimPlacePanel.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            goAimPlacePanel.name = aimPlaceInfoList.id.ToString();
            goAimPlacePanel.transform.localPosition = Vector3.zero;
            goAimPlacePanel.transform.localScale = Vector3.one;
            goAimPlacePanel.SetActive(true);
            var aimInfo1 = goAimPlacePanel.GetComponent<AimPlaceInfoPanel3>();
            aimInfo1.uIThingSignT = this;
            aimInfo1.InitItem(aimPlaceInfoList);
            aimPInfo1Panel = aimInfo1;
            goUiSide.Add(goAimPlacePanel);
            aimPlaceInfos.Add(aimPlaceInfoList);
            goAimPlacePanels.Add(goAimPlacePanel.transform.GetChild(2).gameObject);

            goAimPlacePanelPart = goAimPlacePanel.transform.GetChild(2).gameObject;
            goAimPlacePanelPart.transform.SetParent(gameObject.transform);
            // Android reads the gyro fields, every other platform the arKit fields, as offsets
            // relative to this sign. Invariant culture parses "0.5" as 0.5 on any device locale; a
            // null or malformed string throws, and CheckInitShow is then not reached.
            if (GameConfig.plantform == PlantForm.android) {
                goAimPlacePanelPart.transform.localPosition = new Vector3(float.Parse(aimPlaceInfoList.gyroPosX, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.gyroPosY, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.gyroPosZ, CultureInfo.InvariantCulture));
                goAimPlacePanelPart.transform.localScale = Vector3.one * float.Parse(aimPlaceInfoList.gyroPosScale, CultureInfo.InvariantCulture);
            } else {
                goAimPlacePanelPart.transform.localPosition = new Vector3(float.Parse(aimPlaceInfoList.arKitPosX, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.arKitPosY, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.arKitPosZ, CultureInfo.InvariantCulture));
                goAimPlacePanelPart.transform.localScale = Vector3.one * float.Parse(aimPlaceInfoList.arKitScale, CultureInfo.InvariantCulture); ;
            }
            CheckInitShow();
        }

        /// <summary>
        /// Same as LoadAimPlacePanel3, using the AimPlaceInfoPanel4 component.
        /// </summary>
        public void LoadAimPlacePanel4(GameObject target, object objValue) {
            aimPlaceInfoList = objValue as AimPlaceInfoList;
            goAimPlacePanel = GameObject.Instantiate(target);
            goAimPlacePanel.transform.SetParent(GameEntry.UI.GetInstanceRoot().GetChild(0));
            goAimPlacePanel.name = aimPlaceInfoList.id.ToString();
            goAimPlacePanel.transform.localPosition = Vector3.zero;
            goAimPlacePanel.transform.localScale = Vector3.one;
            goAimPlacePanel.SetActive(true);
            var aimInfo1 = goAimPlacePanel.GetComponent<AimPlaceInfoPanel4>();
            aimInfo1.uIThingSignT = this;
            aimInfo1.InitItem(aimPlaceInfoList);
            aimPInfo1Panel = aimInfo1;
            goUiSide.Add(goAimPlacePanel);
            aimPlaceInfos.Add(aimPlaceInfoList);
            goAimPlacePanels.Add(goAimPlacePanel.transform.GetChild(2).gameObject);

            goAimPlacePanelPart = goAimPlacePanel.transform.GetChild(2).gameObject;
            goAimPlacePanelPart.transform.SetParent(gameObject.transform);
            if (GameConfig.plantform == PlantForm.android) {
                goAimPlacePanelPart.transform.localPosition = new Vector3(float.Parse(aimPlaceInfoList.gyroPosX, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.gyroPosY, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.gyroPosZ, CultureInfo.InvariantCulture));
                goAimPlacePanelPart.transform.localScale = Vector3.one * float.Parse(aimPlaceInfoList.gyroPosScale, CultureInfo.InvariantCulture);
            } else {
                goAimPlacePanelPart.transform.localPosition = new Vector3(float.Parse(aimPlaceInfoList.arKitPosX, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.arKitPosY, CultureInfo.InvariantCulture), float.Parse(aimPlaceInfoList.arKitPosZ, CultureInfo.InvariantCulture));
                goAimPlacePanelPart.transform.localScale = Vector3.one * float.Parse(aimPlaceInfoList.arKitScale, CultureInfo.InvariantCulture); ;
            }
            CheckInitShow();
        }

        /// <summary>
        /// Acts only when a toggle turns on; turning one off changes nothing here. The toggle's
        /// name gives the place index.
        /// </summary>
        public void OnClickToggle(Toggle tog) {
            if (tog.isOn) {
                int curIndex = int.Parse(tog.name);
                // Alone place: voice playback stops and only this place's panel and part stay
                // active.
                if (aimPlaceInfos[curIndex].aloneFlag == "Y") {
                    GameEntry.AudioSourcePlayVoiceManager.StopVoice(true);
                    for (int t = 0; t < goAimPlacePanels.Count; t++) {
                        goAimPlacePanels[t].SetActive(curIndex == t);
                    }
                    for (int t = 0; t < goUiSide.Count; t++) {
                        goUiSide[t].SetActive(curIndex == t);
                    }
                } else {
                    // Shared place: this place is shown and only alone-flagged others are hidden,
                    // while other shared places keep their state. Example with flags Y, N, N and
                    // toggle 1 on: place 0 hidden, place 1 shown, place 2 unchanged.
                    for (int t = 0; t < goAimPlacePanels.Count; t++) {
                        if (curIndex != t) {
                            if (aimPlaceInfos[t].aloneFlag == "Y") {
                                goAimPlacePanels[t].SetActive(false);
                                goUiSide[t].SetActive(false);
                            }
                        } else {
                            goAimPlacePanels[t].SetActive(true);
                            goUiSide[t].SetActive(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs from every load callback but acts only once the number of registered places equals
        /// the group's count. It switches on the toggle of the first place with autoDisplay "Y"; if
        /// no place has it, no toggle is switched on.
        /// </summary>
        public void CheckInitShow() {
            if (currentAimGroupInfo.aimPlaceInfoList.Count == aimPlaceInfos.Count) {
                for (int t = 0; t < currentAimGroupInfo.aimPlaceInfoList.Count; t++) {
                    if (currentAimGroupInfo.aimPlaceInfoList[t].autoDisplay == "Y") {
                        goTempParent.transform.GetChild(t).GetComponent<Toggle>().isOn = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Showing makes each part t match toggle t's isOn; hiding turns every part off.
        /// </summary>
        private void SetAimPointActive(bool value) {
            if (value) {
                for (int t = 0; t < goAimPlacePanels.Count; t++) {
                    goAimPlacePanels[t].SetActive(goTempParent.transform.GetChild(t).GetComponent<Toggle>().isOn);
                }
            } else {
                for (int t = 0; t < goAimPlacePanels.Count; t++) {
                    goAimPlacePanels[t].SetActive(value);
                }
            }
        }

        /// <summary>
        /// Showing activates each panel whose toggle is on, and isAlone keeps the flag of the last
        /// such place. Unless that place is alone, every shared place with autoDisplay "Y" is shown
        /// too. Example: places (N, auto), (Y), (N, auto) with toggle 0 on show places 0 and 2;
        /// with toggle 1 on only place 1. Hiding turns every panel off.
        /// </summary>
        private void SetUiSideActive(bool value) {
            if (value) {
                bool isAlone = false;
                for (int t = 0; t < goUiSide.Count; t++) {
                    if (goTempParent.transform.GetChild(t).GetComponent<Toggle>().isOn) {
                        isAlone = aimPlaceInfos[t].aloneFlag == "Y";
                        goUiSide[t].SetActive(goTempParent.transform.GetChild(t).GetComponent<Toggle>().isOn);
                    }
                }
                if (!isAlone) {
                    for (int t = 0; t < goUiSide.Count; t++) {
                        if (aimPlaceInfos[t].aloneFlag != "Y" && aimPlaceInfos[t].autoDisplay == "Y") {
                            goUiSide[t].SetActive(true);
                        }
                    }
                }
            } else {
                for (int t = 0; t < goUiSide.Count; t++) {
                    goUiSide[t].SetActive(value);
                }
            }
        }

        /// <summary>
        /// Destroys every panel in goUiSide, clears the children of the shared model parent, then
        /// calls mapSCommon.DestorySelf.
        /// </summary>
        void DestorySelf() {
            while (goUiSide.Count > 0) {
                GameObject go = goUiSide[0];
                goUiSide.RemoveAt(0);
                // Detaching first takes the panel out of the UI hierarchy at once, since Destroy
                // only removes it at the end of the frame.
                go.transform.SetParent(null);
                GameObject.Destroy(go);
            }
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
            mapSCommon.DestorySelf();
        }

        /// <summary>
        /// Panels hang under the UI root rather than under this sign, so without this loop they
        /// would outlive it; the moved parts are children of this sign and are destroyed with it.
        /// </summary>
        private void OnDestroy() {
            while (goUiSide.Count > 0) {
                GameObject go = goUiSide[0];
                goUiSide.RemoveAt(0);
                go.transform.SetParent(null);
                GameObject.Destroy(go);
            }
        }

        private void OnEnable() {

        }

        /// <summary>
        /// Does nothing before any panel exists. When the map object is inactive as well, panels,
        /// parts and the toggle panel are all hidden; otherwise only the toggle panel is hidden and
        /// panels keep their state.
        /// </summary>
        private void OnDisable() {
            if (goUiSide.Count != 0) {
                if (!mapSCommon.gameObject.activeInHierarchy) {
                    SetUiSideActive(false);
                    SetAimPointActive(false);
                    goSideTogglePanel.SetActive(false);
                } else {
                    goSideTogglePanel.SetActive(false);
                }
            }
        }
    }
}
