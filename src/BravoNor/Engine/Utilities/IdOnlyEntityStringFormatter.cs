using System.Globalization;

namespace BravoNor.Engine.Utilities
{
    /// <summary>
    /// The IdOnlyEntityStringFormatter represents an
    /// <code>EntityStringFormatter</code> that only appends the entity id to the given appendable.
    /// </summary>
    public class IdOnlyEntityStringFormatter : EntityStringFormatter
    {
        /// <summary>
        /// Private constructor, so only the shared Instance exists.
        /// </summary>
        private IdOnlyEntityStringFormatter()
        {
        }

        /// <summary>
        /// Invariant culture keeps ids like -1 free of local number formatting.
        /// </summary>
        public string Convert(int entityId)
        {
            return entityId.ToString(CultureInfo.InvariantCulture);
        }
        
        
        public static readonly EntityStringFormatter Instance = new IdOnlyEntityStringFormatter();
    }
}
