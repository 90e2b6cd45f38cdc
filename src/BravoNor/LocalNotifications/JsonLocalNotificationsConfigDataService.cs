/*
 * Points the generic JSON data loader at DataAssets/LocalNotes/ for notification config assets.
 */
using BravoNor.Game;

namespace BravoNor.LocalNotifications
{
    public class JsonLocalNotificationsConfigDataService : JsonDataService<LocalNotificationsConfig>
    {
        protected override string GetRelativePath ()
        {
            return "DataAssets/LocalNotes/";
        }
    }
}
