using BravoNor.Social;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Launcher
{
    // The social area's prefabs: the login offer the boot shows a new player, the friend challenge's
    // holding screen and the debug menu's manual challenge screen, and the online-required screens
    // (for the player's identity and for the social features).
    public static partial class Prefabs
    {
        static partial void DeclareSocial()
        {
            // The login offer (ShowInitialLoginPromptCommand): its view, with the holder of its login
            // and play buttons, which it hides while a login runs, and the seconds it waits after a
            // login for a conflict screen.
            EngineLoop.PrefabContents["Prefabs/UI/InitialLoginPrompt"] = prefab =>
            {
                var prompt = prefab.AddComponent<InitialLoginPromptView>();
                prompt.RootButtonHolder = Child<RectTransform>(prefab, "Buttons").gameObject;
                prompt.WaitForConflictDetectionTime = 5;
            };
            // The friend challenge's holding screen (StartChallengeGameCommand): its view, with the
            // label of the match's info.
            EngineLoop.PrefabContents["Prefabs/UI/ChallengeHoldingTank"] = prefab =>
                prefab.AddComponent<ChallengeHoldingTankView>().InfoLabel = Child<TextMeshProUGUI>(prefab, "InfoLabel");
            // The debug menu's manual challenge screen: its view, with the field the opponent's
            // persona is typed in and the labels of the player's persona, the faction and an error.
            EngineLoop.PrefabContents["Prefabs/UI/ManualChallengeScreen"] = prefab =>
            {
                var challenge = prefab.AddComponent<ManualChallengeView>();
                challenge.OpponentPersonaId = Child<InputField>(prefab, "OpponentPersonaId");
                challenge.MyPersonaIdLabel = Child<TextMeshProUGUI>(prefab, "MyPersonaId");
                challenge.FactionLabel = Child<TextMeshProUGUI>(prefab, "Faction");
                challenge.ErrorLabel = Child<TextMeshProUGUI>(prefab, "Error");
            };
            // The online-required screens: each holds its view, whose button retries or closes.
            EngineLoop.PrefabContents["Identity/Prefabs/OnlineRequiredForIdentity"] = prefab => prefab.AddComponent<BravoNor.Identity.OnlineRequiredForIdentityView>();
            EngineLoop.PrefabContents["Social/Prefabs/OnlineRequiredForSocialFeatures"] = prefab => prefab.AddComponent<OnlineRequiredForSocialFeaturesView>();
        }
    }
}
