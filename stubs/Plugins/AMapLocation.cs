// Stand-in for the AMap (Gaode) location SDK wrapper: holds the location the host gives and reports it as LocationSuccessEventArgs.
using UnityEngine;
using TeltaTix;

public class AMapLocation : MonoBehaviour
{
    static AMapLocation instance;
    static bool known, started;
    static double latitude, longitude;
    static string city = string.Empty, address = string.Empty, aoi = string.Empty;

    public static AMapLocation Instance
    {
        get
        {
            if (instance == null) instance = new GameObject("AMapLocation").AddComponent<AMapLocation>();
            return instance;
        }
    }

    void Awake() { instance = this; }

    // Starts locating: the fix (now, or when the host gives one) comes as LocationSuccessEventArgs.
    public void Init()
    {
        started = true;
        if (known) Report();
    }

    public string GetCity() { return city; }
    public string GetAoiInfo() { return aoi; }
    public string GetStreetNum() { return string.Empty; }
    public string GetLocationInfo() { return address; }
    public double GetLatitude() { return latitude; }
    public double GetLongitude() { return longitude; }

    internal static string Address { get { return address; } }

    internal static void Report()
    {
        if (GameEntry.Event != null) GameEntry.Event.Fire(Instance, new LocationSuccessEventArgs(address));
    }

    // Host side: the phone's position fix (the address is the city; no named place).
    internal static void SetLocation(double lat, double lon, string cityName)
    {
        latitude = lat;
        longitude = lon;
        city = cityName ?? string.Empty;
        address = city;
        known = true;
        if (started) Report();
    }

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void HookReset() { EngineLoop.OnReset += Reset; }

    internal static void Reset()
    {
        known = started = false;
        latitude = longitude = 0;
        city = address = aoi = string.Empty;
        instance = null;
    }
}
