/*
 * Wraps the bridge application-environment object behind the
 * HeroesNimbleApplicationEnvironmentWrapper interface. Both age-compliance calls go unchanged to
 * the bridge object passed to the constructor, and the class adds no state or logic of its own.
 */
using UnityEngine;

namespace BravoNor.Application
{
    public class HeroesNimbleApplicationEnvironment : HeroesNimbleApplicationEnvironmentWrapper
    {
        private readonly NimbleBridge_ApplicationEnvironment ApplicationEnvironment;

        public HeroesNimbleApplicationEnvironment(NimbleBridge_ApplicationEnvironment wrappedApplicationEnvironment)
        {
            ApplicationEnvironment = wrappedApplicationEnvironment;
        }

        public void RefreshAgeCompliance()
        {
            ApplicationEnvironment.RefreshAgeCompliance();
        }

        public int GetAgeCompliance()
        {
            return ApplicationEnvironment.GetAgeCompliance();
        }
    }
}
