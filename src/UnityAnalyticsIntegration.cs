/*
 * On start, launches Unity Analytics, then sets the user ID to the profile prefix plus the device
 * identifier.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class UnityAnalyticsIntegration : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_PROJECT_ID");
		UnityAnalytics.SetUserId(ProfileManager.Instance.UserIDPrefix()+SystemInfo.deviceUniqueIdentifier);
	}
}
