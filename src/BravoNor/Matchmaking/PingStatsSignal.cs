/*
 * Signal carrying a PingStats; AsynchPinger dispatches it after each successful ping.
 */
using BravoNor.Matchmaking;
using strange.extensions.signal.impl;

namespace BravoNor.Matchmaking
{
    public class PingStatsSignal : Signal<PingStats>
    {
    }
}
