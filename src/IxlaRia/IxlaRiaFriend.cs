using UnityEngine;

namespace IxlaRia
{
   /// <summary>
   /// Friend entry whose sprite is empty until the image cache fills it in.
   /// </summary>
   public class IxlaRiaFriend
   {
      public IxlaRiaFriend(string personaID, string name, string picURL)
      {
         this.PersonaID = personaID;
         this.Name = name;
         this.PicURL = picURL;
         this.PicData = null;
      }

      /// <summary>
      /// Persona ID of this friend
      /// </summary>
      public string PersonaID;

      /// <summary>
      /// Name of the friend
      /// </summary>
      public string Name;

      /// <summary>
      /// URL for the picture of this friend
      /// </summary>
      public string PicURL;

      /// <summary>
      /// Picture data of this friend
      /// </summary>
      public Sprite PicData;
   }

   public class IxlaRiaFriends
   {
      /// <summary>
      /// Shared list that the image cache service scans to attach pictures by persona ID.
      /// </summary>
      public static readonly System.Collections.Generic.List<IxlaRiaFriend> Friends = new System.Collections.Generic.List<IxlaRiaFriend>();
   }
}
