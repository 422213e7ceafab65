/*
 * Shows one calendar day cell named as yyyyMMdd: Start fills its labels, turns its Toggle on only
 * for today, joins the parent's ToggleGroup and flags days on which a listed schedule starts;
 * Choose stores the picked name in GameData.
 */
using System;
using GameFramework.DataTable;
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;

public class DataItem : MonoBehaviour {

	public Text weekText;
	public Text dataText;
	public Text lunarText;
	public GameObject chooseImage;
	public GameObject scheduleImage;
	public GameObject oldImage;
	
	void Start ()
	{
		// Characters 6–7 of the name are the day, e.g. a name ending in 07 shows 07.
		dataText.text = transform.name.Substring (6, 2);
		scheduleImage.SetActive (false);
		oldImage.SetActive (false);
		if (DateTime.Now.ToString ("yyyyMMdd") == transform.name) {
			transform.GetComponent<Toggle> ().isOn = true;
		} else {
			transform.GetComponent<Toggle> ().isOn = false;
		}
		IDataTable<DRMarketSchedule> dtMarketSchedule = GameEntry.DataTable.GetDataTable<DRMarketSchedule> ();
		for (int i = 0; i < GameEntry.GameData.IdAddList.Count; i++) {
			if (dtMarketSchedule.GetDataRow (int.Parse (GameEntry.GameData.IdAddList [i])).StartDate == transform.name) {
				// As integers, yyyyMMdd values sort like dates, so this is true for today or
				// later.
				if (int.Parse (transform.name) >= int.Parse (DateTime.Now.ToString ("yyyyMMdd"))) {
					scheduleImage.SetActive (true);
				} else {
					oldImage.SetActive (true);
				}
				// Only the first matching schedule counts.
				break;
			} else {
				scheduleImage.SetActive (false);
				oldImage.SetActive (false);
			}
		}
		weekText.text = weekDay (DateTime.Now.Year, DateTime.Now.Month, int.Parse (transform.name.Substring (6, 2)));
		transform.GetComponent<Toggle> ().group = transform.parent.GetComponent<ToggleGroup> ();
	}

	void Update ()
	{
		
	}

	public void Choose ()
	{
		chooseImage.SetActive (true);
		GameEntry.GameData.toggleName = transform.name;
	}
		
	private string weekDay (int year, int month, int date)
	{
		// January and February count as months 13 and 14 of the prior year, so the formula below
		// yields 0 for Monday through 6 for Sunday.
		if (month == 1) {
			year--;
			month = 13;
		} else if (month == 2) {
			year--;
			month = 14;
		}
		int week = (date + 2 * month + 3 * (month + 1) / 5 + year + year / 4 - year / 100 + year / 400) % 7;
		string week_str = string.Empty;
		switch (week + 1) {
		case 1:
			week_str = "一";
			break;
		case 2:
			week_str = "二";
			break;
		case 3:
			week_str = "三";
			break;
		case 4:
			week_str = "四";
			break;
		case 5:
			week_str = "五";
			break;
		case 6:
			week_str = "六";
			break;
		case 7:
			week_str = "日";
			break;
		default:
			break;
		}
		return week_str;
	}
}
