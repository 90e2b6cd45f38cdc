/*
 * A string-keyed bag of arbitrary values with chainable Add. Adding an existing key replaces its
 * value, Get falls back to the type's default when the key is absent, and AddArguments merges
 * another bag in with its values winning on shared keys.
 */
using System.Text;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BravoNor.UI
{
    public class GuiArguments
    {
        private Dictionary<string, object> args;

        public GuiArguments()
        {
            Args = new Dictionary<string, object>();
        }

        public Dictionary<string, object> Args
        {
            [NotNull]
            get { return args; }
            private set { args = value; }
        }

        public int Count
        {
            get { return Args.Count; }
        }

        [Pure]
        public T Get<T>([NotNull] string key)
        {
            // A stored value of the wrong type throws InvalidCastException from the cast. For
            // value types, a missing key and a stored default are indistinguishable: Get<int>
            // returns 0 for both.
            if (Args.ContainsKey(key))
            {
                return (T)Args[key];
            }
            return default(T);
        }

        [Pure]
        public bool Contains([NotNull] string key)
        {
            return Args.ContainsKey(key);
        }

        public GuiArguments Add([NotNull] string key, [NotNull] object value)
        {
            // The old entry is removed first because Dictionary.Add throws on a duplicate key;
            // this makes the latest value win.
            if (Args.ContainsKey(key))
            {
                Args.Remove(key);
            }
            Args.Add(key, value);
            return this;
        }

        public void Remove([NotNull] string type)
        {
            if (Args.ContainsKey(type))
            {
                Args.Remove(type);
            }
        }

        public void Clear()
        {
            Args.Clear();
        }

        public void AddArguments([CanBeNull] GuiArguments other)
        {
            if (other == null)
            {
                return;
            }

            // Each entry goes through Add, so keys already present here are overwritten by the
            // other bag's values.
            foreach (KeyValuePair<string, object> argument in other.Args)
            {
                Add(argument.Key, argument.Value);
            }
        }

        [Pure]
        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Args)
            {
                // Produces "key: value " per entry, with a trailing space. An empty bag yields an
                // empty string.
                strBuilder.AppendFormat("{0}: {1} ", pair.Key, pair.Value);
            }
            return strBuilder.ToString();
        }
    }
}
