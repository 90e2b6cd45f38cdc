/*
 * Named deck definition with a file name, a theme name and a list of integer card entries that
 * starts empty.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Data
{
    [ExcludeFromCodeCoverage]
    public class CustomDeckList
    {
        public string DeckName;
        public string DeckFileName;
        public string ThemeName;
        public List<int> Cards = new List<int>();
    }
}
