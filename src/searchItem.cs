/*
 * One place in a search result. Start shortens the name and location to fit, and a click fires
 * ChooseCommonEventArgs with the name, city and coordinates held in the public fields.
 */
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;

public class searchItem : MonoBehaviour
{
    public Text nameText;
    public Text typeText;
    public Text locationInfo;

    public double longitude;
    public double latitude;
    public string city;
    private string fullName;
    public searchItem()
    {
    }

    void Start()
    {
        TextExtension.SetTextWithEllipsis(locationInfo, locationInfo.text);//字超过设置需要省略号
        fullName = nameText.text;
        TextExtension.SetTextWithEllipsis(nameText, nameText.text);
    }

    void Update()
    {

    }

    public void OnClickChoose()
    {
        GameEntry.Event.Fire(ChooseCommonEventArgs.EventId, new ChooseCommonEventArgs(fullName ?? nameText.text, city, longitude, latitude));
    }
}
