/*
 * Holds a single default node id string for PVP.
 */
namespace BravoNor.Engine.Dtos
{
	public class NodeDefault
	{
		public const string DefaultNodeId = "PVP_Node";
	}
}
