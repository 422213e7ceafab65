/*
 * Shows the description and picture of the DRBagItem row whose id is passed as userData, appending
 * a usable date range and a validity period in days when those columns are set.
 */
using GameFramework.DataTable;
using GameFramework.Event;
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;

public class DesForm : UGuiForm {
	public Text desText;
	public Image imageDetail;
	private IDataTable<DRBagItem> dRBags;
	protected internal override void OnInit (object userData)
	{
		base.OnInit (userData);
	}

	protected internal override void OnOpen (object userData)
	{
		base.OnOpen (userData);
		Debug.Log ("userData="+userData);
		dRBags = GameEntry.DataTable.GetDataTable<DRBagItem>();
		// userData must be a boxed int row id; the cast throws otherwise.
		desText.text = dRBags.GetDataRow ((int)userData).PropsDescribe;
		// A value of "0" in both date columns means no range; either one set adds the range text.
		if (dRBags.GetDataRow ((int)userData).StartDate != "0" || dRBags.GetDataRow ((int)userData).FinishDate != "0") {
			desText.text += "。在：" + dRBags.GetDataRow ((int)userData).StartDate + "-" + dRBags.GetDataRow ((int)userData).FinishDate+"内可以使用。";
		}
		if (dRBags.GetDataRow ((int)userData).InDate != 0) {
			desText.text += "有效期为：" + dRBags.GetDataRow ((int)userData).InDate + "天";
		}
		ResourceUtility.LoadUISprite("ImgPath/"+dRBags.GetDataRow ((int)userData).ImgPath+".png", imageDetail, false);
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

	public void OnClickCloseBtn ()
	{
		Close ();
	}
}
