/*
 * Stores PvpData through the identity-based base persister, supplying "PvpData" as its file name.
 */
using BravoNor.Common;
using BravoNor.Engine.Dtos;
using BravoNor.Identity;
using UnityEngine;

namespace BravoNor.PVP
{
    public class PvpDataPersister : AbstractIdentityBasedPersister<PvpData>
    {
        protected override string GetFileName()
        {
            return "PvpData";
        }
    }
}
