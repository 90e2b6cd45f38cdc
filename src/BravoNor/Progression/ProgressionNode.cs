/*
 * An immutable value that identifies one node in a named progression. Its equality is value-based
 * over node id, node index, progression name and progression id. The boss flag is carried but
 * ignored by Equals and GetHashCode. NullObject, with empty strings and -1 indexes, is the unset
 * value, and callers compare against it with Equals rather than by reference.
 */
using System;

namespace BravoNor.Progression
{
    /// <summary>
    /// Progression Node
    /// 
    /// Progressions can have many nodes. This is a wrapper that ties the progression name and node name together
    /// </summary>
    /// 
    public class ProgressionNode : IEquatable<ProgressionNode>
    {
        public readonly string NodeId;
        public readonly int NodeIndex;
        public readonly string ProgressionName;
        public readonly int ProgressionId;
        public readonly bool IsBossNode;

        /// <summary>
        /// Initializes a new instance of the <see cref="BravoNor.Progression.ProgressionNode"/> class.
        /// </summary>
        /// <param name="progressionName">Progression name.</param>
        /// <param name="progressionId">Progression Id</param>
        /// <param name="nodeId">Node identifier.</param>
        /// <param name="nodeIndex">Node index.</param>
        public ProgressionNode(string progressionName, int progressionId, string nodeId, int nodeIndex, bool isBossNode = false)
        {
            ProgressionName = progressionName;
            ProgressionId = progressionId;
            NodeId = nodeId;
            NodeIndex = nodeIndex;
            IsBossNode = isBossNode;
        }

        /// <summary>
        /// Any node built with empty names and -1 ids equals this instance whatever its boss flag,
        /// because equality ignores that flag.
        /// </summary>
        public static readonly ProgressionNode NullObject = new ProgressionNode(String.Empty, -1, String.Empty, -1);

        #region IEquatable implementation

        public bool Equals(ProgressionNode other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Ordinal string comparisons of both names; two null names count as equal.
            return string.Equals(NodeId, other.NodeId) && NodeIndex == other.NodeIndex && 
                   string.Equals(ProgressionName, other.ProgressionName) && ProgressionId == other.ProgressionId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact runtime type, so an instance of a subclass never equals a plain
            // ProgressionNode through this overload.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((ProgressionNode) obj);
        }

        public override int GetHashCode()
        {
            // Hashes the same four fields that Equals compares, so equal nodes hash alike, and
            // null strings contribute 0. unchecked lets the multiply-by-397 steps wrap on overflow
            // instead of throwing; e.g. a NodeId hash h and index 2 give (h * 397) ^ 2 before the
            // next field is mixed in.
            unchecked
            {
                var hashCode = (NodeId != null ? NodeId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ NodeIndex;
                hashCode = (hashCode * 397) ^ (ProgressionName != null ? ProgressionName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ProgressionId;
                return hashCode;
            }
        }
            
        #endregion
    }
}
