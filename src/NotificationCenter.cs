/*
 * Name-based message hub: GameObjects register under a notification name, and posting that name
 * calls SendMessage with the Notification on each registered GameObject, so any component there
 * with a method of that name receives it. DefaultCenter finds or creates one center, keeps it
 * across scene loads and caches it, and extra centers destroy themselves in Awake. Notification
 * carries sender, name and optional data and is built only through Create. Destroyed observers are
 * pruned after each post.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter : MonoBehaviour {
    #region public properties

    public class Notification
    {
        private GameObject sender;
        private string name;
        private object data;
        
        private Notification(GameObject aSender, string aName, object aData)
        {
            sender = aSender;
            name = aName;
            data = aData;
        }

        public GameObject Sender { get { return sender; } }
        public string Name { get { return name; } }
        public object Data { get { return data; } }

        public static Notification Create(GameObject aSender, string aName)
        {
            return Create(aSender, aName, null);
        }

        public static Notification Create(GameObject aSender, string aName, object aData)
        {
            return new Notification(aSender, aName, aData);
        }
    }

    public static NotificationCenter DefaultCenter
    {
        get
        {
            // The scene is searched first; a new GameObject is created only if no center exists.
            if (defaultCenter == null)
            {
                defaultCenter = FindObjectOfType(typeof (NotificationCenter)) as NotificationCenter;

                if (defaultCenter == null)
                {
                    GameObject notificationCenterObject = new GameObject("Default Notification Center");
                    defaultCenter = notificationCenterObject.AddComponent<NotificationCenter>();
                }

                // Applied to both found and created centers so registrations survive scene
                // changes.
                DontDestroyOnLoad(defaultCenter.gameObject);
            }
            return defaultCenter;
        }
    }

    #endregion

    #region private properties

    private static NotificationCenter defaultCenter;
    /// <summary>
    /// Maps each notification name to its observer GameObjects; an observer appears at most once
    /// per name.
    /// </summary>
    private Dictionary<string, List<GameObject>> notifications = new Dictionary<string, List<GameObject>>();

    #endregion

    #region interface methods

    void Awake()
    {
        // A center already cached through DefaultCenter before its Awake runs is defaultCenter
        // itself, so it passes this check and stays.
        if (defaultCenter == null)
        {
            defaultCenter = this;
        }
        else if (defaultCenter != this)
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        notifications.Clear();
        notifications = null;
        // Clears the static reference so the next DefaultCenter call searches or creates again.
        defaultCenter = null;
    }

    #endregion

    #region methods

    public void AddObserver(GameObject observer, string name)
    {
        AddObserver(observer, name, null);
    }

    void AddObserver(GameObject observer, string name, GameObject sender)
    {
        // Empty or null names are rejected with a log and nothing is registered.
        if (string.IsNullOrEmpty(name))
        {
            Debug.Log("Null name specified for notification in AddObserver.");
            return;
        }

        if (!notifications.ContainsKey(name))
        {
            notifications.Add(name, new List<GameObject>());
        }

        List<GameObject> observers = notifications[name];
        // Repeat registrations are ignored, so each observer gets one message per post.
        if (!observers.Contains(observer))
        {
            observers.Add(observer);
        }
    }

    public void RemoveObserver(GameObject observer, string name, bool postponed)
    {
        if (postponed)
        {
            // The delayed removal lets an observer unsubscribe from inside its own handler, since
            // removing from the list while PostNotification is iterating it with foreach would
            // throw.
            StartCoroutine(RemoveObserverCoroutine(observer, name));
        }
        else
        {
            RemoveObserver(observer, name);
        }
    }

    public IEnumerator RemoveObserverCoroutine(GameObject observer, string name)
    {
        yield return 0;
        RemoveObserver(observer, name);
    }

    public void RemoveObserver(GameObject observer, string name)
    {
        if (!notifications.ContainsKey(name))
        {
            return;
        }

        List<GameObject> observers = notifications[name];

        if (observers != null)
        {
            if (observers.Contains(observer))
            {
                observers.Remove(observer);
            }

            // An emptied list is dropped, so posting that name later only logs that no list
            // exists.
            if (observers.Count == 0)
            {
                notifications.Remove(name);
            }
        }
    }

    public void PostNotification(GameObject aSender, string aName)
    {
        PostNotification(aSender, aName, null);
    }

    public void PostNotification(GameObject aSender, string aName, object aData)
    {
        PostNotification(Notification.Create(aSender, aName, aData));
    }

    public void PostNotification(Notification aNotification)
    {
        if(string.IsNullOrEmpty(aNotification.Name)) {
            Debug.Log("Null name sent to PostNotification.");
            return;
        }
        
        // Posting a name that nobody has registered only logs and returns.
        if(!notifications.ContainsKey(aNotification.Name)) {
            Debug.Log("Notify list not found in PostNotification.");
            return;
        }
        
        List<GameObject> observers = notifications[aNotification.Name];
        if(observers == null) {
            Debug.Log("Notify list not found in PostNotification.");
            return;
        }

        // Destroyed observers compare equal to null under Unity's overloaded equality; they are
        // gathered here and removed after the loop, because the list cannot change during foreach.
        List<GameObject> invalids = new List<GameObject>();

        foreach(GameObject observer in observers) {
            if(observer == null) {
                invalids.Add(observer);
            } else {
                // DontRequireReceiver lets GameObjects without a matching method be skipped
                // silently.
                observer.SendMessage(aNotification.Name, aNotification, SendMessageOptions.DontRequireReceiver);
            }
        }

        foreach (GameObject invalid in invalids) {
            observers.Remove(invalid);
        }
    }

    #endregion
}
