/*
 * Marks packs as opened and reports a bool to a completion callback.
 */
using System;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using strange.extensions.command.impl;

namespace BravoNor.Inventory
{
    public interface PlayerInventoryService
    {
        void MarkPacksOpened(Action<bool> onCompletion);
    }
}
