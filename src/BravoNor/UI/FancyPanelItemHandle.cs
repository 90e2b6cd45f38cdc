using System;

namespace BravoNor.UI {
    // A unique integer handle into a particular database, useful for O(1) operations on small set from a large set
    // This is a class, not a struct, so you can use the reference as a key in a map (and you get NRE for null)
    // (and we also do identity overrides on it so == and hash do the right things)
    // It's also comparable, but only uses the ID for sorting (don't compare across two different panels, chaos will ensue)
    public class FancyPanelItemHandle : IComparable<FancyPanelItemHandle> {
        public int Id { get; private set; }
        public FancyPanelItemHandle(int id) {
            Id = id;
        }
        public int CompareTo(FancyPanelItemHandle other) {
            return Id.CompareTo(other.Id);
        }

        public override bool Equals(object other) {
            // A cast to the wrong type throws here instead of returning false.
            return Equals((FancyPanelItemHandle) other);
        }

        protected bool Equals(FancyPanelItemHandle other) {
            return other != null && Id == other.Id;
        }

        public override int GetHashCode() {
            // Hash and equality use only the id, so handles from different panels with equal ids
            // are equal keys.
            return Id;
        }

        // Defining ==/!= is done to allow it to work in the case where you're using default values of handles
        // In that case IDs might both be 0, but the first defaults to null so it's actually identity-unequal
        // So if it goes into a call that does !=, we want it to be true, since the handle is different, and if it goes into == we want it to be false
        public static bool operator ==(FancyPanelItemHandle a, FancyPanelItemHandle b) {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.Id == b.Id;
        }
        public static bool operator !=(FancyPanelItemHandle a, FancyPanelItemHandle b) {
            if (ReferenceEquals(a, b)) return false;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return true;
            return a.Id != b.Id;
        }
    }

    // Has a unique ID for each new requested handle, forever
    public class FancyPanelStaticItemHandleGenerator : FancyPanelItemHandleGenerator {
        /// <summary>
        /// Static, so ids are unique across all panels for the whole process and are never reused.
        /// </summary>
        private static int NextHandleId = 1;

        public FancyPanelItemHandle GetNewHandle() {
            var newHandle = new FancyPanelItemHandle(NextHandleId);
            NextHandleId++;
            return newHandle;
        }
    }
}
