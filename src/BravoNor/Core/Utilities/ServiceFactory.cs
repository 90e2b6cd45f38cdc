/*
 * Maps each play type to one injected service, so a caller can route a play to the object that
 * validates and applies it. Beyond those references the factory holds no state.
 */
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Gives the local service that carries out a play of the given type; null for a type no
    /// service takes.
    /// </summary>
    public class ServiceFactory
    {
        /// <summary>
        /// Each injection is keyed by LocalService, so changing what is bound under that key
        /// changes which implementation a play reaches, with no change here.
        /// </summary>
        [Inject(PvpContextKey.LocalService)]
        public StartGameService StartGameService { private get; set; }
        [Inject(PvpContextKey.LocalService)]
        public PlayCardService PlayCardService { private get; set; }
        [Inject(PvpContextKey.LocalService)]
        public EndTurnService EndTurnService { private get; set; }
        [Inject(PvpContextKey.LocalService)]
        public SelectTargetService SelectTargetService { private get; set; }
        /// <summary>
        /// Unlike its neighbours this is a concrete type: it subclasses the local target selection
        /// and fills in the targets itself before the shared checks run.
        /// </summary>
        [Inject(PvpContextKey.LocalService)]
        public SelectRandomTargetService SelectRandomTargetService { private get; set; }
        [Inject(PvpContextKey.LocalService)]
        public EndSuperblockService EndSuperblockService { private get; set; }
        [Inject(PvpContextKey.LocalService)]
        public PlaySuperblockCardService PlaySuperblockCardService { private get; set; }
        [Inject(PvpContextKey.LocalService)]
        public MulliganService MulliganService { private get; set; }
        [Inject(PvpContextKey.LocalService)]
        public EndMulliganService EndMulliganService { private get; set; }
        [Inject(PvpContextKey.LocalService)]
        public ConcedeService ConcedeService { private get; set; }
        [Inject(PvpContextKey.LocalService)]
        public ForceEndTurnService ForceEndTurnService { private get; set; }
        [Inject(PvpContextKey.LocalService)]
        public HorribleFailureService HorribleFailureService { private get; set; }

        public virtual Service GetService(PlayType type)
        {
            switch (type)
            {
                case PlayType.StartGame: return StartGameService;
                case PlayType.PlayCard: return PlayCardService;
                // Ending the main phase and ending the surprise phase reach the same service;
                // nothing here passes on which of the two was asked.
                case PlayType.EndMainPhase:
                case PlayType.EndSurprisePhase: return EndTurnService;
                case PlayType.SelectTarget: return SelectTargetService;
                case PlayType.SelectRandomTarget: return SelectRandomTargetService;
                // Keeping and playing the superblock card go to separate services; the playing one
                // checks that the card is the one drawn.
                case PlayType.KeepSuperBlock: return EndSuperblockService;
                case PlayType.PlaySuperBlock: return PlaySuperblockCardService;
                case PlayType.Mulligan: return MulliganService;
                case PlayType.EndMulligan: return EndMulliganService;
                case PlayType.Concede: return ConcedeService;
                case PlayType.ForceEndTurn: return ForceEndTurnService;
                case PlayType.HorribleFailure: return HorribleFailureService;
                // Unknown types give null rather than throwing, so calling Process on the result
                // without a check throws a NullReferenceException.
                default: return null;
            }
        }
    }
}
