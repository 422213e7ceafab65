/*
 * postValue pairs a name with a value for request lists. JsonValueHelper reads optional fields
 * from a LitJson object and falls back to a given default.
 */
using TeltaTix;
using LitJson;

/// <summary>
/// Plain name and value pair held in an IMsgBase's postValues list.
/// </summary>
public class postValue {
    public string name;
    public string value;
    public postValue (string _name,string _value) {
        name = _name;
        value = _value;
    }
}

public static class JsonValueHelper {
    /// <summary>
    /// jd must be a JSON object, since Inst_Object is its key map. A missing key, a null value or
    /// an empty string all return defaultValue. Otherwise the value's text form is returned.
    /// </summary>
    public static string CheckJsonValue(LitJson.JsonData jd, string value, string defaultValue = "") {
        string temp = defaultValue;
        if (jd.Inst_Object.ContainsKey(value) && jd.Inst_Object[value] != null) {
            temp = jd.Inst_Object[value].ToString();
        }
        // This check makes an empty value behave like a missing one. With defaultValue "0", both
        // "" and an absent key give "0", while "5" gives "5".
        if(temp == string.Empty) {
            temp = defaultValue;
        }
        return temp;
    }
}
