/*
 * An unopened booster pack with a pack type id and a contents list, plus a deep Clone and a debug
 * ToString.
 */
using System.Collections.Generic;
using System.Linq;

namespace BravoNor.Engine.Data
{
    public class UnopenedBoosterPack
    {
        public string PackTypeId;
        public List<BoosterPackContents> Contents = new List<BoosterPackContents>();

        public UnopenedBoosterPack Clone()
        {
            string packTypeId = PackTypeId;
            UnopenedBoosterPack clone = new UnopenedBoosterPack { PackTypeId = packTypeId };

            // Each entry is cloned, so the copy's list and its entries are independent of the
            // original.
            foreach (var content in Contents)
            {
                clone.Contents.Add(content.Clone());
            }

            return clone;
        }

        public override string ToString()
        {
            // Joins the ToString of each entry with commas inside brackets; an empty pack prints
            // "contents: []".
            return $"PackTypeId {PackTypeId}, contents: [{string.Join(",", Contents.Select(boosterPackContentse => boosterPackContentse.ToString()).ToArray())}]";
        }
    }
}
