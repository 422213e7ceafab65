// Stand-in for the iOS location bridge (LocationTest): refreshes the fix that AMapLocation holds.
using UnityEngine;

public class LocationTest : MonoBehaviour
{
    public static LocationTest _instance;

    public string commonLocationInfo { get { return AMapLocation.Address; } }

    void Awake() { _instance = this; }

    public void getIosLocation() { AMapLocation.Instance.Init(); }
}
