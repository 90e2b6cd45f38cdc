using System.Collections.Generic;

namespace BravoNor.AutomationServer
{
    /// <summary>
    /// One named value of a response tree; Children is null for a leaf.
    /// </summary>
    public class AutomationJsonGameObject
    {
        public string Name;
        public string Value;
        public List<AutomationJsonGameObject> Children;

        public AutomationJsonGameObject(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
