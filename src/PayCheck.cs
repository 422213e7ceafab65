/*
 * Fetches payment parameters as JSON from url and shows the raw reply or the error in txtRes. It
 * keeps the parameters as one comma-joined string, which the pay button passes to
 * CmSDKPageInterface.InCharge; before a successful check that string is empty.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PayCheck : MonoBehaviour {

    public Text txtRes;
    string getpayInfo = string.Empty;
    public string url = "http://203.0.113.10:8081/payserver/wwpay.txt";

    // Use this for initialization
    void Start () {
    
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClickPayButton()
    {
        CmSDKPageInterface.Instance.InCharge(PayBack, getpayInfo);
    }

    void PayBack(bool paySuccess)
    {
        Debug.Log("pay back");
    }

    public void OnClickCheckPayCheck()
    {
        StartCoroutine(CheckStart());
    }

    IEnumerator CheckStart()
    {
        using (WWW www = new WWW(url))
        {
            yield return www;
            Debug.Log(www.text);
            if (www.error != null)
            {
                txtRes.text = www.error;
            }
            else
            {
                txtRes.text = www.text;
                ModelTest model = JsonUtility.FromJson<ModelTest>(www.text);
                // Joined in the order appId, partnerid, prepayid, noncestr, timestamp, package,
                // sign, which differs from ModelTest's field order. A field missing from the JSON
                // stays null and becomes an empty slot.
                getpayInfo = model.appId + "," + model.partnerid + "," + model.prepayid + "," + model.noncestr + "," + model.timestamp + "," + model.package + "," + model.sign;
            }
        }
    }

}

[System.Serializable]
public class ModelTest
{
    public string appId;
    public string partnerid;
    public string package;
    public string noncestr;
    public string timestamp;
    public string prepayid;
    public string sign;
}
