/*
 * Hooks the Heroes login screen up by hand for testing. Awake attaches a HeroesEALoginMediator to
 * the view, sets its View and calls OnRegister directly, then fills every label with fixed English
 * text. Update shows the signup or verify error-button panel to match the sliding panel's step.
 * The public methods pass test triggers on to the shared login view or the Heroes view.
 */
namespace BravoNor.Social
{
	using IxlaRia;
	using TMPro;
	using UnityEngine;

	public class HeroesEALoginViewTestController : MonoBehaviour
	{
		[SerializeField] public DrateDorLoginView LoginView;
		[SerializeField] public HeroesEALoginView HeroesLoginView;
		[SerializeField] public GameObject SignupErrorButtonPanel;
		[SerializeField] public GameObject VerifyErrorButtonPanel;

		[SerializeField, Header("Signup Panel")] public TextMeshProUGUI SignupTitleText;
		[SerializeField] public TextMeshProUGUI SignupDescriptionText;
		[SerializeField] public TextMeshProUGUI SignupConfirmText;
		[SerializeField] public TextMeshProUGUI SignupEmailPlaceholderText;

		[SerializeField, Header("Verify Panel")] public TextMeshProUGUI VerifyTitleText;
		[SerializeField] public TextMeshProUGUI VerifyDescriptionText;
		[SerializeField] public TextMeshProUGUI VerifyConfirmCodeText;
		[SerializeField] public TextMeshProUGUI VerifyCodePlaceholderText;
		[SerializeField] public TextMeshProUGUI VerifyResendCodeButtonText;
		[SerializeField] public TextMeshProUGUI VerifyEditEmailButtonText;

		/// <summary>
		/// Starts at -1, which no step uses, so the first Update always sets the panels.
		/// </summary>
		private int CurrentStepIndex = -1;

		public void Awake()
		{
			HeroesEALoginMediator loginMediator = HeroesLoginView.gameObject.AddComponent<HeroesEALoginMediator>();
			// View is assigned directly here; this controller assigns no other injected property
			// of the mediator.
			loginMediator.View = HeroesLoginView;
			loginMediator.OnRegister();

			SignupTitleText.text            = "Link Account";
			SignupEmailPlaceholderText.text = "Enter your email address";
			SignupDescriptionText.text      = "SelviVik: Garden Warfare 2 players: Use the same EA Account email to link both games!";
			SignupConfirmText.text          = "Confirm";

			VerifyTitleText.text             = "Verify your Email";
			VerifyDescriptionText.text       = "We sent you an email with a code. Please enter that code here:";
			VerifyCodePlaceholderText.text   = "Enter Code Here";
			VerifyConfirmCodeText.text       = "Verify";
			VerifyResendCodeButtonText.text  = "Send Code Again";
			VerifyEditEmailButtonText.text   = "Edit Email Address";
		}

		private void Update()
		{
			if (CurrentStepIndex != HeroesLoginView.SlidingPanelComponent.CurrentStep)
			{
				CurrentStepIndex = HeroesLoginView.SlidingPanelComponent.CurrentStep;
				// Step 0 is Signup and step 1 is Verify; on Confirm both panels are hidden.
				SignupErrorButtonPanel.SetActive(CurrentStepIndex == 0);
				VerifyErrorButtonPanel.SetActive(CurrentStepIndex == 1);
			}
		}

		public void HandleAndroidBackButton()
		{
			HeroesLoginView.HandleAndroidBackButton();
		}

		public void OnErrorCallback(string errorMessage)
		{
			LoginView.ShowError(errorMessage);
		}

		public void ResetFromStart()
		{
			LoginView.ResetFromStart();
		}

		public void VerificationSuccess()
		{
			LoginView.VerificationSuccess();
		}

		public void AuthCodeSent()
		{
			LoginView.AuthCodeSent();
		}
	}
}
