/*
 * Payment form for the navigation package passed in as userData. Pay posts an order request, and
 * on success one of two paths follows. With the WX toggle on, it fetches pay parameters from a URL
 * and hands a comma-joined string to CmSDKPageInterface. With the Ali toggle on, it requests order
 * data and hands that over. PayBack receives the SDK result, refreshes GameData's bought and
 * unbought package lists and shows a localized message. The isDoPay flag is shared by these steps:
 * pay click sets it, and each reported failure or PayBack clears it.
 */
using GameFramework.Event;
using TeltaTix;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DealForm : UGuiForm {

	public InputField txtPopCode;
	/// <summary>
	/// Must be a navigationPackageList, as InitDealForm reads its fields straight away.
	/// </summary>
	private navigationPackageList buyPackage;
	/// <summary>
	/// True while a payment is in progress; it makes repeat pay clicks do nothing and keeps Escape
	/// from closing the form.
	/// </summary>
	private bool isDoPay;
	public string payParamUrl = string.Empty;
	public Toggle togWXPay;
	public Toggle togAliPay;
	public Text txtMarketName;
	public Text txtPackageName;
	public Text txtPrice;
	public Text txtPrice1;

	protected internal override void OnInit (object userData)
	{
		base.OnInit (userData);
	}

	protected internal override void OnOpen (object userData)
	{
		base.OnOpen (userData);
		buyPackage = userData as navigationPackageList;
		isDoPay = false;
		InitDealForm ();
	}

	protected internal override void OnUpdate (float elapseSeconds, float realElapseSeconds)
	{
		base.OnUpdate (elapseSeconds, realElapseSeconds);
		// Polled every frame, since Escape is read through Input rather than an event.
		OnClickEscape ();
	}

	protected internal override void OnClose (object userData)
	{
		base.OnClose (userData);
	}


	protected internal override void OnPause ()
	{
		base.OnPause ();
	}

	protected internal override void OnResume ()
	{
		base.OnResume ();
	}

	public void InitDealForm ()
	{
		txtMarketName.text = buyPackage.landMarkName;
		txtPackageName.text = buyPackage.name;
		txtPrice1.text = buyPackage.price;
		// The same price is shown in two text fields.
		txtPrice.text = buyPackage.price;
	}

	/// <summary>
	/// 点击支付按钮
	/// </summary>
	public void OnClickPay ()
	{
		if (isDoPay) {
			return;
		}
		isDoPay = true;
		m2s_get_payOrder m2sMapAreaTypeList = new m2s_get_payOrder ();
		m2sMapAreaTypeList.postValues = new List<postValue> ();
		m2sMapAreaTypeList.postValues.Add (new postValue ("userId", GameEntry.GameData.userId));
		m2sMapAreaTypeList.postValues.Add (new postValue ("packageId", buyPackage.id));
		// The promo code is sent as typed, and cleared after a rejected order.
		m2sMapAreaTypeList.postValues.Add (new postValue ("marketCode", txtPopCode.text));
		m2sMapAreaTypeList.postValues.Add (new postValue ("remark", GameEntry.GameData.userSign));
		M2SInfo m2sInfo = new M2SInfo (m2sMapAreaTypeList, GetAreaTypesSuccess, GetAreaTypesFailure, true);
		GameEntry.WebRequestToServerComponent.SendPostMsg (m2sInfo);
	}

	public void GetAreaTypesSuccess (object obj)
	{
		m2c_get_payOrder m2cMapAreaTypeList = (m2c_get_payOrder)obj;
		Debug.Log ("pay back");
		// The server's resultCode is compared as the string True.
		if (m2cMapAreaTypeList.resultCode == "True") {
			if (togWXPay.isOn) {
				// Builds the pay-parameter URL from the login base URL and the returned order id,
				// with coin and point fixed at 0.
				payParamUrl = GameEntry.WebRequestToServerComponent.GetGameLoginUrl () + "wx/unifiedOrder?orderId=" +
				m2cMapAreaTypeList.dataOrderId + "&coin=0&point=0";
				StartCoroutine (CheckStart ());
			} else if(togAliPay.isOn){
				m2s_get_aliAppPay aliPay = new m2s_get_aliAppPay ();
				aliPay.postValues = new List<postValue> ();
				aliPay.postValues.Add (new postValue("orderId",m2cMapAreaTypeList.dataOrderId));
				aliPay.postValues.Add (new postValue("coin","0"));
				aliPay.postValues.Add (new postValue("point","0"));
				M2SInfo payInfo = new M2SInfo (aliPay, GetAliPaySuccess, GetAliPayFailure, true); 
				GameEntry.WebRequestToServerComponent.SendGetMsg (payInfo);
			}
		} else {
			// A rejected order frees the pay button, clears the code and shows the server's
			// description in a dialog with mode 1.
			isDoPay = false;
			txtPopCode.text = string.Empty;
			DialogParams dp = new DialogParams ();
			dp.Mode = 1;
			dp.Message = m2cMapAreaTypeList.resultDesc;
			UIExtension.OpenDialog (GameEntry.UI,dp);
		}
	}

	public void GetAreaTypesFailure (object obj)
	{
		Debug.Log ("pay failure");
		isDoPay = false;
	}

	public void GetAliPaySuccess (object obj)
	{
		m2c_get_aliAppPay aliPayOrder = (m2c_get_aliAppPay)obj;
		if (aliPayOrder.resultCode == "True") {
			// The Ali order data goes to the SDK with type 2, against type 1 for the WX path;
			// PayBack gets the result.
			CmSDKPageInterface.Instance.InCharge(PayBack,aliPayOrder.data,2);
		}else{
			isDoPay = false;
		}
	}

	public void GetAliPayFailure (object obj)
	{
		isDoPay = false;
	}

	/// <summary>
	/// check是否可以开始支付
	/// </summary>
	/// <returns>The start.</returns>
	IEnumerator CheckStart ()
	{
		// The using block disposes the WWW once the request has been handled.
		using (WWW www = new WWW (payParamUrl)) {
			yield return www;
			Debug.Log (www.text);
			if (www.error != null) {
				Debug.Log ("pay url:" + www.error);
				isDoPay = false;
			} else {
				Debug.Log ("pay url:" + www.text);
				// On success the JSON reply is mapped to ModelTest fields by name, then passed on.
				ModelTest dft = JsonUtility.FromJson<ModelTest> (www.text);
				DoWXPay (dft);
			}
		}
	}

	/// <summary>
	/// 发起微信支付。
	/// </summary>
	/// <param name="dft">Dft.</param>
	void DoWXPay (ModelTest dft)
	{
		// The seven fields are joined with commas in this fixed order.
		string OrderStr = dft.appId + "," + dft.partnerid + "," + dft.prepayid + "," + dft.noncestr + "," + dft.timestamp + "," + dft.package + "," + dft.sign;
		CmSDKPageInterface.Instance.InCharge (PayBack, OrderStr, 1);
	}

	/// <summary>
	/// 支付回调
	/// </summary>
	/// <param name="paySuccess"></param>
	void PayBack (bool paySuccess)
	{
		// Cleared first so the form can be paid again or closed with Escape, whichever way the
		// payment ended.
		isDoPay = false;
		Debug.LogError ("pay back");
		if (paySuccess) {
			//刷新下已拥有的商业区导航路径
			GetAllNavigationPackageY ();
			GetAllNavigationPackageN ();
			Debug.LogError ("pay success");
			//购买成功
			GameEntry.UI.OpenUIForm (UIFormId.MessageForm);
			GameEntry.Event.Fire (ShowMessageEventArgs.EventId, new ShowMessageEventArgs (GameEntry.Localization.GetString ("DealForm.PaySuccess")));
			Close ();
		} else {
			Debug.LogError ("pay failure");
			//购买失败
			GameEntry.UI.OpenUIForm (UIFormId.MessageForm);
			GameEntry.Event.Fire (ShowMessageEventArgs.EventId, new ShowMessageEventArgs (GameEntry.Localization.GetString ("DealForm.PayFailure")));
		}
	}

	/// <summary>
	/// 点击关闭
	/// </summary>
	public void OnClickClosePanelBtn ()
	{
		Close ();
	}

	public void OnClickClosePanel ()
	{
		Close ();
	}

	private void GetAllNavigationPackageY ()
	{
		m2s_get_navigationPackageAll m2sMapAreaTypeList = new m2s_get_navigationPackageAll ();
		m2sMapAreaTypeList.postValues = new List<postValue> ();
		m2sMapAreaTypeList.postValues.Add (new postValue ("userId", GameEntry.GameData.userId));
		m2sMapAreaTypeList.postValues.Add (new postValue ("buyFlag", "Y"));
		M2SInfo m2sInfo = new M2SInfo (m2sMapAreaTypeList, GetOwnerNavigationPackageSuccess, GetOwnerNavigationPackageFailure, true);
		GameEntry.WebRequestToServerComponent.SendGetMsg (m2sInfo);
	}
	private void GetAllNavigationPackageN ()
	{
		m2s_get_navigationPackageAll m2sMapAreaTypeList = new m2s_get_navigationPackageAll ();
		m2sMapAreaTypeList.postValues = new List<postValue> ();
		m2sMapAreaTypeList.postValues.Add (new postValue ("userId", GameEntry.GameData.userId));
		m2sMapAreaTypeList.postValues.Add (new postValue ("buyFlag", "N"));
		M2SInfo m2sInfo = new M2SInfo (m2sMapAreaTypeList, GetNeedBuyNavigationPackageSuccess, GetNeedBuyNavigationPackageFailure, true);
		GameEntry.WebRequestToServerComponent.SendGetMsg (m2sInfo);
	}
	public void GetOwnerNavigationPackageSuccess (object obj)
	{
		GameEntry.GameData.needOwnerNavePackage = obj as m2c_get_navigationPackageAll;
	}

	public void GetOwnerNavigationPackageFailure (object obj)
	{
		// A failed fetch re-sends the same request.
		GetAllNavigationPackageY ();
		Debug.Log ("comment failure");
	}
	public void GetNeedBuyNavigationPackageSuccess (object obj)
	{
		GameEntry.GameData.needBuyNavePackage = obj as m2c_get_navigationPackageAll;
	}

	public void GetNeedBuyNavigationPackageFailure (object obj)
	{
		GetAllNavigationPackageN ();
		Debug.Log ("comment failure");
	}

	public void OnClickEscape ()
	{
		// Input.GetKey is true on every frame the key is held, so a held Escape closes the form on
		// the first frame no payment is running.
		if (!Input.GetKey (KeyCode.Escape) || isDoPay) {
			return;
		}
		Close ();
	}
}
