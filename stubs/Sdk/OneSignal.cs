// Stand-in for the OneSignal SDK, used by OneSignalScript. No server is reached: initialization
// prints that the app is registered for push notifications.
using System;

public class OSNotificationOpenedResult
{
}

public static class OneSignal
{
    public enum OSInFocusDisplayOption
    {
        None,
        InAppAlert,
        Notification
    }

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public static OSInFocusDisplayOption inFocusDisplayType;

    public class UnityBuilder
    {
        internal string appId;
        internal NotificationOpened opened;

        public UnityBuilder HandleNotificationOpened(NotificationOpened handler)
        {
            opened = handler;
            return this;
        }

        public void EndInit()
        {
            Console.WriteLine("push notifications registered: " + appId);
        }
    }

    public static UnityBuilder StartInit(string appId)
    {
        return new UnityBuilder { appId = appId };
    }
}
