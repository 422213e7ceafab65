/*
 * Fetches the user's orders from the server when the form opens and turns each returned order into
 * list rows. The request carries the stored userId and a pageNumber value of "100", and
 * GetOrderSuccess receives the reply. Each order's packageId is looked up through GetPackageInfo,
 * and orders with no matching package are skipped. Status "1" orders get a row in both the paid
 * list and the all-orders list, with a claim button or a claimed marker chosen by a PlayerPrefs
 * key. Status "0" orders get a row in both the pending list and the all-orders list. Claiming goes
 * through a confirm dialog to OnSureGetAward, which sets that key and flips the matching rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameFramework;
using TeltaTix;

    public class OrderForm : UGuiForm
    {
        /// <summary>
        /// Receives a copy of every row built by GetOrderSuccess, whatever the order's status.
        /// </summary>
        public GameObject allOrderParent;
      
        /// <summary>
        /// Holds the status "1" rows; OnSureGetAward searches its direct children by name.
        /// </summary>
        public GameObject alreadyParent;
        /// <summary>
        /// Holds the status "0" rows built from cancleItem.
        /// </summary>
        public GameObject readyParent;
       
        /// <summary>
        /// Row template for status "1" orders: children 1, 4 and 7, and the first child of 6, must
        /// carry a Text, and children 8 and 9 are the two claim states.
        /// </summary>
        public GameObject alreadyItem;
        /// <summary>
        /// Row template for status "0" orders, with the same Text child layout as alreadyItem but
        /// without the claim children.
        /// </summary>
        public GameObject cancleItem;

        public GameObject cancleOrderPanel;
        /// <summary>
        /// The last successful reply, set in GetOrderSuccess.
        /// </summary>
        m2c_get_userOrderPage userOrder;

        protected internal override void OnInit(object userData)
        {
            base.OnInit(userData);
        }
        protected internal override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            // Hidden on every open, so the panel starts closed even if it was left open before.
            cancleOrderPanel.SetActive(false);
            m2s_get_userOrderPage msg = new m2s_get_userOrderPage();
            msg.postValues = new List<postValue>();
            msg.postValues.Add(new postValue("userId", GameEntry.GameData.userId));
            msg.postValues.Add(new postValue("pageNumber", "100"));
            M2SInfo m2sgetOrder = new M2SInfo(msg, GetOrderSuccess, GetOrderFailure, true);
            // The reply arrives later through GetOrderSuccess or GetOrderFailure, so no rows exist
            // yet when OnOpen returns.
            GameEntry.WebRequestToServerComponent.SendGetMsg(m2sgetOrder);
        }
        protected internal override void OnClose(object userData)
        {
            base.OnClose(userData);
            // GetOrderSuccess only appends rows, so each container it fills is passed here on
            // close before the next open rebuilds it.
            CommonTools.DestoryChild(allOrderParent);
            
            CommonTools.DestoryChild(alreadyParent);
            CommonTools.DestoryChild(readyParent);
           
        }
        protected internal override void OnPause()
        {
            base.OnPause();
        }
        protected internal override void OnResume()
        {
            base.OnResume();
        }
        protected internal override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            // Polls Escape every frame; Input.GetKey is true for as long as the key is held.
            OnClickEscape();
        }
        public void OnClickClosePanelBtn()
        {
            Close();
        }
        public void haveGuidePacekageValueChange(Toggle toggle)
        {
            // Mirrors the toggle state onto the object reached by taking the first child three
            // levels down from the toggle.
            toggle.transform.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(toggle.isOn);
        }
       void OnClickOpenCancleOrderPanel()
        {
           
                // Shows the panel that OnOpen hides.
                cancleOrderPanel.SetActive(true);         
        }
        public void GetOrderSuccess(object obj)
        {
           // The reply is read as data.pp, a list of orders with packageId, statusFlag and id.
           userOrder = obj as m2c_get_userOrderPage;
            for (int i = 0; i < userOrder.data.pp.Count; i++)
            {
                // Null when the package id is in neither GameData package list; that order then
                // gets no row.
                navigationPackageList packageInfo=GetPackageInfo(userOrder.data.pp[i].packageId);
                if (packageInfo != null)
                {
                    // statusFlag is compared as a string; any value other than "1" or "0" produces
                    // no row.
                    if (userOrder.data.pp[i].statusFlag == "1")
                    {
                        //判断物品是否发放
                        bool ispayOrder = PlayerPrefs.HasKey("payorder" + userOrder.data.pp[i].id);

                        GameObject alreadyGo = GameObject.Instantiate(alreadyItem);
                        // SetParent keeps the world transform by default, so the scale is reset to
                        // one a few lines below to undo any canvas scaling.
                        alreadyGo.transform.SetParent(alreadyParent.transform);
                        alreadyGo.transform.GetChild(1).GetComponent<Text>().text = packageInfo.landMarkName;
                        alreadyGo.transform.GetChild(4).GetComponent<Text>().text = packageInfo.name;
                        alreadyGo.transform.GetChild(6).GetChild(0).GetComponent<Text>().text = packageInfo.price;
                        alreadyGo.transform.GetChild(7).GetComponent<Text>().text = packageInfo.remark;
                        alreadyGo.transform.localScale = Vector3.one;
                        // The order id becomes the object name, which is how OnSureGetAward finds
                        // this row again.
                        alreadyGo.name = userOrder.data.pp[i].id;
                        // Child 8 is shown while the reward is unclaimed and child 9 once it is
                        // claimed.
                        if (ispayOrder)
                        {
                            alreadyGo.transform.GetChild(8).gameObject.SetActive(false);
                            alreadyGo.transform.GetChild(9).gameObject.SetActive(true);
                        }
                        else
                        {
                            alreadyGo.transform.GetChild(8).gameObject.SetActive(true);
                            alreadyGo.transform.GetChild(9).gameObject.SetActive(false);
                        }
                        alreadyGo.SetActive(true);

                        // A second, identical row for the all-orders container; both copies carry
                        // the same name so OnSureGetAward can update them together.
                        alreadyGo = GameObject.Instantiate(alreadyItem);
                        alreadyGo.transform.SetParent(allOrderParent.transform);
                        alreadyGo.transform.GetChild(1).GetComponent<Text>().text = packageInfo.landMarkName;
                        alreadyGo.transform.GetChild(4).GetComponent<Text>().text = packageInfo.name;
                        alreadyGo.transform.GetChild(6).GetChild(0).GetComponent<Text>().text = packageInfo.price;
                        alreadyGo.transform.GetChild(7).GetComponent<Text>().text = packageInfo.remark;
                        alreadyGo.transform.localScale = Vector3.one;
                        alreadyGo.name = userOrder.data.pp[i].id;
                        if (ispayOrder)
                        {
                            alreadyGo.transform.GetChild(8).gameObject.SetActive(false);
                            alreadyGo.transform.GetChild(9).gameObject.SetActive(true);
                        }
                        else
                        {
                            alreadyGo.transform.GetChild(8).gameObject.SetActive(true);
                            alreadyGo.transform.GetChild(9).gameObject.SetActive(false);
                        }
                        alreadyGo.SetActive(true);
                       
                    }
                    else if (userOrder.data.pp[i].statusFlag =="0")
                    {
                       

                        // Pending rows get no object name and no claim-state children, so
                        // OnSureGetAward never matches them.
                        GameObject cancleitem = GameObject.Instantiate(cancleItem);
                        cancleitem.transform.SetParent(readyParent.transform);
                        cancleitem.transform.GetChild(1).GetComponent<Text>().text = packageInfo.landMarkName;
                        cancleitem.transform.GetChild(4).GetComponent<Text>().text = packageInfo.name;
                        cancleitem.transform.GetChild(6).GetChild(0).GetComponent<Text>().text = packageInfo.price;
                        cancleitem.transform.GetChild(7).GetComponent<Text>().text = packageInfo.remark;
                        cancleitem.transform.localScale = Vector3.one;


                        cancleitem.SetActive(true);

                        // A second copy of the pending row for the all-orders container.
                        cancleitem = GameObject.Instantiate(cancleItem);
                        cancleitem.transform.SetParent(allOrderParent.transform);
                        cancleitem.transform.GetChild(1).GetComponent<Text>().text = packageInfo.landMarkName;
                        cancleitem.transform.GetChild(4).GetComponent<Text>().text = packageInfo.name;
                        cancleitem.transform.GetChild(6).GetChild(0).GetComponent<Text>().text = packageInfo.price;
                        cancleitem.transform.GetChild(7).GetComponent<Text>().text = packageInfo.remark;
                        cancleitem.transform.localScale = Vector3.one;

                        cancleitem.SetActive(true);
                    }

                }
              

            }
        }
      /// <summary>
      /// Searches needOwnerNavePackage first and then needBuyNavePackage, returning the first
      /// package whose id matches or null if none does. Before returning, it writes the enclosing
      /// group's mapName into the package's landMarkName. The returned object is the one stored in
      /// GameData, so that write persists there and is what GetOrderSuccess shows as the landmark
      /// text.
      /// </summary>
      public navigationPackageList GetPackageInfo(string packageid)
        {
            for (int i = 0; i < GameEntry.GameData.needOwnerNavePackage.data.Count; i++)
            {
                for (int j = 0; j < GameEntry.GameData.needOwnerNavePackage.data[i].navigationPackageList.Count; j++)
                {
                    if (GameEntry.GameData.needOwnerNavePackage.data[i].navigationPackageList[j].id == packageid)
                    {
                        GameEntry.GameData.needOwnerNavePackage.data[i].navigationPackageList[j].landMarkName = GameEntry.GameData.needOwnerNavePackage.data[i].mapName;
                        return GameEntry.GameData.needOwnerNavePackage.data[i].navigationPackageList[j];
                    }
                }
            }
            for (int m = 0; m < GameEntry.GameData.needBuyNavePackage.data.Count; m++)
            {
                for (int j =0; j < GameEntry.GameData.needBuyNavePackage.data[m].navigationPackageList.Count; j++)
                {
                    if(GameEntry.GameData.needBuyNavePackage.data[m].navigationPackageList[j].id== packageid)
                    {
                        GameEntry.GameData.needBuyNavePackage.data[m].navigationPackageList[j].landMarkName = GameEntry.GameData.needBuyNavePackage.data[m].mapName;
                        return GameEntry.GameData.needBuyNavePackage.data[m].navigationPackageList[j];
                    }
                }
            }
            return null;
        }
        public void GetOrderFailure(object obj)
        {
            // A failed request only logs a message; the lists stay empty.
            Debug.Log("comment failure");
        }

        public void OnClickEscape()
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                // Closes while Escape is held, checked once per frame from OnUpdate.
                Close();
            }
        }
        /// <summary>
        /// goItem is expected to be a row built by GetOrderSuccess, whose name is the order id.
        /// </summary>
        public void OnClickGetOrderAward(GameObject goItem)
        {
            Debug.Log(goItem.name);
                // Mode 2 shows confirm and cancel buttons; cancelling does nothing, and confirming
                // passes UserData, the order id, to OnSureGetAward.
                GameEntry.UI.OpenDialog(new DialogParams()
                {
                    Mode = 2,
                    Message = GameEntry.Localization.GetString("OrderForm.SureAwardTitle"),
                    ConfirmText = GameEntry.Localization.GetString("Dialog.ConfirmButton"),
                    OnClickConfirm = OnSureGetAward,
                    CancelText = GameEntry.Localization.GetString("Dialog.CancelButton"),
                    OnClickCancel = delegate (object userData) { },
                    UserData = goItem.name
                });          

        }
        /// <summary>
        /// obj is the order id handed over by the dialog.
        /// </summary>
        public void OnSureGetAward(object obj)
        {
            Debug.Log("您已领取了"+obj.ToString());
            // Only the presence of this key is checked later, so the stored value 1 itself is not
            // read.
            PlayerPrefs.SetInt("payorder"+obj.ToString(), 1);
            // Flips the first row in the paid list whose name equals the id; the break stops after
            // that match.
            for (int i = 0; i < alreadyParent.transform.childCount; i++)
              {
                if(alreadyParent.transform.GetChild(i).name== obj.ToString())
                {
                    alreadyParent.transform.GetChild(i).GetChild(8).gameObject.SetActive(false);
                    alreadyParent.transform.GetChild(i).GetChild(9).gameObject.SetActive(true);
                    break;
                }

            }
            // The same flip on the all-orders copy, so the two lists agree without a reload.
            for (int i = 0; i < allOrderParent.transform.childCount; i++)
            {
                if (allOrderParent.transform.GetChild(i).name == obj.ToString())
                {
                    allOrderParent.transform.GetChild(i).GetChild(8).gameObject.SetActive(false);
                    allOrderParent.transform.GetChild(i).GetChild(9).gameObject.SetActive(true);
                    break;
                }

            }
        }
    }
