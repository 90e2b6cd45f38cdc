/*
 * Hashes a string to an unsigned 32-bit value using only its characters.
 */
namespace BravoNor.Common
{
    public static class PortableStringHash
    {
       public static uint Generate(string input)
        {
            unchecked
            {
                uint hash = 23;
                foreach (char c in input)
                {
                    // Wraps modulo 2^32; "A" gives 23*31+65 = 778, and "AB" gives 778*31+66 =
                    // 24184.
                    hash = hash * 31 + c;
                }
                
                return hash;
            }
        }
    }
}
