/*
 * Answers a control id with the per-user resource value held by the injected Swrve client.
 */
using UnityEngine;
using BravoNor.Swrve;

namespace BravoNor.Game
{
	public class GatsKeyProviderComponent : GatsKeyProvider
	{
		[Inject]
		public IHeroesSwrveClient HeroesSwrveClient { private get; set; }
		
		public string GetAbTestedGatsKey( string gatsControlId )
		{
			return HeroesSwrveClient.GetUsersResourceValue( gatsControlId );
		}
	}
}
