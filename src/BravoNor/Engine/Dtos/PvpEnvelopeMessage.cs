/*
 * Carries a type string, a data type string and the payload as raw bytes.
 */
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Engine.Dtos
{
    [ExcludeFromCodeCoverage]
    public class PvpEnvelopeMessage
    {
        public string Type;
        public string DataType;
        public byte[] Data;
    }
}
