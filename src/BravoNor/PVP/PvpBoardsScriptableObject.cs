/*
 * Unity asset holding the serialized list of PvP board configs, each carrying only a name, which
 * callers read through PvpBoardListProvider.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace BravoNor.PVP
{
    public class PvpBoardsScriptableObject : ScriptableObject, PvpBoardListProvider
    {
        public List<PvpBoardConfig> BoardNames = new List<PvpBoardConfig>();

        public List<PvpBoardConfig> GetBoardNames()
        {
            // Returns the asset's own list, so a caller that edits it changes the loaded asset's
            // data.
            return BoardNames;
        }
    }

    [System.Serializable]
    public class PvpBoardConfig
    {
        public string Name;
    }
}
