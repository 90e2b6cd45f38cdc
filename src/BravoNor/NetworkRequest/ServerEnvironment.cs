/*
 * Supplies the base URLs of the backend services, mostly read from GatsClient environment
 * properties with an empty default. A non-empty player pref pvpUrlKey overrides two of them. The
 * persistence URL becomes the override followed by /persistence/, and the multiplayer URL becomes
 * the override itself. Automation builds read the multiplayer URL from a separate property with
 * its own default and ignore the override.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Game;
using strange.extensions.injector.api;

namespace BravoNor.NetworkRequest
{
	public class ServerEnvironment
	{
		private const string IDENTITY_BASE_URL_PROPERTY_NAME = "IdentityBaseUrl";
		private const string PERSISTENCE_BASE_URL_PROPERTY_NAME = "PersistenceBaseUrl";
		private const string QUESTS_BASE_URL_PROPERTY_NAME = "QuestsBaseUrl";
		private const string CRAFTING_BASE_URL_PROPERTY_NAME = "CraftingBaseUrl";
		private const string MULTIPLAYER_BASE_URL_PROPERTY_NAME = "MultiplayerBaseUrl";
		private const string REWARD_BASE_URL_PROPERTY_NAME = "RewardBaseUrl";
		private const string ELRIREL_REWARD_RELATIVE_URL_PROPERTY_NAME = "Ea2RewardRelativeUrl";

		[Inject]
		public GatsClientInterface GatsClient { private get; set; }

		[Inject]
		public DefineReader DefineReader { private get; set; }

		[Inject]
		public PlayerPrefsInterface PlayerPrefs { private get; set; }

		public virtual string GetBasePersistenceUrl()
		{
			string urlOverride = PlayerPrefs.GetString("pvpUrlKey", string.Empty);
			if (string.IsNullOrEmpty(urlOverride))
			{
				return GatsClient.GetEnvironmentStringProperty(PERSISTENCE_BASE_URL_PROPERTY_NAME, string.Empty);
			}
			else
			{
				return string.Format("{0}/persistence/", urlOverride);
			}
		}

		public virtual string GetBaseIdentityUrl()
		{
			return GatsClient.GetEnvironmentStringProperty(IDENTITY_BASE_URL_PROPERTY_NAME, string.Empty);
		}

		public virtual string GetBaseQuestsUrl()
		{
			return GatsClient.GetEnvironmentStringProperty(QUESTS_BASE_URL_PROPERTY_NAME, string.Empty);
		}

		public virtual string GetBaseCraftingUrl()
		{
			return GatsClient.GetEnvironmentStringProperty(CRAFTING_BASE_URL_PROPERTY_NAME, string.Empty);
		}

		public virtual string GetBaseRewardUrl()
		{
			return GatsClient.GetEnvironmentStringProperty(REWARD_BASE_URL_PROPERTY_NAME, string.Empty);
		}

		public virtual string GetEa2RelativeRewardUrl()
		{
			// Unlike the other getters, this one falls back to a non-empty relative path.
			return GatsClient.GetEnvironmentStringProperty(ELRIREL_REWARD_RELATIVE_URL_PROPERTY_NAME, "v1/checkForRewards");
		}

		public virtual string GetBaseMultiplayerUrl()
		{
			// Checked before the pvpUrlKey override, so automation builds never use the override.
			if (DefineReader.IsAutomationEnvironment())
			{
				return GatsClient.GetStringProperty("MultiplayerBaseUrlAutomation", "https://multiplayer-automation.dev.example");
			}
			else
			{	
				string urlOverride = PlayerPrefs.GetString("pvpUrlKey", string.Empty);

				if (string.IsNullOrEmpty(urlOverride))
				{
					return GatsClient.GetEnvironmentStringProperty(MULTIPLAYER_BASE_URL_PROPERTY_NAME, string.Empty);
				}
				else
				{
					return urlOverride;
				}
			}
		}
	}
}
