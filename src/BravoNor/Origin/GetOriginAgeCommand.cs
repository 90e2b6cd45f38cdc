/*
 * Sets the player's age in AgeValidationService from the Origin profile. If the user is not signed
 * in, it dispatches an authentication error with an empty callback and fails. Otherwise an
 * under-age profile forces the age to 1, and any other profile uses the compliance age. For
 * example, a compliance age of 13 gives 13 for an adult profile and 1 for an under-age one.
 */
using BravoNor.Application;
using BravoNor.AgeGate;
using BravoNor.Common;
using IxlaRia;
using BravoNor.Origin;

namespace BravoNor.Origin
{
    public class GetOriginAgeCommand : OriginCommandBase
    {
        public GetOriginAgeCommand()
        {
        }

        [Inject]
        public HeroesNimbleApplicationEnvironmentFactory ApplicationEnvironment { get; set; }

        [Inject]
        public AgeValidationService AgeValidationService { get; set; }

        protected override void OnExecute()
        {
            if(!Client.IsUserAuthenticated) {
                OriginError.Dispatch("ORIGIN_ERROR_CORE_AUTHENTICATION_FAILED", () => {});
                Fail();
                return;
            }

            int age = ApplicationEnvironment.GetInstance().GetAgeCompliance();

            AgeValidationService.SetNewAge(Client.IsProfileUnderAge ? 1 : age);
        }
    }
}
