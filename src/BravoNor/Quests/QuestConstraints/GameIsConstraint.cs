/*
 * Quest constraint that limits a quest to a kind of game. ToComparer reads the injected MatchType
 * and wraps it, together with the expected GameType, in a GameTypeComparer, whose Matches ignores
 * the effect and checks only the match.
 */
using System;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using strange.extensions.injector.api;

namespace BravoNor.Quests.QuestConstraints
{
    [Serializable]
    public class GameIsConstraintData : QuestConstraintData, GameStateConstraintData
    {
        public GameType GameType { get; set; }

        public string GetName()
        {
            return null;
        }

        public EffectComparer ToComparer( IInjectionBinder binder )
        {
            MatchType matchType = binder.GetInstance<MatchType>();
            return new GameTypeComparer( matchType, GameType );
        }
    }

    public class GameTypeComparer : EffectComparer
    {
        private readonly MatchType MatchType;
        private readonly GameType ExpectedGameType;

        public GameTypeComparer(MatchType matchType, GameType expectedGameType)
        {
            MatchType = matchType;
            ExpectedGameType = expectedGameType;
        }

        /// <summary>
        /// Any matches every game, PvE matches when the match is not PvP, and PvP matches when it
        /// is; any other GameType value falls through to false.
        /// </summary>
        public bool Matches( Effect effect )
        {
            if ( ExpectedGameType == GameType.Any )
            {
                return true;
            }

            if ( ExpectedGameType == GameType.PvE && !MatchType.IsPvp() )
            {
                return true;
            }

            return ExpectedGameType == GameType.PvP && MatchType.IsPvp();
        }
    }
}
