using System;
using IRoutineRunner = BravoNor.Engine.Utilities.IRoutineRunner;
using System.Collections;
using System.IO;
using UnityEngine;

namespace IxlaRia
{
   /// <summary>
   /// Caches friend pictures as files named by persona ID under the temporary cache path, with the
   /// save time kept in player prefs.
   /// </summary>
   public class ImageDownloadAndCacheService
   {
      [Inject]
      public IRoutineRunner RoutineRunner
      {
         private get;
         set;
      }

      private const string FB_PIC = "FBPic";

      private string GetCacheDir()
      {
         var filePath = Application.temporaryCachePath;
         var resultPath = Path.Combine(filePath, FB_PIC);

         if (!Directory.Exists(resultPath))
         {
            Directory.CreateDirectory(resultPath);
         }

         return resultPath;
      }

      private bool ShouldCacheBeInvalidated(string personaID)
      {
         // The cached picture is refreshed once it is more than a day old,
         // so that the most recent picture is used.

         string dateString = AntPlayerPrefsHelper.GetString(personaID + FB_PIC, DateTime.Now.ToString());
         DateTime previousUpdate = DateTime.Parse(dateString);

         TimeSpan difference = DateTime.Now - previousUpdate;

         // Counts whole days only, so 23 hours 59 minutes is still fresh.
         if (difference.Days >= 1)
         {
            return true;
         }

         return false;
      }

      public void DownloadAndCachePicData(string personaID, IxlaRiaFriend ixlaRiaFriend)
      {
         var resultPath = Path.Combine(GetCacheDir(), personaID);

         // Cache the data if
         //    1) There is no cached data
         //    2) Cached data needs to be update, refresh once per day.
         if (!File.Exists(resultPath) || ShouldCacheBeInvalidated(personaID))
         {
            RoutineRunner.StartCoroutine(DownloadAndSaveImage(personaID, ixlaRiaFriend));
         }
      }

      public void RetrieveCachedDataForSession(string personaID, IxlaRiaFriend friendData)
      {
         var resultPath = Path.Combine(GetCacheDir(), personaID);

         if (File.Exists(resultPath))
         {
            foreach (IxlaRiaFriend friend in IxlaRiaFriends.Friends)
            {
               // Skips friends that already have a picture, so a sprite assigned by a finished
               // download is not replaced.
               if (string.Equals(friend.PersonaID, personaID) && friend.PicData == null)
               {
                  friend.PicData = LoadImageIntoSprite(File.ReadAllBytes(resultPath));
               }
            }
         }
      }

      private IEnumerator DownloadAndSaveImage(string personaID, IxlaRiaFriend friendData)
      {
         // Give it a bit delays so it shouldn't dominate the frame rate
         yield return new WaitForEndOfFrame();

         WWW www = new WWW(friendData.PicURL);
         yield return www;

         // On a download error nothing is saved, so the old file and old timestamp stay, and the
         // next request tries again.
         if (!string.IsNullOrEmpty(www.error))
         {
            yield break;
         }

         var resultPath = Path.Combine(GetCacheDir(), personaID);

         // Remember when the data was cached
         AntPlayerPrefsHelper.SetString(personaID + FB_PIC, DateTime.Now.ToString());

         // Persist the bytes on the cache directory
         File.WriteAllBytes(resultPath, www.bytes);

         // Resolve the texture onto each of the friend
         Sprite sprite = LoadImageIntoSprite(www.bytes);
         foreach (IxlaRiaFriend friend in IxlaRiaFriends.Friends)
         {
            if (string.Equals(friend.PersonaID, personaID))
            {
               friend.PicData = sprite;
            }
         }
      }

      private Sprite LoadImageIntoSprite(byte[] picData)
      {
         // Texture size is set to 50x50; LoadImage resizes it to the image, but the sprite
         // rectangle stays fixed at 50x50.
         Texture2D texture = new Texture2D(50, 50);
         texture.LoadImage(picData);

         Sprite sprite = null;

         try
         {
            sprite = Sprite.Create(texture, new Rect(0, 0, 50, 50), new Vector2(0.5f, 0.5f));
         }
         catch (ArgumentException)
         {
         }

         return sprite;
      }

      /// <summary>
      /// Checks in-memory friends first, then the cache file on disk, and returns null when neither
      /// has it.
      /// </summary>
      public Sprite GetImageForPersona(string personaID)
      {
         // Find the sprite in the list of friends, identified by persona ID
         if (IxlaRiaFriends.Friends != null && IxlaRiaFriends.Friends.Count != 0)
         {
            foreach (var friend in IxlaRiaFriends.Friends)
            {
               if (string.Equals(friend.PersonaID, personaID) && friend.PicData != null)
               {
                  return friend.PicData;
               }
            }
         }

         // Didn't find the sprite in the list above, now try to find it in the cache directory
         var resultPath = Path.Combine(GetCacheDir(), personaID);
         if (File.Exists(resultPath))
         {
            return LoadImageIntoSprite(File.ReadAllBytes(resultPath));
         }

         return null;
      }
   }
}
