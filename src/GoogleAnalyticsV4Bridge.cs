/*
 * On start, fills the sibling GoogleAnalyticsV4 component with the bundle's tracking id for every
 * platform, sets the bundle id and version, initializes it and logs one screen view. With a null
 * or empty id, nothing is configured and nothing is sent.
 */
using Alsanor.UnityFramework;
using UnityEngine;

[RequireComponent(typeof(GoogleAnalyticsV4))]
public class GoogleAnalyticsV4Bridge : MonoBehaviour
{
    GoogleAnalyticsV4 _gaV4;

    void Start()
    {
        _gaV4 = GetComponent<GoogleAnalyticsV4>();
        if(!string.IsNullOrEmpty(BundleInfo.googleAnalyticsTrackingId))
        {
            InitializeTracking(BundleInfo.googleAnalyticsTrackingId);
            SendTrackingCall();
        }
    }

    void InitializeTracking(string trackingId)
    {
        _gaV4.androidTrackingCode = trackingId;
        _gaV4.IOSTrackingCode = trackingId;
        _gaV4.otherTrackingCode = trackingId;
        _gaV4.bundleIdentifier = Application.bundleIdentifier;
        _gaV4.bundleVersion = BundleInfo.version.ToString(3);
        // Every field is set before Initialize, so the component starts with the configured codes.
        _gaV4.Initialize();
    }

    void SendTrackingCall()
    {
        _gaV4.LogScreen("Init Scene");
    }
}
