/*
 * Declares an empty query type that adds nothing to the Query base class.
 */
namespace BravoNor.Engine.Queries;

public sealed class BehindSameLaneQuery : Query
{
}
