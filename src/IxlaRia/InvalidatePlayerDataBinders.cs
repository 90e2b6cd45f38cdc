/*
 * Binder helper that wires only commands for player data invalidation. The initiating signal and
 * the chat signal are bound without a condition, while the friends and invitations bindings also
 * receive the friends-service config flag. Injections and mediators are left empty.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

namespace IxlaRia
{
   public class InvalidatePlayerDataBinders : BinderHelper
   {
      public InvalidatePlayerDataBinders()
      {
      }

      public override void BindInjections()
      {
      }

      public override void BindMediators()
      {
      }

      public override void BindCommands()
      {
         this.BindSignalToCommand<InitiateInvalidPlayerDataSignal, InitiateInvalidPlayerDataCommand>();
         this.BindSignalToCommand<InvalidateChatDatabaseSignal, InvalidateChatDatabaseCommand>();
         // The flag is read once while commands are bound, so the value passed to both bindings is
         // fixed at that moment.
         bool enableFriendsService = IxlaRiaConfig.Instance.GetBool(GeneralConfigKey.EnableFriendsService);
         this.BindSignalToCommand<InvalidateFriendsDatabaseSignal, InvalidateFriendsDatabaseCommand>(enableFriendsService);
         this.BindSignalToCommand<InvalidateInvitationsDatabaseSignal, InvalidateInvitationsDatabaseCommand>(enableFriendsService);
      }
   }
}
