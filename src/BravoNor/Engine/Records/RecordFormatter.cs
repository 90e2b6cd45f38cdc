/*
 * Turns one record into a single debug line: the record type, then each stored key and value.
 * Integers, integer lists and card ids are passed through the entity formatter so ids can print as
 * readable entities; anything else goes through Convert.ToString.
 */
using BravoNor.Engine;
using System.Collections.Generic;
using System;
using System.Text;
using BravoNor.Engine.Utilities;

namespace BravoNor.Engine.Records
{
	public class RecordFormatter
	{
		private readonly Record Record;
		private readonly EntityStringFormatter EntityFormatter;

		public RecordFormatter(Record record, EntityStringFormatter entityFormatter)
		{
			this.Record = record;
			this.EntityFormatter = entityFormatter;
		}

		/// <summary>
		/// For a record with TargetId 12 and DamageAmount 3 the result reads "Damage, [TargetId,
		/// f(12)], [DamageAmount, f(3)]", where f is the entity formatter's output, with entries in
		/// dictionary order.
		/// </summary>
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			AppendRecordType(stringBuilder);
			AppendRecordValues(stringBuilder);
			return stringBuilder.ToString();
		}

		private void AppendRecordValues(StringBuilder builder)
		{
			var recordValues = Record.GetDictionary();
			foreach (KeyValuePair<RecordKey, object> kvp in recordValues) {
				string entry = Format(kvp);
				builder.AppendFormat(", {0}", entry);
			}
		}

		private void AppendRecordType(StringBuilder builder)
		{
			builder.Append(Record.RecordType);
		}

		private string Format(KeyValuePair<RecordKey, object> kvp)
		{
			string value = ConvertToString(kvp.Value);
			return String.Format("[{0}, {1}]", kvp.Key, value);
		}

		/// <summary>
		/// Every int goes through the entity formatter, including plain amounts such as damage,
		/// since the value carries no sign of whether it is an id.
		/// </summary>
		private string ConvertToString(object value)
		{
			if (value is int) {
				return EntityFormatter.Convert((int) value);
			}

			List<int> valueAsIntList = value as List<int>;
			if (valueAsIntList != null) {
				return FormatIntList(valueAsIntList);
			}

			CardIdData valueAsCardId = value as CardIdData;
			if (valueAsCardId != null) {
				// Only the entity id is shown; the card guid is left out of the output.
				return EntityFormatter.Convert(valueAsCardId.EntityId);
			}

			// Covers bools, strings, enums and null, which Convert.ToString turns into an empty
			// string.
			return Convert.ToString(value);
		}

		/// <summary>
		/// Each element is followed by a comma, so ids 4 and 7 give "[f(4),f(7),]" and an empty
		/// list gives "[]".
		/// </summary>
		private string FormatIntList(List<int> list)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("[");
			for (int i = 0; i < list.Count; i++) {
				int dataValue = list[i];
				string formattedEntity = EntityFormatter.Convert(dataValue);
				builder.AppendFormat("{0},", formattedEntity);
			}
			builder.Append("]");
			return builder.ToString();
		}
	}
}
