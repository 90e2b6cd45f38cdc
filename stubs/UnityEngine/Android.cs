// Stand-in for the Unity engine's Android bridge (AndroidJavaObject, AndroidJavaClass). There is no Java
// VM here: the few Java members below are answered from the host (java.util.Locale, the player's
// activity, its files folders (the persistent data folder) and the device's Android id), the local
// notification plugin keeps each note scheduled (by its id) until it is cancelled, and the
// performance-memory plugin reads this process's resident memory; every other field or call gives
// the type's default value (null for an object).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;

        private string path; // a java.io.File's path

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        internal AndroidJavaObject(string className, bool unused) { this.className = className; }

        public virtual void Dispose() { }

        public void Call(string methodName, params object[] args) { Answer(className, methodName, false, args); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Convert<ReturnType>(className == "java.io.File" && methodName == "getAbsolutePath" ? path : Answer(className, methodName, false, args)); }

        public void CallStatic(string methodName, params object[] args) { Answer(className, methodName, true, args); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Convert<ReturnType>(Answer(className, methodName, true, args)); }

        public FieldType Get<FieldType>(string fieldName) { return default(FieldType); }

        public FieldType GetStatic<FieldType>(string fieldName) { return Convert<FieldType>(Answer(className, fieldName, true)); }

        public void Set<FieldType>(string fieldName, FieldType val) { }

        public void SetStatic<FieldType>(string fieldName, FieldType val) { }

        public IntPtr GetRawObject() { return IntPtr.Zero; }

        public IntPtr GetRawClass() { return IntPtr.Zero; }

        private static T Convert<T>(object value) { return value is T ? (T)value : default(T); }

        private const string NOTIFICATION_SCHEDULER = "com.ea.localnotificationscheduler.LocalNotificationScheduler";

        // The notes the notification plugin holds, by id: the arguments each was scheduled with.
        private static readonly Dictionary<int, object[]> ScheduledNotes = new Dictionary<int, object[]>();

        private static object Answer(string type, string member, bool isStatic, object[] args = null)
        {
            if (type == NOTIFICATION_SCHEDULER && isStatic)
            {
                lock (ScheduledNotes)
                {
                    // ScheduleLocalNotification(activity, seconds, icon, title, subtitle, ticker, category, id):
                    // the note is kept under the id asked for (a note of that id is replaced), or with none
                    // asked for, under the first free one; the id is returned.
                    if (member == "ScheduleLocalNotification" && args != null && args.Length == 8 && args[7] is int)
                    {
                        int id = (int)args[7];
                        if (id == 0) for (id = 1; ScheduledNotes.ContainsKey(id); id++) { }
                        ScheduledNotes[id] = args;
                        return id;
                    }
                    if (member == "CancelNotification" && args != null && args.Length == 2 && args[1] is int) return ScheduledNotes.Remove((int)args[1]) ? 1 : 0;
                    if (member == "CancelAllNotifications") ScheduledNotes.Clear();
                    if (member == "GetNotificationCount") return ScheduledNotes.Count;
                }
                return null;
            }
            // PerformanceMemory.getUsedMemorySize(): the resident memory of this process, in bytes.
            if (type == "com.lanronix.performancememory.PerformanceMemory" && member == "getUsedMemorySize") return Environment.WorkingSet;
            if (type == "com.unity3d.player.UnityPlayer" && isStatic && member == "currentActivity") return new AndroidJavaObject("android.app.Activity", false);
            if (type == "android.app.Activity" && (member == "getFilesDir" || member == "getExternalFilesDir")) return new AndroidJavaObject("java.io.File", false) { path = Application.persistentDataPath };
            if (type == "android.app.Activity" && member == "getContentResolver") return new AndroidJavaObject("android.content.ContentResolver", false);
            // Settings.Secure.getString(resolver, "android_id"): the host's device id.
            if (type == "android.provider.Settings$Secure" && isStatic && member == "getString" && args != null && args.Length == 2 && (args[1] as string) == "android_id") return SystemInfo.deviceUniqueIdentifier;
            if (type == "java.util.Locale")
            {
                if (isStatic && member == "getDefault") return new AndroidJavaObject("java.util.Locale", false);
                if (member == "getCountry") return RegionInfo.CurrentRegion.TwoLetterISORegionName;
                if (member == "getLanguage") return CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                if (member == "toString") return CultureInfo.CurrentCulture.Name.Replace('-', '_');
            }
            return null;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, false) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterfaceName;

        public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }
    }
}
