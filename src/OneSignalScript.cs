/*
 * Starts OneSignal push notifications when the scene starts, sends opened notifications to
 * HandleNotificationOpened, and shows notifications even while the app is in focus.
 */
using UnityEngine;

public class OneSignalScript : MonoBehaviour {

	void Start () {
		OneSignal.StartInit ("YOUR_ONESIGNAL_APP_ID").HandleNotificationOpened(HandleNotificationOpened).EndInit();
		OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
	
	}
	private static void HandleNotificationOpened(OSNotificationOpenedResult result) {
	}
}
