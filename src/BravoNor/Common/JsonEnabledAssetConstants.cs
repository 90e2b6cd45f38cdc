/*
 * Holds the source and target data asset folder paths as constants.
 */
namespace BravoNor.Common
{
  public class JsonEnabledAssetConstants
  {
    public const string SOURCE_FOLDER = "Assets/DataAssets";
    public const string TARGET_FOLDER = "Assets/Ship/DataAssets";
  }
}
