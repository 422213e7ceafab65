/*
 * Fills one saved-place row from a PlayerPrefs string keyed by this object's name. On click, it
 * fires ChooseCommonEventArgs with the place name, city, longitude and latitude.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TeltaTix;

public class CommonPlaceItem : MonoBehaviour
{
    public Text nameText;
    public Text typeText;
    public Text locationInfo;

    public double longitude;
    public double latitude;
    public string city;
    // Start is called before the first frame update
    void Start()
    {
       SplitLocation(PlayerPrefs.GetString(transform.name ));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void SplitLocation(string content)
    {
        // Expects at least six '|' fields, in the order city, location text, name, longitude,
        // latitude, type. Fewer fields or non-numeric coordinates make Start throw.
        string[] splitter= content.Split('|');
        city = splitter[0 ];
        locationInfo.text = splitter[1];
        nameText.text = splitter[2];
        longitude = double.Parse(splitter[3]);
        latitude = double.Parse(splitter[4]);
        typeText.text = splitter[5];

        // Places the type label's parent just right of the name text, at the name's x plus its
        // preferred width, at the same y.
        typeText.transform.parent.localPosition = new Vector3(nameText.GetComponent<RectTransform>().anchoredPosition.x + LayoutUtility.GetPreferredWidth(nameText.GetComponent<RectTransform>()), nameText.GetComponent<RectTransform>().anchoredPosition.y);
        TextExtension.SetTextWithEllipsis(locationInfo, locationInfo.text);

    }
    public void OnClickChoose()
    {
        GameEntry.Event.Fire(ChooseCommonEventArgs.EventId, new ChooseCommonEventArgs(nameText.text, city, longitude, latitude));

    }
}
