using strange.extensions.command.impl;

namespace IxlaRia
{
   /// <summary>
   /// Starts the download when the cache is missing or stale, then loads whatever file already
   /// exists into the friend list.
   /// </summary>
   public class DownloadAndCacheImageDataCommand : Command
   {
      /// <summary>
      /// The PersonaID of the friend whose image needs to be downloaded.
      /// </summary>
      [Inject]
      public string PersonaID { private get; set; }

      /// <summary>
      /// Friend data including the image url node.
      /// </summary>
      [Inject]
      public IxlaRiaFriend FriendData { private get; set; }

      /// <summary>
      /// Image download and cache service instance.
      /// </summary>
      [Inject]
      public ImageDownloadAndCacheService ImageDownloadAndCacheService { private get; set; }

      public override void Execute()
      {
         // Download and cache the data
         ImageDownloadAndCacheService.DownloadAndCachePicData(PersonaID, FriendData);

         // Retrieve the cached data to memory on which the clients will hook
         ImageDownloadAndCacheService.RetrieveCachedDataForSession(PersonaID, FriendData);
      }
   }
}
