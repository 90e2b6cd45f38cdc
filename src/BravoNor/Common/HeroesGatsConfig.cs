/*
 * Scene view that supplies the GATS platform name as the lowercased tracking platform string.
 */
using BravoNor.Multiplayer.Config;
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
  public class HeroesGatsConfig : View, GatsConfig
  {
    [Inject] public TrackingConstants TrackingConstants {private get; set;}

    public GatsPlatforms PlatformWhenInEditor;

    public HeroesGatsConfig()
    {
    }

    public string GetPlatformName()
    {
      return this.TrackingConstants.GetPlatformString().ToLower();
    }
  }
}
