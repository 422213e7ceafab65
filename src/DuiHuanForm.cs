/*
 * Lists ten identical item buttons, each of which opens one shared detail panel that CloseDetai
 * hides again.
 */
using GameFramework.Event;
using TeltaTix;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class DuiHuanForm : UGuiForm {
	public GameObject duiHuanItem;
	public GameObject duiHuanParent;
	public GameObject duiHuanDetai;
	protected internal override void OnInit (object userData)
	{
		base.OnInit (userData);
		// The detail panel starts hidden, and the items are built here in OnInit rather than
		// OnOpen, so opening the form adds none.
		duiHuanDetai.SetActive (false);
		createItem ();
	}

	protected internal override void OnOpen (object userData)
	{
		base.OnOpen (userData);
	}

	protected internal override void OnResume ()
	{
		base.OnResume ();
	}

	protected internal override void OnUpdate (float elapseSeconds, float realElapseSeconds)
	{
		base.OnUpdate (elapseSeconds, realElapseSeconds);
	}

	protected internal override void OnClose (object userData)
	{
		base.OnClose (userData);
	}

	private void createItem ()
	{
		for (int i = 0; i < 10; i++) {
			GameObject tempItem = Instantiate (duiHuanItem);
			tempItem.transform.SetParent (duiHuanParent.transform);
			// SetParent keeps the world transform by default, so local scale is reset to 1 to undo
			// any parent scaling.
			tempItem.transform.localScale = Vector3.one;
			tempItem.GetComponent<Button> ().onClick.AddListener(delegate() {
				ShowDetail();	
			}); 
		}
	}

	private void ShowDetail ()
	{
		duiHuanDetai.SetActive (true);
	}

	public void CloseDetai ()
	{
		duiHuanDetai.SetActive (false);
	}

	public void OnClickCloseBtn ()
	{
		Close ();
	}
}
