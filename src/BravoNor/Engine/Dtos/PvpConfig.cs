/*
 * Bundles the player's parameters, the opponent's selection data and a node id for a PVP match,
 * with value equality over all three.
 */
using System;
using BravoNor.Engine.Utilities;

namespace BravoNor.Engine.Dtos
{
	public class PvpConfig
	{
		public PlayerParameters PlayerParameters { get; set; }
		public PlayerSelectionData OpponentSelectionData  { get; set; }
		public string NodeId { get; set; }
		
		public override bool Equals(Object obj)
		{
			if (obj == null)
			{
				return false;
			}

			PvpConfig p = obj as PvpConfig;
			if ((Object) p == null)
			{
				return false;
			}

			return Equals(p);
		}

		public Boolean Equals(PvpConfig p)
		{
			if (p == null)
			{
				return false;
			}

			// PlayerParameters and OpponentSelectionData on this side must be non-null, since
			// their Equals is called on them directly.
			return this.PlayerParameters.Equals(p.PlayerParameters)
				   && this.OpponentSelectionData.Equals(p.OpponentSelectionData)
				   && this.NodeId == p.NodeId;
		}

		/// <summary>
		/// Hashes PlayerParameters alone. Configs that are equal under Equals have equal
		/// PlayerParameters, so the hash agrees with Equals as long as PlayerParameters' own Equals
		/// and GetHashCode agree.
		/// </summary>
		public override int GetHashCode()
		{
			return PlayerParameters.GetHashCode();
		}
	}
}
