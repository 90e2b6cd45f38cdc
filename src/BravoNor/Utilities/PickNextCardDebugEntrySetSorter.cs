/*
 * Keeps, per player id and faction, a list of localized card name and card id pairs for that
 * faction's cards, built once in ordinal name order and cached. The cached list itself is
 * returned, so AddMostRecentlyUsedNextCardPick reorders it in place by moving the picked card to
 * the front, and later calls see that order.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Game;
using UnityEngine;

namespace BravoNor.Utilities
{
	public class PickNextCardDebugEntrySetSorter
	{
		private readonly Dictionary<PlayerInfo, List<KeyValuePair<string,int>> > PlayerInfoCardNameGuidPairMappings = new Dictionary<PlayerInfo, List<KeyValuePair<string,int>> >();

		[Inject]
		public CardDataProvider CardDataProvider { private get; set; }

		[Inject(LocalizationMapperType.EnglishCheatsOnly)]
		public LocalizationMapper LocMapper { private get; set; }

		public List<KeyValuePair<string, int>> GetMostRecentCardNameAndGuidPairs( int playerId, FactionType faction )
		{
			var cards = new List<CardData>();
			// All cards are fetched on every call, even when the cached list is returned.
			CardDataProvider.GetAllCards( cards );

			var playerInfo = new PlayerInfo( playerId, faction );
			if( PlayerInfoCardNameGuidPairMappings.ContainsKey( playerInfo ) )
			{
				return PlayerInfoCardNameGuidPairMappings[ playerInfo ];
			}

			// Capacity is the full card count, an upper bound since only one faction's cards are
			// kept.
			var mostRecentCardNameAndGuidPair = new List<KeyValuePair<string,int>>( cards.Count );

			foreach( var card in cards ) 
			{
				if( card.Faction == faction )
				{
					var prefabName = card.PrefabName;
					var localizedCardName = LocMapper.TranslateString( CardTextConstants.GetName( prefabName ) );
					mostRecentCardNameAndGuidPair.Add( new KeyValuePair<string,int>( localizedCardName, card.Id ) );
				}
			}
			// Ordinal comparison orders by character code, so "Zed" sorts before "apple".
			mostRecentCardNameAndGuidPair.Sort( CompareNames );

			PlayerInfoCardNameGuidPairMappings[ playerInfo ] = mostRecentCardNameAndGuidPair;

			return mostRecentCardNameAndGuidPair;
		}

		public void AddMostRecentlyUsedNextCardPick( int cardGuid, int playerId, FactionType faction )
		{
			var playerMostRecentStart = GetMostRecentCardNameAndGuidPairs( playerId, faction );
			// If no pair has this id, Find returns the default pair with a null name and id 0,
			// which is then inserted at the front.
			var cardKeyValuePair = playerMostRecentStart.Find( kvp => kvp.Value == cardGuid );
			playerMostRecentStart.Remove( cardKeyValuePair );
			playerMostRecentStart.Insert( 0, cardKeyValuePair );
		}

		private static int CompareNames( KeyValuePair<string,int> a, KeyValuePair<string,int> b )
		{
			return string.Compare( a.Key, b.Key, System.StringComparison.Ordinal );
		} 

		private class PlayerInfo
		{
			public PlayerInfo ( int playerId, FactionType faction )
			{
				this.PlayerId = playerId;
				this.Faction = faction;
			}
			public int PlayerId { get; private set; }
			public FactionType Faction { get; private set; }

			/// <summary>
			/// XOR of both hashes together with field-wise Equals gives PlayerInfo value semantics
			/// as a dictionary key.
			/// </summary>
			public override int GetHashCode ()
			{
				return this.PlayerId.GetHashCode() ^ this.Faction.GetHashCode();
			}

			public override bool Equals (object obj)
			{
				PlayerInfo playerInfo = obj as PlayerInfo;
				if( playerInfo == null )
				{
					return false;
				}
				return playerInfo.PlayerId == this.PlayerId && playerInfo.Faction == this.Faction;
			}

			public override string ToString ()
			{
				return string.Format ("PlayeInfo [PlayerId = {0}, Faction = {1}]", this.PlayerId, this.Faction);
			}
		}
	}
}
