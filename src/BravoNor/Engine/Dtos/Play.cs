/*
 * Describes one player action: a card, the acting player, ordered target ids, a play type and a
 * position in the target location. Instances are pooled, so HandleReturnToPool puts the fields
 * back to empty defaults before reuse. DeepCopyFrom then fills a fresh or reset instance from
 * another play. Clone makes a copy either with new or from an InstanceManager pool, and CompareTo
 * checks two plays field by field.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Engine.Dtos
{
	public class Play : Poolable, DeepCopyable
	{
		/// <summary>
		/// -1 marks no card and no player; HandleReturnToPool restores both values.
		/// </summary>
		public int CardId = -1;
		public int PlayerId = -1;
		/// <summary>
		/// Readonly, so copies and resets change the list's contents rather than replacing the
		/// list.
		/// </summary>
		public readonly List<int> Targets = new List<int>();
		public PlayType Type;
		public int OrderInTargetLocation;

		
		public Play() { }

		/// <summary>
		/// targetIds is copied into Targets in the given order, and CompareTo relies on that order.
		/// </summary>
		public Play(int cardId, int playerId, IEnumerable<int> targetIds)
		{
			CardId = cardId;
			PlayerId = playerId;
			Targets.AddRange(targetIds);
		}
		
		public Play(int cardId, int playerId, IEnumerable<int> targetIds, int orderInTargetLocation)
		{
			CardId = cardId;
			PlayerId = playerId;
			Targets.AddRange(targetIds);
			OrderInTargetLocation = orderInTargetLocation;
		}

		public bool HasTargets()
		{
			return Targets.Count > 0;
		}
		
		/// <summary>
		/// InstanceManager.Return calls this after queueing the instance. The next Acquire
		/// therefore gets a play with no targets and OrderInTargetLocation 0.
		/// </summary>
		public virtual void HandleReturnToPool(InstanceManager instanceManager)
		{
			Type = PlayType.None;
			CardId = -1;
			PlayerId = -1;
			Targets.Clear();
			OrderInTargetLocation = 0;
		}

		/// <summary>
		/// Targets are appended, not replaced, so the destination must start with no targets, as a
		/// new or pool-returned Play does. Otherwise the source's targets follow the old ones.
		/// instanceManager is not used.
		/// </summary>
		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			this.Type = ((Play) source).Type;
			this.CardId = ((Play) source).CardId;
			this.PlayerId = ((Play) source).PlayerId;
			this.Targets.AddRange(((Play) source).Targets);
			this.OrderInTargetLocation = ((Play) source).OrderInTargetLocation;
		}

		public override string ToString()
		{
			string allTargets = ConvertTargetsToString();

			return string.Format(
				"PlayerId: {0}, CardId: {1}, OrderInTargetLocation: {2}, Targets: {3}, Type: {4}",
				PlayerId, CardId, OrderInTargetLocation, allTargets, Type);
		}

		/// <summary>
		/// Targets 3 and 7 build "3,7,", and trimming the trailing comma leaves "3,7"; with no
		/// targets the result is "".
		/// </summary>
		private string ConvertTargetsToString()
		{
			string result = "";
			foreach ( int target in Targets )
			{
				result = result + target + ",";
			}

			return result.Trim(',');
		}

		/// <summary>
		/// CardId is not compared, so two plays that differ only in their card still match. The
		/// count check runs first, so HasSameTargets never indexes past the end of play.Targets.
		/// </summary>
		public bool CompareTo(Play play)
		{
	        if(play == null)
	            return false;
	        if(Type != play.Type)
			    return false;
			if(PlayerId != play.PlayerId)
				return false;
			if(OrderInTargetLocation != play.OrderInTargetLocation)
				return false;
			if(Targets.Count != play.Targets.Count)
				return false;
			if(!HasSameTargets(play))
				return false;

			return true;
		}

		/// <summary>
		/// Comparison is by position, so targets [1,2] and [2,1] differ.
		/// </summary>
		private bool HasSameTargets(Play play)
		{
			for(int i = 0; i < Targets.Count; i++)
			{
				if(Targets[i] != play.Targets[i])
					return false;
			}
			return true;
		}

	    /// <summary>
	    /// Passes a null manager, which DeepCopyFrom does not use.
	    /// </summary>
	    public Play Clone()
	    {
	        Play play = new Play();
	        play.DeepCopyFrom(this, null);
	        return play;
	    }
	    
	    /// <summary>
	    /// The copy comes from the pool, so the caller should later hand it back through Return.
	    /// </summary>
	    public Play Clone(InstanceManager instances)
	    {
	        Play play = instances.Acquire<Play>();
	        play.DeepCopyFrom(this, instances);
	        return play;
	    }
	}
}
