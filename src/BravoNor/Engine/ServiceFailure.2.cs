/*
 * Outcome codes for a service call; SynchronousServiceRunner uses DidNotFail to mean success.
 */
namespace BravoNor.Engine {
    public enum ServiceFailure {
        DidNotFail,
        InvalidPlay,
        GenericServerError,
        GenerationServiceFailure,
        BrokenCoreInvariant
    }
}
