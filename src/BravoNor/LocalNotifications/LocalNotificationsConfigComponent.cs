/*
 * Unity component that holds a LocalNotificationsConfig and returns that same object as its JSON
 * form.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.LocalNotifications
{
    public class LocalNotificationsConfigComponent : MonoBehaviour, JsonEnabledAssetProcessor
    {
        public LocalNotificationsConfig LocalNotificationsConfigs;

        public object ToJsonObject()
        {
            return LocalNotificationsConfigs;
        }
    }
}
