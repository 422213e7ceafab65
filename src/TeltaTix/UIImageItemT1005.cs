/*
 * Drives a two-panel AR sign item. The main panel shows one box per group "1" content entry, and
 * the detail panel shows a 3D model rendered to a texture for the chosen box. InitItemT1000 must
 * be called first: it stores the data, sorts the group "1" entries into arChild and fills the
 * boxes, whose positions match arChild. OnClickBox loads a model under the shared raw-model parent
 * and switches panels. Drags then turn that model and zoom its image, and OnClickBoxCloseBtn
 * returns to the main panel. OnClickMulBtn opens the follow-up tips form from the group "2" entry
 * and tears the item down.
 */
using System.Collections.Generic;
using GameFramework.Event;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TeltaTix
{
    public class UIImageItemT1005 : UIImageItemBase, IDragHandler, IBeginDragHandler
    {
        //传递的数据
        [HideInInspector]
        private mapSignCommon mapSCommon;

        private AimPlaceInfoList marketMapBox;
        private ArContentList arContent;
        /// <summary>
        /// Holds the groupId "2" entry. If several exist, the last one in list order is kept. It
        /// stays null when none exists, and then OnClickMulBtn skips the tips form.
        /// </summary>
        private ArContentList arNextChild;
        /// <summary>
        /// Group "1" entries sorted ascending by remark1. Position i fills child i of goBoxs and is
        /// what OnClickBox reads for box i+1.
        /// </summary>
        private List<ArContentList> arChild = new List<ArContentList>();


        public RawImage modelImage;

        public Text txtTitle;

        public Text txtDes;

        public Text txtBtnAcount;

        public Scrollbar txtScrollBar;
        private GameObject goModel;
        public GameObject goMainPanel;
        public GameObject goBoxDesPanel;

        public GameObject goBoxs;

        public Text txtMainBtnAcount;
        public Text txtTip;

        public Text modelTips;

        /// <summary>
        /// Baseline image scale captured at drag start, to which OnDrag adds the vertical drag
        /// offset.
        /// </summary>
        private float currentModelScanle = 1f;
        private float willModelScanle = 1f;
        private Vector3 modelAimPlace = Vector3.zero;
        private float speedx = 100;
        private float speedy = 100;
        /// <summary>
        /// Model yaw in degrees captured at drag start, used as the base for OnDrag's horizontal
        /// rotation.
        /// </summary>
        private float currentModelAngle;


        public void InitItemT1000(AimPlaceInfoList mmb, mapSignCommon sc, ArContentList arc)
        {
            marketMapBox = mmb;
            mapSCommon = sc;
            arContent = arc;
            txtScrollBar.value = 1;
            modelImage.texture = GameEntry.entityRenderManager.RenderCameraNo1.targetTexture;
            txtTip.text = GameEntry.Localization.GetString("ArContent.1005tip");
            modelTips.text = GameEntry.Localization.GetString("imagesignT1003.Tips");
            goMainPanel.SetActive(true);
            goBoxDesPanel.SetActive(false);

            // RangeArChild must run before FillMainFrom, which reads arChild to fill the boxes.
            RangeArChild();
            FillMainFrom();
        }

        private void Update()
        {
        }

        private void RangeArChild()
        {
            List<ArContentList> arChildParent = new List<ArContentList>();

            for (int i = 0; i < marketMapBox.arContentList.Count; i++)
            {
                if (marketMapBox.arContentList[i].groupId == "1")
                {
                    arChildParent.Add(marketMapBox.arContentList[i]);
                }
                else if (marketMapBox.arContentList[i].groupId == "2")
                {
                    arNextChild = marketMapBox.arContentList[i];
                }
            }

            // Each pass takes the entry with the largest remark1 and inserts it at the front, so
            // arChild ends in ascending order. For example, remark1 values 3, 1, 2 give [3], then
            // [2, 3], then [1, 2, 3]. On ties the earliest entry wins because the comparison is
            // strict.
            while (arChildParent.Count > 0)
            {
                if (arChildParent.Count == 1)
                {
                    arChild.Insert(0, arChildParent[0]);
                    arChildParent.Remove(arChildParent[0]);
                }
                else
                {
                    var maxItem = arChildParent[0];
                    for (int i = 1; i < arChildParent.Count; i++)
                    {
                        // int.Parse throws a FormatException when remark1 is not a plain integer,
                        // so every group "1" entry needs a numeric remark1 once two or more are
                        // compared.
                        if (int.Parse(maxItem.remark1) < int.Parse(arChildParent[i].remark1))
                        {
                            maxItem = arChildParent[i];
                        }
                    }

                    arChild.Insert(0, maxItem);
                    arChildParent.Remove(maxItem);
                }
            }
        }

        private void FillMainFrom()
        {
            txtMainBtnAcount.text = arContent.text;
            // goBoxs needs at least as many children as arChild has entries. Each box uses child 1
            // as its label (remark3) and child 2 as the image downloaded from remark2.
            for (int i = 0; i < arChild.Count; i++)
            {
                goBoxs.transform.GetChild(i).gameObject.SetActive(true);
                goBoxs.transform.GetChild(i).GetChild(1).GetComponent<Text>().text = arChild[i].remark3;
                GameEntry.ImageDownLoadHelper.DownLoadImage(arChild[i].remark2,goBoxs.transform.GetChild(i).GetChild(2).GetComponent<Image>());
            }
        }

        public void OnClickBoxCloseBtn()
        {
            if (goModel != null)
            {
                // Undoes any drag zoom on the model image so the next opened box starts at scale
                // 1.
                modelImage.transform.localScale = Vector3.one;
            }

            goMainPanel.SetActive(true);
            goBoxDesPanel.SetActive(false);
            GameEntry.AudioSourcePlayVoiceManager.StopVoice(true);
        }

        public void OnClickMulBtn()
        {
            if (arNextChild != null)
            {
                TipsGuideNextParams tnp = new TipsGuideNextParams();
                tnp.imagename = arNextChild.remark2;
                tnp.title = arNextChild.remark1;
                tnp.btnText = arNextChild.remark3;
          
                    tnp.posx = arNextChild.remark4;
                    tnp.posy = arNextChild.remark5;
              
             
                GameEntry.UI.OpenUIForm(UIFormId.Tips10Form, tnp);
                // Mission event code 2 carries the box id, fired after the tips form is opened.
                GameEntry.Event.Fire(MissionOriginEventArgs.EventId,new MissionOriginEventArgs(2,marketMapBox.id));
            }

            // Runs whether or not a follow-up entry exists.
            DestorySelf();
        }

        public void OnClickBox(GameObject go)
        {
            int index = 0;
            // Names other than box1 to box4 fall through to index 0, the first box.
            if (go.name == "box1")
            {
                index = 0;
            }
            else if (go.name == "box2")
            {
                index = 1;
            }
            else if (go.name == "box3")
            {
                index = 2;
            }
            else if (go.name == "box4")
            {
                index = 3;
            }

            // Empties the shared model parent so the previous box's model is gone before the new
            // one is added under it.
            CommonTools.DestoryChild(GameEntityCompment.Instances.goRawModelParent);
            txtTitle.text = arChild[index].remark5;
            txtDes.text = arChild[index].remark6;
            txtBtnAcount.text = arChild[index].remark7;
            // The path is "market" plus the current market id, a slash and remark4. For example,
            // market id 12 with remark4 "lamp" gives "market12/lamp".
            GameObject target = AssetBundleLoadModel.Instance.LoadModelByName("market" + GameEntry.GameData.aCurrentMarketMap.id +"/"+ arChild[index].remark4);
            LoadRoleModel(target);
            GameEntry.AudioSourcePlayVoiceManager.PlayVoice(arChild[index].remark10);
            goMainPanel.SetActive(false);
            goBoxDesPanel.SetActive(true);
        }

        private void LoadRoleModel(GameObject target)
        {
            goModel = GameObject.Instantiate<GameObject>(target);
            goModel.transform.SetParent(GameEntityCompment.Instances.goRawModelParent.transform);
            goModel.transform.localPosition = Vector3.zero;
            goModel.transform.localScale = Vector3.one;
            goModel.transform.Rotate(new Vector3(0, 0, 0));
            goModel.SetActive(true);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (goModel != null)
            {
                // Capturing both values here lets OnDrag compute absolute values from the press
                // position instead of adding per-frame deltas.
                currentModelAngle = goModel.transform.rotation.eulerAngles.y;
                currentModelScanle = modelImage.transform.localScale.x;
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (goModel != null)
            {
                // Yaw is the start angle minus the horizontal drag distance in pixels, read as
                // degrees. Starting at 30 and dragging 50 pixels right gives -20, so the model
                // turns against the drag direction.
                goModel.transform.rotation = Quaternion.Euler(0, eventData.pressPosition.x - eventData.position.x + currentModelAngle, 0);
            }

            // Each 100 pixels of upward drag adds 1 to the scale, clamped to 0.5..4. From a
            // baseline of 1, dragging 150 pixels up gives 2.5, and dragging 100 pixels down gives
            // 0, which is clamped to 0.5. Scaling runs even when no model is loaded.
            willModelScanle = currentModelScanle + (eventData.position.y - eventData.pressPosition.y) / 100.0f;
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


        private void DestorySelf()
        {
            // Empties the shared model parent before handing teardown to mapSCommon.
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
