/*
 * Wraps a native Android local-notification plugin reached through Unity's AndroidJavaClass
 * interop. Start looks up the current Unity activity and the plugin class. Every later schedule,
 * cancel, clear and count call goes through static plugin methods with that activity, so those
 * calls need Start to have run first. Notes are scheduled only when local data has
 * SendNotifications enabled, and the NotificationCategory value doubles as the Android
 * notification ID. The first schedule request registers this GameObject for plugin callbacks,
 * which arrive as JSON in LocalNotificationReceived and are re-raised as OnLocalNotifications
 * events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.LocalDataStore;
using Object = UnityEngine.Object;

namespace BravoNor.LocalNotifications
{
    public class LocalNotificationManager : MonoBehaviour
    {
        [Inject] public ChannelLogger Logger { private get; set; }
        [Inject] public LocalDataProvider LocalDataProvider { private get; set; }
        
        public const string STATIC_INSTANCE_NAME = "_localNotificationManager";

        // This is the name of the full package, used on android to search for the Android plugin jar.
        private const string LocalNotificationPluginPackageName = "com.ea.localnotificationscheduler.LocalNotificationScheduler";

        // Constants to convert input values to strings - this should make calls to the plugin safer, avoiding hard-to-track bugs caused by using different data types compared to in Java.
        public const string CATEGORY_KEY = "category";
        /// <summary>
        /// Key of the optional user-data string inside the JSON that the plugin sends back to
        /// LocalNotificationReceived.
        /// </summary>
        public const string ANDROID_USER_DATA_KEY = "userData";
        public const string ANDROID_NOTIFACTION_ICON = "notification_icon";

        /// <summary>
        /// Both stay null until Start runs GetAndroidLocalNotificationPlugin, and every plugin call
        /// below depends on them.
        /// </summary>
        private AndroidJavaObject activityInstance = null;
        private AndroidJavaClass localNotificationPluginClass = null;

        public delegate void OnLocalNotificationEvent(LocalNotificationData notifData);

        public event OnLocalNotificationEvent OnLocalNotifications;

        /// <summary>
        /// Static, so it is shared by every instance. Once any instance has registered, no other
        /// instance registers again, and callbacks stay bound to the GameObject name that
        /// registered first.
        /// </summary>
        private static bool Registered = false;

        /// <summary>
        /// Values start at 1 and are passed to Android both as the notification ID and as the
        /// category string. ScheduleLocalNotification treats a category of 0 as having no expected
        /// ID.
        /// </summary>
        public enum NotificationCategory
        {
            PackAvailable = 1,
            PackExpiring = 2,
            EventBoostAvailable = 3,
            QuestAvailable = 4,
            InitialInstall = 5,
            Reactivation = 6,
            ReactivationFollowUp = 7,
        }

        /// <summary>
        /// Base payload. NumericCategory identifies the notification, and UserInfo stays null
        /// unless filled with the key/value data decoded from a received notification.
        /// </summary>
        public class LocalNotificationData
        {
            public int NumericCategory;

            public IDictionary UserInfo;

            public LocalNotificationData()
            {
                UserInfo = null;
            }

            public LocalNotificationData(int numericCategory)
            {
                this.NumericCategory = numericCategory;
                UserInfo = null;
            }
        }

        public class AndroidNotificationData : LocalNotificationData
        {
            public string Title;
            public string SubTitle;
            public string Ticker;
            public int WaitTimeInSeconds;

            public AndroidNotificationData()
            {
            }

            public AndroidNotificationData(string title, string subTitle, string ticker, int numericCategory, int waitTimeInSeconds) : base(numericCategory)
            {
                this.Title = title;
                this.SubTitle = subTitle;
                this.Ticker = ticker;
                this.WaitTimeInSeconds = waitTimeInSeconds;
            }

            /// <summary>
            /// Copies every field into a new instance. A non-null UserInfo must actually be a
            /// Dictionary&lt;string, string&gt; or the cast throws; it is copied into a new
            /// dictionary with cloned values.
            /// </summary>
            public static AndroidNotificationData Clone(AndroidNotificationData original)
            {
                var newInstance = new AndroidNotificationData
                {
                    Title = original.Title,
                    SubTitle = original.SubTitle,
                    Ticker = original.Ticker,
                    NumericCategory = original.NumericCategory,
                    WaitTimeInSeconds = original.WaitTimeInSeconds,
                    UserInfo = original.UserInfo == null ? null : CloneDictionaryCloningValues((Dictionary<string, string>)original.UserInfo)
                };

                return newInstance;
            }
        }

        /// <summary>
        /// iOS form. ScheduleLocalNotification only logs when given one and schedules nothing.
        /// </summary>
        public class IOSNotificationData : LocalNotificationData
        {
            public string Content;
            public int BadgeNum;
            public string RingtoneName;
            public string Action;
            public int WaitTimeInSeconds;
            public bool HasAction;

            public IOSNotificationData()
            {
            }

            public IOSNotificationData(string content, int badgeNum, string ringtonName, string action, int numericCategory, int waitTimeInSeconds, bool hasAction = true) : base(numericCategory)
            {
                this.Content = content;
                this.BadgeNum = badgeNum;
                this.RingtoneName = ringtonName;
                this.Action = action;
                this.WaitTimeInSeconds = waitTimeInSeconds;
                this.HasAction = hasAction;
            }

            public static IOSNotificationData Clone(IOSNotificationData original)
            {
                var newInstance = new IOSNotificationData
                {
                    Content = original.Content,
                    BadgeNum = original.BadgeNum,
                    RingtoneName = original.RingtoneName,
                    Action = original.Action,
                    UserInfo = original.UserInfo == null ? null : CloneDictionaryCloningValues((Dictionary<string, string>)original.UserInfo),
                    NumericCategory = original.NumericCategory,
                    WaitTimeInSeconds = original.WaitTimeInSeconds,
                    HasAction = original.HasAction
                };

                return newInstance;
            }
        }

        // Copies a dictionary, inserting a call to ICloneable.Clone on each value during transfer
        public static Dictionary<TKey, TValue> CloneDictionaryCloningValues<TKey, TValue>(Dictionary<TKey, TValue> original) where TValue : ICloneable
        {
            // Uses the same capacity and key comparer as the source, so a case-insensitive
            // dictionary stays case-insensitive in the copy.
            Dictionary<TKey, TValue> ret = new Dictionary<TKey, TValue>(original.Count, original.Comparer);
            foreach (KeyValuePair<TKey, TValue> entry in original)
            {
                // For string values, String.Clone returns the same instance, so copied string
                // dictionaries share their strings.
                ret.Add(entry.Key, (TValue)entry.Value.Clone());
            }
            return ret;
        }

        /// <summary>
        /// Reads the player's SendNotifications setting from local data on every call; nothing is
        /// cached here.
        /// </summary>
        public bool IsLocalNotificationEnabled()
        {
            return LocalDataProvider.GetLocalData().SendNotifications;
        }

        // Returns the local notification count on android
        public int GetLocalNotificationCount()
        {
            return localNotificationPluginClass.CallStatic<int>("GetNotificationCount", activityInstance);
        }

        public void ScheduleLocalNotification(LocalNotificationData localNotif, int timeOffsetInSeconds = 0)
        {
            // The opt-out check runs before the null check, so when notifications are disabled
            // even a null input returns silently.
            if (!IsLocalNotificationEnabled()) {
                return;
            }
            
            if (null == localNotif)
            {
                Logger.LogVerbose("LOCAL_NOTES", "Notification couldn't be scheduled. Input localNotif was NULL.");
                return;
            }

            if (localNotif is IOSNotificationData)
            {
                Logger.LogVerbose("LOCAL_NOTES", "iOSLocalNotificationData is used on non-iOS platform");
            }
            else if (localNotif is AndroidNotificationData)
            {
                var androidNotif = (localNotif as AndroidNotificationData);
                // Negative waits are clamped to 0 on the passed object itself, which changes the
                // caller's instance. timeOffsetInSeconds is added afterwards and is not clamped.
                if (androidNotif.WaitTimeInSeconds < 0)
                {
                    Logger.LogVerbose("LOCAL_NOTES", "A notitication cannot have a negative wait time, setting it to Zero");
                    androidNotif.WaitTimeInSeconds = 0;
                }

                // Arguments are the activity, total delay in seconds, icon name, title, subtitle,
                // ticker, and the category as a string and as an int. The return is treated as the
                // new notification ID, with -1 meaning nothing was scheduled.
                int newNotificationId = this.localNotificationPluginClass.CallStatic<int>("ScheduleLocalNotification", activityInstance, androidNotif.WaitTimeInSeconds + timeOffsetInSeconds,
                    LocalNotificationManager.ANDROID_NOTIFACTION_ICON, androidNotif.Title, androidNotif.SubTitle, androidNotif.Ticker, androidNotif.NumericCategory.ToString(), androidNotif.NumericCategory);

                if (newNotificationId == -1)
                {
                    Logger.LogWarning("LOCAL_NOTES", "Notification couldn't be scheduled, likely you are playing on a platform that doesn't support notifications.");
                }
                else if (androidNotif.NumericCategory != 0 && newNotificationId != androidNotif.NumericCategory)
                {
                    Logger.LogVerbose("LOCAL_NOTES", "Android ScheduleLocalNotification returned invalid notification ID. Input: " + androidNotif.NumericCategory + " output: " + newNotificationId);
                }
                else
                {
                    Logger.LogVerbose("LOCAL_NOTES", "Created notification, ID: " + newNotificationId);
                }
            }
            else
            {
                Logger.LogVerbose("LOCAL_NOTES", "Notification couldn't be scheduled. Input localNotif was neither iOS Data nor Android Data.");
            }
        }

        public void CancelAllLocalNotifications()
        {
            Logger.LogVerbose("LOCAL_NOTES", "CancelAllLocalNotifications");

            // HeroesLocalNotificationComponent calls this before each rebuild, so earlier
            // schedules are dropped before new ones are added.
            this.localNotificationPluginClass.CallStatic("CancelAllNotifications", activityInstance);
        }

        // Cancels a local notication, where category is the actual category of the notification
        public void CancelLocalNotficationCategory(int numericCategory)
        {
            // Cancels by category, which is the same number used as the ID when scheduling. The
            // plugin reports how many notifications it found.
            int cancelCount = this.localNotificationPluginClass.CallStatic<int>("CancelNotification", activityInstance, numericCategory);

            Logger.LogVerbose("LOCAL_NOTES", "Found " + cancelCount + " notifications to cancel for category " + numericCategory);
        }

        // Clear our all received notifications, becareful as this will cancel any notifications that occurred when the user was not in the app as well
        public void ClearReceivedNotifications()
        {
            Logger.LogVerbose("LOCAL_NOTES", "Clearing received notifications");

            this.localNotificationPluginClass.CallStatic("ClearReceivedNotifications", activityInstance);
        }

        // Gets a reference to the plugin's android activity and java class
        private void GetAndroidLocalNotificationPlugin()
        {
            // UnityPlayer.currentActivity is the activity that every plugin call receives as its
            // first argument.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (null != jc)
            {
                activityInstance = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            // Looked up by fully qualified Java class name, which must match the plugin packaged
            // into the Android build.
            localNotificationPluginClass = new AndroidJavaClass(LocalNotificationPluginPackageName);
        }

        // Registers the callback for receiving local notifications
        private void RegisterForEvents()
        {
            if (null != localNotificationPluginClass)
            {
                Logger.LogVerbose("LOCAL_NOTES", "Local notification callback for " + gameObject.name);
                // Passes this GameObject's name and the receiving method name so the plugin's
                // replies reach LocalNotificationReceived on this object. Registered is set only
                // when the plugin class exists.
                this.localNotificationPluginClass.CallStatic("RegisterLocalNotificationCallback", gameObject.name, "LocalNotificationReceived");
                Registered = true;
            }
        }

        private void LocalNotificationReceived(string jsonData)
        {
            Logger.LogVerbose("LOCAL_NOTES", "Got a Local Notfication Callback: " + jsonData);

            Dictionary<string, string> dicUserInfo = new Dictionary<string, string>();

            // Deserialize the JSON we got back
            var json = jsonData;
            // Input that does not deserialize to a JSON object leaves dict null, and the callback
            // is then dropped without raising an event.
            var dict = Json.Deserialize(json) as Dictionary<string, object>;

            if (null != dict)
            {
                LocalNotificationData localNotifData = new LocalNotificationData();

                // Optional - User data
                if (dict.ContainsKey(ANDROID_USER_DATA_KEY))
                {
                    // The value is cast to string, so userData must arrive as a JSON string.
                    dicUserInfo.Add(ANDROID_USER_DATA_KEY, (string)dict[ANDROID_USER_DATA_KEY]);
                }
                else
                {
                    Logger.LogVerbose("LOCAL_NOTES", "Received local notification witho no \"userData\" field.");
                }

                // Optional - Category/ID
                if (dict.ContainsKey(CATEGORY_KEY))
                {
                    dicUserInfo.Add(CATEGORY_KEY, dict[CATEGORY_KEY].ToString());
                    // MiniJSON parses whole numbers as long, so {"category": 5} gives 5. A string
                    // such as "5" or a fractional number fails the int? test and gives 0, though
                    // UserInfo still stores its text.
                    localNotifData.NumericCategory = dict[CATEGORY_KEY] is long ? (int)(long)dict[CATEGORY_KEY] : (dict[CATEGORY_KEY] as int?) ?? 0;
                }
                else
                {
                    Logger.LogVerbose("LOCAL_NOTES", "Received local notification without \"category\" field.");
                }

                localNotifData.UserInfo = dicUserInfo;

                // Optional - Raise an event if one is registered though
                if (OnLocalNotifications != null)
                {
                    OnLocalNotifications(localNotifData);
                }
            }
        }

        private void UnregisterForEvents()
        {
        }

        private void Start()
        {
            this.GetAndroidLocalNotificationPlugin();
        }

        public void Update()
        {
        }

        public void ScheduleLocalNotificationInDays(int days, string text, NotificationCategory category)
        {
            // Converts days to seconds: 2 days gives 2 * 24 * 3600 = 172800. The product is an
            // int, so more than 24855 days exceeds int.MaxValue and wraps.
            var timeOffsetInSeconds = days * 24 * 3600;
            ScheduleLocalNotificationInSeconds(timeOffsetInSeconds, text, category);
        }

        public void ScheduleLocalNotificationInSeconds(int seconds, string text, NotificationCategory category)
        {
            // Callback registration happens lazily on the first schedule request rather than in
            // Start.
            if (!Registered)
            {
                RegisterForEvents();
            }
            // The same text serves as title, subtitle and ticker, and the category's enum value
            // becomes the numeric category. The delay goes into WaitTimeInSeconds, with no extra
            // offset.
            AndroidNotificationData notification = new AndroidNotificationData(text, text, text, (int)category, seconds);
            ScheduleLocalNotification(notification, 0);
        }

        public void ClearBadgeNumber()
        {
            Logger.LogVerbose("LOCAL_NOTES", "ClearBadgeNumber");
        }
    }
}
