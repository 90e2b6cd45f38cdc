/*
 * Syncs rank data for the given persona ids and answers rank and profile lookups for each persona.
 */
using System.Collections.Generic;
using BravoNor.PVP;

namespace BravoNor.Social
{
    public interface IFriendsRankService
    {
        void Sync( List<string> personaIds );
        int GetRank( string personId );
        PvpRankProfileData GetProfileData( string personaId );
    }
}
