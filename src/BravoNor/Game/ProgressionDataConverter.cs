/*
 * Converts some held data into a ProgressionConfig.
 */
using BravoNor.Core.Data;

namespace BravoNor.Game
{
    public interface ProgressionDataConverter
    {
        ProgressionConfig ToConfig();
    }
}
