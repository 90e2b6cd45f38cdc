/*
 * Polls every second after a one-second delay. It fetches the GATS client from the injected
 * interface until one exists, then updates that client on each later tick.
 */
using UnityEngine;

using LanroNix.Utilities;
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
  public class HeroesGatsComponent : View
  {
    [Inject] public GatsClientInterface GatsClient {private get; set;}

    private GATSClient Gats;

    public HeroesGatsComponent()
    {
    }

    protected override void Awake()
    {
      // Refresh is found by name, so renaming it stops the polling.
      base.InvokeRepeating("Refresh", 1f, 1f);
    }

    public void Refresh()
    {
      if(Gats != null)
      {
        Gats.Update();
      }
      else if(GatsClient != null)
      {
        Gats = GatsClient.GetGats();
      }
    }
  }
}
