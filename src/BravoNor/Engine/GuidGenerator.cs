/*
 * Produces identifier strings: a full GUID from Guid.NewGuid, or an eight-character string from a
 * seeded Random. Both methods are virtual, so a subclass can replace either one.
 */
using System;

namespace BravoNor.Engine
{
    public class GuidGenerator
    {
        public const int SHORT_PSEUDO_GUID_LENGTH = 8;
        
        public virtual string GenerateGuid()
        {
            return Guid.NewGuid().ToString();
        }
        
        public virtual string GenerateShortPseudoGuid()
        {
            var random = new Random(DateTime.Now.Millisecond);
            var characterSet = "0123456789abcdefghijkmnopqrstuvwxyABCDEFGHJKLMNOPQRSTUVWXYZ";
            char[] chars = new char[SHORT_PSEUDO_GUID_LENGTH];
     
            for (int i = 0; i < SHORT_PSEUDO_GUID_LENGTH; i++)
            {
                // Next(59) yields an index from 0 to 58, always within the set.
                var x = random.Next(characterSet.Length);
                chars[i] = characterSet[x];
            }
     
            return new String(chars);       
        }
    }
}
