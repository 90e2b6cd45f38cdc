// Stands in for the SimpleJSON library (old API: JSONNode, JSONClass, JSONArray, JSONData, JSON.Parse).
// Parsing and writing are handed on to Newtonsoft.Json; the node tree is kept here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string json)
		{
			return JSONNode.Parse(json);
		}
	}

	public abstract class JSONNode
	{
		// A lookup of a key or index that is not there gives a missing node: it compares equal
		// to null, has a null Value, and its own lookups are missing too, so chains like
		// data["a"]["b"].Value do not throw.
		public virtual JSONNode this[string key]
		{
			get { return new JSONMissing(); }
			// Assigning a key on any node other than a JSONClass throws here, and that includes a
			// missing node; SimpleJSON's lazy node would instead create the absent member in its
			// parent when it is assigned.
			set { throw new InvalidOperationException(GetType().Name + " has no members."); }
		}

		public virtual string Value
		{
			get { return string.Empty; }
		}

		public virtual IEnumerable<JSONNode> Childs
		{
			get { yield break; }
		}

		public JSONArray AsArray
		{
			get { return this as JSONArray; }
		}

		public JSONClass AsObject
		{
			get { return this as JSONClass; }
		}

		internal abstract JToken ToToken();

		public override string ToString()
		{
			return ToToken().ToString(Formatting.None);
		}

		// Returns null for null or empty text.
		public static JSONNode Parse(string json)
		{
			if (string.IsNullOrEmpty(json))
			{
				return null;
			}
			JToken token;
			using (var reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
			{
				token = JToken.ReadFrom(reader);
			}
			return FromToken(token);
		}

		private static JSONNode FromToken(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					var obj = new JSONClass();
					foreach (JProperty property in ((JObject)token).Properties())
					{
						obj[property.Name] = FromToken(property.Value);
					}
					return obj;
				case JTokenType.Array:
					var array = new JSONArray();
					foreach (JToken item in (JArray)token)
					{
						array.Add(FromToken(item));
					}
					return array;
				case JTokenType.Boolean:
					return new JSONData((bool)token);
				case JTokenType.Integer:
				case JTokenType.Float:
					return JSONData.Number(Convert.ToString(((JValue)token).Value, CultureInfo.InvariantCulture));
				case JTokenType.Null:
					return JSONData.Null();
				default:
					return new JSONData((string)token);
			}
		}

		public static implicit operator JSONNode(string value)
		{
			return new JSONData(value);
		}

		public static implicit operator string(JSONNode node)
		{
			return ReferenceEquals(node, null) ? null : node.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			bool aNull = ReferenceEquals(a, null) || a is JSONMissing;
			bool bNull = b == null || b is JSONMissing;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class JSONClass : JSONNode, IEnumerable<KeyValuePair<string, JSONNode>>
	{
		private readonly List<KeyValuePair<string, JSONNode>> members = new List<KeyValuePair<string, JSONNode>>();

		public override JSONNode this[string key]
		{
			get
			{
				int index = IndexOf(key);
				return index < 0 ? new JSONMissing() : members[index].Value;
			}
			set
			{
				int index = IndexOf(key);
				var member = new KeyValuePair<string, JSONNode>(key, value ?? JSONData.Null());
				if (index < 0)
				{
					members.Add(member);
				}
				else
				{
					members[index] = member;
				}
			}
		}

		public override IEnumerable<JSONNode> Childs
		{
			get
			{
				foreach (var member in members)
				{
					yield return member.Value;
				}
			}
		}

		private int IndexOf(string key)
		{
			return members.FindIndex(member => member.Key == key);
		}

		internal override JToken ToToken()
		{
			var obj = new JObject();
			foreach (var member in members)
			{
				obj[member.Key] = member.Value.ToToken();
			}
			return obj;
		}

		public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
		{
			return members.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class JSONArray : JSONNode, IEnumerable<JSONNode>
	{
		private readonly List<JSONNode> items = new List<JSONNode>();

		public override IEnumerable<JSONNode> Childs
		{
			get { return items; }
		}

		public void Add(JSONNode item)
		{
			items.Add(item ?? JSONData.Null());
		}

		internal override JToken ToToken()
		{
			var array = new JArray();
			foreach (JSONNode item in items)
			{
				array.Add(item.ToToken());
			}
			return array;
		}

		public IEnumerator<JSONNode> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	// A string, number, boolean or null. Value is its text; ToString writes it as the JSON kind it is.
	public class JSONData : JSONNode
	{
		private enum Kind { String, Number, Boolean, Null }

		private Kind kind;
		private readonly string value;

		public JSONData(string value)
		{
			kind = value == null ? Kind.Null : Kind.String;
			this.value = value;
		}

		public JSONData(bool value)
		{
			kind = Kind.Boolean;
			this.value = value ? "true" : "false";
		}

		public JSONData(int value)
		{
			kind = Kind.Number;
			this.value = value.ToString(CultureInfo.InvariantCulture);
		}

		internal static JSONData Number(string text)
		{
			return new JSONData(text) { kind = Kind.Number };
		}

		internal static JSONData Null()
		{
			return new JSONData((string)null);
		}

		/// <summary>
		/// A JSON null gives a null Value here, and numbers and booleans are written back unquoted;
		/// old SimpleJSON keeps every literal as its text, so null reads as the string "null", and
		/// it writes every value back as a quoted string.
		/// </summary>
		public override string Value
		{
			get { return value; }
		}

		internal override JToken ToToken()
		{
			switch (kind)
			{
				case Kind.Number:
					return JToken.Parse(value);
				case Kind.Boolean:
					return new JValue(value == "true");
				case Kind.Null:
					return JValue.CreateNull();
				default:
					return new JValue(value);
			}
		}
	}

	// What a lookup of an absent key or index gives.
	internal sealed class JSONMissing : JSONNode
	{
		public override string Value
		{
			get { return null; }
		}

		internal override JToken ToToken()
		{
			return JValue.CreateNull();
		}
	}
}
