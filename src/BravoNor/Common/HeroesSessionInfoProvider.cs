/*
 * Holds a random GUID session ID. GetSessionID creates one lazily, with a warning, if
 * GenerateNewSessionID was never called, and each later GenerateNewSessionID call replaces it.
 */
using UnityEngine;

namespace BravoNor.Common
{
  public class HeroesSessionInfoProvider : SessionInfoProvider
  {
    private bool SessionIDGenerated;
    private string SessionID;

    public HeroesSessionInfoProvider()
    {
    }

    public void GenerateNewSessionID()
    {
      this.SessionID = System.Guid.NewGuid().ToString();
      this.SessionIDGenerated = true;
    }

    public string GetSessionID()
    {
      if(!this.SessionIDGenerated)
      {
        Debug.LogWarning("Session ID requested before a new session was generated. Generating one now.");
        this.GenerateNewSessionID();
      }

      return this.SessionID;
    }

    public string GetLaunchType()
    {
      // The launch type is a constant.
      return "Standard";
    }
  }
}
