/*
 * Carries button events by EventID from poster to listeners with no reference between them.
 * Registering and posting both go through EventDispatcher.Instance, and the extension methods let
 * any behaviour do either as this. Posting an ID with no listener does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DevLib.Observer
{
    public enum EventID
    {
        BtSwingEnter,
        BtSwingExit,
        BTLeftEnter,
        BtLeftExit,
        BTRightEnter,
        BtRightExit,
        BtRestartEnter,
        BtRestartExit
    }

    /// <summary>
    /// An object of the current scene, made on first use, so its listeners go with the scene that
    /// registered them.
    /// </summary>
    public class EventDispatcher : MonoBehaviour
    {
        static EventDispatcher current;
        readonly Dictionary<EventID, Action<Component, object>> listeners = new Dictionary<EventID, Action<Component, object>>();

        public static EventDispatcher Instance
        {
            get
            {
                if (current == null)
                {
                    current = new GameObject("EventDispatcher").AddComponent<EventDispatcher>();
                }
                return current;
            }
        }

        public void RegisterListener(EventID id, Action<Component, object> callback)
        {
            // An ID seen for the first time leaves all null, and null plus callback is just
            // callback; registering one callback twice makes it run twice.
            listeners.TryGetValue(id, out Action<Component, object> all);
            listeners[id] = all + callback;
        }

        public void PostEvent(EventID id, Component sender, object param)
        {
            if (listeners.TryGetValue(id, out Action<Component, object> all))
            {
                // Listeners run in registration order, and one that throws stops those after it.
                all(sender, param);
            }
        }
    }

    public static class EventDispatcherExtension
    {
        public static void RegisterListener(this MonoBehaviour listener, EventID id, Action<Component, object> callback)
        {
            EventDispatcher.Instance.RegisterListener(id, callback);
        }

        public static void PostEvent(this MonoBehaviour sender, EventID id, object param)
        {
            EventDispatcher.Instance.PostEvent(id, sender, param);
        }
    }
}
