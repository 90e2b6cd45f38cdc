/*
 * Drives the email sign-up screen. It loads the login view, forwards registration,
 * code-verification and code-resend requests as signals, and turns the results back into view
 * states. The email captured in InitiateEmailRegistration is kept in a field and reused by resend,
 * code verification and every telemetry event. LoadAndShowSignUpView must run before the
 * view-updating methods, because they use loginView without a null check. Error descriptions are
 * mapped to localization keys and shown on the view, and a settable cheat response string is held
 * for GetRegistrationError.
 */
using strange.extensions.signal.impl;
using IRoutineRunner = BravoNor.Engine.Utilities.IRoutineRunner;
using Newtonsoft.Json.Linq;
using BravoNor.Core;

namespace IxlaRia
{
	public class IxlaRiaDrateDorLoginViewController : IDrateDorLoginController
	{
		[Inject]
		public IScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public ILocalizer Localizer { private get; set; }

		[Inject]
		public LoginToDrateDorWithCodeSignal LoginToDrateDorWithCodeSignal { private get; set; }

		[Inject]
		public InitiateDrateDorRegistrationSignal InitiateDrateDorRegistrationSignal { private get; set; }
		
		[Inject]
		public DrateDorRegistrationCompleteSignal DrateDorRegistrationCompleteSignal { private get; set; }

		[Inject]
		public ResendDrateDorAuthorizeCodeSignal ResendDrateDorAuthorizeCodeSignal { private get; set; }

        [Inject]
        public ShowDrateDorCreatedViewSignal ShowDrateDorCreatedViewSignal { private get; set; }

		[Inject]
		public EAProgressiveRegistrationTelemetrySignal EAProgressiveRegistrationTelemetrySignal { private get; set; }
		
		[Inject]
		public IRoutineRunner CoroutineRunner { private get; set; }
		
		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig { private get; set; }

		/// <summary>
		/// Stays "None" until InitiateEmailRegistration stores the entered address, so telemetry
		/// sent earlier, such as the pop-up-seen event, reports that value.
		/// </summary>
		private string userEmail = "None";

		private DrateDorLoginView loginView;

		/// <summary>
		/// Set to empty in Init, so GetRegistrationError returns an empty string rather than null
		/// until CheatSetRegistrationResponse stores a value.
		/// </summary>
		private string cheatRegistrationResponse;

		[PostConstruct]
		private void Init()
		{
			cheatRegistrationResponse = string.Empty;
		}

		~IxlaRiaDrateDorLoginViewController()
		{
			loginView = null;
			cheatRegistrationResponse = null;
		}

		public void LoadAndShowSignUpView()
		{
			// Keeps the loaded view so later callbacks can update it. Calling this again replaces
			// the reference with the newly loaded view.
			loginView = ScreenLoader.LoadScreenView<DrateDorLoginView>(PrefabPathConfigKey.DrateDorLogin);
			
			RegistrationState registrationNetPopupState = new RegistrationState(
				RegistrationStatus.PopUpSeen, 
				userEmail,
				"No Error",
				"Nimble",
				"NA");
			
			EAProgressiveRegistrationTelemetrySignal.Dispatch(registrationNetPopupState);

		}

		public void AwaitingVerficationResponse()
		{
			loginView.AwaitingVerificationResponse(Localizer.GetLocalizedStringSafe(LocalizationConfigKey.VerifyingDrateDorAndAuthCode));
		}

		public void EmailSignUpSuccess()
		{
			loginView.VerificationSuccess();
		}

		public void ResendAuthCode()
		{
			DrateDorRegistrationResendCodeData resendAuthCodeToEmailData = new DrateDorRegistrationResendCodeData();
			// Sends the stored address rather than one read from the view, so a resend before
			// InitiateEmailRegistration carries "None".
			resendAuthCodeToEmailData.UserEmail = userEmail;
			ResendDrateDorAuthorizeCodeSignal.Dispatch(resendAuthCodeToEmailData);
		}

		public void ResendAuthCodeSuccess()
		{
			loginView.AuthCodeSent();
		}
		
		/// <summary>
		/// Records the code-verified telemetry event first, then fires the signal that
		/// ShowDrateDorCreatedViewCommand handles to load the account-created view.
		/// </summary>
		public void DrateDorRegistrationComplete()
		{
			RegistrationState registrationVerifedAuthCodeState = new RegistrationState(
				RegistrationStatus.CodeVerified, 
				userEmail,
				"No Error",
				"Nimble",
				"NA");

			EAProgressiveRegistrationTelemetrySignal.Dispatch(registrationVerifedAuthCodeState);

            ShowDrateDorCreatedViewSignal.Dispatch();
		}

		public void InitiateEmailRegistration(DrateDorRegistrationData data)
		{
			DrateDorRegistrationData registrationData = data;
			// Stored before any dispatch, so the telemetry event below and later resend and
			// verification calls all use this address.
			userEmail = data.UserEmail;
			
			RegistrationState registrationEmailPageState = new RegistrationState(
				RegistrationStatus.EmailEntered, 
				userEmail,
				"No Error",
				"Nimble",
				"NA");
			
			EAProgressiveRegistrationTelemetrySignal.Dispatch(registrationEmailPageState);
			
			InitiateDrateDorRegistrationSignal.Dispatch(registrationData);	
		}

		public void InitiateCodeVerification(DrateDorLoginWithCodeData codeData)
		{
			// Overwrites whatever email the caller set with the stored one, so verification
			// targets the address that registration began with.
			codeData.UserEmail = userEmail;
			LoginToDrateDorWithCodeSignal.Dispatch(codeData);
		}

		public void HandleErrorResponses(string errorDescription)
		{		
			RegistrationState registrationErrorState = new RegistrationState(
				RegistrationStatus.CodeVerified,
				userEmail,
                errorDescription,
				"Nimble",
				"NA");
			
			// Telemetry goes out before the message lookup and carries the raw description, not
			// the localized text.
			EAProgressiveRegistrationTelemetrySignal.Dispatch(registrationErrorState);
			
			// Starts at the unknown-error key. Any description not matched below, including null
			// or an empty string, keeps this key.
			LocalizationConfigKey errorDescriptionLocalizedTextKey = LocalizationConfigKey.DrateDorErrorUnknown;
			switch (errorDescription)
			{
				case DrateDorErrorDescriptions.SIGNATURE_INVALID:
					errorDescriptionLocalizedTextKey = LocalizationConfigKey.DrateDorErrorInvalidSignature;
					break;
				case DrateDorErrorDescriptions.EMAIL_ALREADY_SENT:
					errorDescriptionLocalizedTextKey = LocalizationConfigKey.DrateDorErrorEmailAlreadySent;
					break;
				case DrateDorErrorDescriptions.EMAIL_ALREADY_REGISTERED:
					errorDescriptionLocalizedTextKey = LocalizationConfigKey.DrateDorErrorEmailAlreadyRegistered;
					break;
				case DrateDorErrorDescriptions.TOO_MANY_ATTEMPTS:
					errorDescriptionLocalizedTextKey = LocalizationConfigKey.DrateDorErrorTooManyAttempts;
					break;
				case DrateDorErrorDescriptions.EMAIL_INVALID:
					errorDescriptionLocalizedTextKey = LocalizationConfigKey.DrateDorErrorEmailInvalid;
					break;
				case DrateDorErrorDescriptions.USER_UNDERAGE:
					errorDescriptionLocalizedTextKey = LocalizationConfigKey.DrateDorErrorUserUnderage;
					break;
				case DrateDorErrorDescriptions.INVALID_DATE:
					errorDescriptionLocalizedTextKey = LocalizationConfigKey.DrateDorErrorInvalidDate;
					break;
				case DrateDorErrorDescriptions.UNKNOWN_LANGUAGE_CODE:
					errorDescriptionLocalizedTextKey = LocalizationConfigKey.DrateDorErrorUnknownLanguageCode;
					break;
				case DrateDorErrorDescriptions.INVALID_COUNTRY:
					errorDescriptionLocalizedTextKey = LocalizationConfigKey.DrateDorErrorInvalidCountry;
					break;
				// Three descriptions share one message. For example, "code is invalid" and
				// "Invalid password." both select DrateDorErrorInvalidCode.
				case DrateDorErrorDescriptions.INVALID_PASSWORD:
				case DrateDorErrorDescriptions.INVALID_PASSWORD_FORMAT:
				case DrateDorErrorDescriptions.INVALID_CODE:
					errorDescriptionLocalizedTextKey = LocalizationConfigKey.DrateDorErrorInvalidCode;
					break;
				case DrateDorErrorDescriptions.USER_STATUS_INVALID:
					errorDescriptionLocalizedTextKey = LocalizationConfigKey.DrateDorErrorInvalidUserStatus;
					break;
				case DrateDorErrorDescriptions.EMAIL_ADDRESS_NOT_REGISTERED:
					errorDescriptionLocalizedTextKey = LocalizationConfigKey.DrateDorErrorEmailNotRegistered;
					break;
				case DrateDorErrorDescriptions.NIMBLE_ERROR:
					errorDescriptionLocalizedTextKey = LocalizationConfigKey.DrateDorErrorNimble;
					break;
				case DrateDorErrorDescriptions.NETWORK_ERROR:
					errorDescriptionLocalizedTextKey = LocalizationConfigKey.DrateDorErrorNetwork;
					break;
				default:
					break;
			}
			// The key is first passed through IxlaRiaConfig.GetLocalizationStringId, and the
			// resulting id is localized and shown on loginView.
			loginView.ShowError(Localizer.GetLocalizedStringSafe(IxlaRiaConfig.GetLocalizationStringId(errorDescriptionLocalizedTextKey)));
		}

		public void CheatSetRegistrationResponse(string cheatErrorResponse)
		{
			cheatRegistrationResponse = cheatErrorResponse;
		}

		public string GetRegistrationError()
		{
			return cheatRegistrationResponse;
		}

	}
}
