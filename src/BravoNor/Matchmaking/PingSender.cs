/*
 * Sends a ping to an endpoint, with a stats callback and an error callback.
 */
using System;
using BravoNor.Engine.Dtos;

namespace BravoNor.Matchmaking
{
    public interface PingSender
    {
        void Send( string endpoint, PingStatsHandler onComplete, Action<ServerErrorResponseDto> onError );
    }
}
