/*
 * Converts held data into a list of resource strings.
 */
using System.Collections.Generic;

namespace BravoNor.Game
{
    public interface ResourceListDataConverter
    {
        List<string> ToResourceList();
    }
}
