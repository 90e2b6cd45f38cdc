/*
 * Lays out one row of hand cards centred on Position and spaced by DistanceBetweenCards, and maps
 * touch points back to cards. The row's hit area is as wide as the spacing times the card count,
 * and Height tall around Position.y plus RelativeY. Spacing and height come from a positioning
 * provider in single-row or multi-row mode, and the Add methods split a card list across rows.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BravoNor.Game
{
	public class HandRow
	{
		public float Height = 0;
		public float RelativeY = 0;
		public Vector3 Position = Vector3.zero;
		public Vector3 DistanceBetweenCards = Vector3.zero;
		
		private readonly List<CardView> Cards = new List<CardView>( 5 );

		public void AddCard( CardView card )
		{
			Cards.Add( card );
		}
		
		public void AddAllCards( IEnumerable<CardView> cards )
		{
			Cards.AddRange( cards );
		}
		
		/// <summary>
		/// Takes indices 0 to index-1, and AddCardsFrom takes the rest: 7 cards split at 4 give
		/// rows of 4 and 3.
		/// </summary>
		public void AddCardsUpTo( IList<CardView> cards, int index )
		{
			for( var i = 0; i < index; i++ )
			{
				Cards.Add( cards[ i ] );
			}
		}
		
		public void AddCardsFrom( IList<CardView> cards, int index )
		{
			for( var i = index; i < cards.Count; i++ )
			{
				Cards.Add( cards[ i ] );
			}
		}

		public void RemoveCard( CardView card )
		{
			Cards.Remove( card );
		}

		public void RemoveAllCards()
		{
			Cards.Clear();
		}

		public int GetCardIdClosestToPosition( Vector2 position )
		{
			var area = GetArea();		
			
			if ( !area.Contains( position ))
			{	return -1; }
			
			// The slot comes from the horizontal fraction: Position.x 0, spacing 2 and 4 cards
			// give xMin -4 and width 8, so x 1 maps to floor(5/8*4) = 2.
			var positionInRow = Mathf.FloorToInt(( position.x - area.xMin ) / area.width * Cards.Count );
			
			if ( positionInRow < 0 || positionInRow > Cards.Count - 1 )
			{	return -1; }
			
			var cardInPosition = Cards[ positionInRow ];
			return cardInPosition.GetCardEntityId();
		}
		
		public Vector3 GetCardPosition( CardView card )
		{
			// A card not in the row gets index -1, which places it one spacing left of the first
			// slot.
			var index = Cards.IndexOf( card );
			return GetCardPositionAt( index );
		}
		
		public Vector3 GetCardPositionAt( int index )
		{
			var rowMax = Mathf.Max( Cards.Count - 1, 0 );
			// The offset centres the row: 3 cards at spacing 2 around 0 sit at -2, 0 and 2.
			var averagePosition = DistanceBetweenCards * rowMax * .5f;
			return Position - averagePosition + DistanceBetweenCards * index;
		}
		
		public Rect GetArea()
		{
			var width = DistanceBetweenCards.x * Cards.Count;
			var area = new Rect
			{
				xMin = Position.x - ( width * .5f ),
			};
			
			area.xMax = area.xMin + width;
			area.yMin = Position.y + RelativeY - ( Height * .5f );
			area.yMax = area.yMin + Height;
			
			return area;
		}
		
		public void SetValuesForSingleRow( HandViewPositioningInfoProvider view )
		{
			DistanceBetweenCards = view.GetSingleRowDistanceBetweenCards();
			Height = view.GetSingleRowCardHeight();
			RelativeY = view.GetCardMidpointOffset();
		}
		
		public void SetValuesForMultiRow( HandViewPositioningInfoProvider view, bool isSmaller )
		{
			DistanceBetweenCards = isSmaller ? view.GetSmallMultiRowDistanceBetweenCards() : view.GetMultiRowDistanceBetweenCards();
			Height = view.GetMultiRowCardHeight();
			RelativeY = view.GetCardMidpointOffset();
		}
		
		public void DrawGizmos()
		{
			var area = GetArea();
			var bottomLeft = new Vector3( area.xMin, area.yMin, Position.z );
			var topLeft = new Vector3( area.xMin, area.yMax, Position.z );
			var topRight = new Vector3( area.xMax, area.yMax, Position.z );
			var bottomRight = new Vector3( area.xMax, area.yMin, Position.z );
			Gizmos.DrawLine( bottomLeft, topLeft );
			Gizmos.DrawLine( topLeft, topRight );
			Gizmos.DrawLine( topRight, bottomRight );
			Gizmos.DrawLine( bottomRight, bottomLeft );
		}
	}
}
