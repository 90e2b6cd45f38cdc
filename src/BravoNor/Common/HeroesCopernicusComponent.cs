/*
 * Unity component that drives a CopernicusClient: it calls Update each frame and saves the queue
 * on application quit. It does nothing until SetCopernicusClient supplies a client.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BravoNor.Common
{
  public class HeroesCopernicusComponent : MonoBehaviour
  {
    private CopernicusClient CopernicusClient;

    public HeroesCopernicusComponent()
    {
    }

    public void SetCopernicusClient(CopernicusClient client)
    {
      this.CopernicusClient = client;
    }

    public void Update()
    {
      if(this.CopernicusClient != null)
      {
        this.CopernicusClient.Update();
      }
    }

    void OnApplicationQuit()
    {
      if(this.CopernicusClient != null)
      {
        this.CopernicusClient.SaveQueue();
      }
    }
  }
}
