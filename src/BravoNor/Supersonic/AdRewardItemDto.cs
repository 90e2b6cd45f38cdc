/*
 * Serializable reward contents: gem and spark counts plus a list of pack strings.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Supersonic
{
    [Serializable]
    public class AdRewardItemDto
    {
        public int gems;
        public int sparks;
        public List<string> pack;
    }
}
