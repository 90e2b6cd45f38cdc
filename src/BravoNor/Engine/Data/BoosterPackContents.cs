/*
 * Describes one entry in a booster pack: an id, an inventory type, a hero flag and a quantity that
 * starts at 1. Equality covers all four fields, so entries compare by value and give matching
 * hashes when used as dictionary keys.
 */
using System;

namespace BravoNor.Engine.Data
{
    public class BoosterPackContents : IEquatable<BoosterPackContents>
    {
        public bool IsHero;
        public string Id;
        public InventoryType Type;
        public int Quantity = 1;

        public override string ToString()
        {
            return $"BoosterPackContents <Type = {Type}, Id = {Id}, Quantity = {Quantity}, IsHero = {IsHero}>";
        }

        public BoosterPackContents Clone()
        {
            return new BoosterPackContents
            {
                Id = Id,
                IsHero = IsHero,
                Quantity = Quantity,
                Type = Type
            };
        }

        public bool Equals(BoosterPackContents other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Entries are equal only when all four fields match; the static string.Equals compares
            // ids ordinally and treats two null ids as equal.
            return IsHero == other.IsHero && Type == other.Type && string.Equals(Id, other.Id) && Quantity == other.Quantity;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // This checks the exact runtime type, so a subclass instance never equals a base
            // instance even when every field matches.
            if (obj.GetType() != GetType()) return false;
            return Equals((BoosterPackContents)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same four fields that Equals compares, so equal entries hash alike;
                // the block is unchecked, so overflow in the multiply-and-XOR chain wraps instead
                // of throwing.
                var hashCode = IsHero.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)Type;
                hashCode = (hashCode * 397) ^ (Id != null ? Id.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Quantity;
                return hashCode;
            }
        }
    }
}
