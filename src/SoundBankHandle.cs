/*
 * A sound bank that loads through a resource loader, logs to a channel logger, and unloads.
 */
using BravoNor;
using BravoNor.Common;
using BravoNor.Engine;
using UnityEngine;

    public interface SoundBankHandle
    {
        void Load(ResourceLoader loader, ChannelLogger logger);

        void Unload();
    }
