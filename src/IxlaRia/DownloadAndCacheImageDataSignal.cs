/*
 * Strange signal carrying a persona ID and the friend whose picture should be fetched.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
   public class DownloadAndCacheImageDataSignal : Signal<string, IxlaRiaFriend>
   {
      public DownloadAndCacheImageDataSignal()
      {
      }
   }
}
