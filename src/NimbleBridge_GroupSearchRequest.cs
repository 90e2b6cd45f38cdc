#pragma warning disable 1591

using System.Collections.Generic;

public class NimbleBridge_GroupSearchRequest
{
	public enum SearchMode
	{
		/** Unfiltered, returns all groups */
		SHOW_ALL,
		/** No invite or password, non-obsolete, and not full */
		FREE_TO_JOIN_ONLY,
		/** Same as FREE_TO_JOIN_ONLY, but also includes full groups */
		INTERACTABLE
	}

	/// <summary>
	/// Collects query values of the form name=value or name=min:max; each successful AddFilter
	/// appends one, in call order, with duplicates kept.
	/// </summary>
	public class AttributeFilters
	{
		public AttributeFilters()
		{}
		/// <summary>
		/// Returns the live list, not a copy.
		/// </summary>
		internal List<string> QueryParamValues{ get { return queryParamValues; } }
		private List<string> queryParamValues = new List<string>();

		/**
		 * Adds a filter for the attribute with the given name and value.
		 * @param attributeName The name of the attribute to filter with.
		 * @param value The desired value of the attribute to filter with.
		 * @return Returns whether the filter was successfully created or not.
		 */
		public bool AddFilter(string attributeName, int value)
		{
			// Null or empty names are rejected before anything is appended, so a false return
			// leaves the list unchanged.
			if (string.IsNullOrEmpty(attributeName))
			{
				NimbleBridge_Log.LOGES("Groups", "Attribute name cannot be empty.");
				return false;
			}
			// Example: ("level", 5) gives "level=5".
			queryParamValues.Add(attributeName + "=" + value);
			return true;
		}

		/**
		 * Adds a filter for the attribute with the given name having a value within the range specified.
		 * minValue must be less than maxValue.
		 * @param attributeName The name of the attribute to filter with.
		 * @param minValue The desired minimum value of the attribute to filter with.
		 * @param maxValue The desired maximum value of the attribute to filter with.
		 * @return Returns whether the filter was successfully created or not.
		 */
		public bool AddFilter(string attributeName, int minValue, int maxValue)
		{
			if (string.IsNullOrEmpty(attributeName))
			{
				NimbleBridge_Log.LOGES("Groups", "Attribute name cannot be empty.");
				return false;
			}
			// Equal bounds also fail; for one exact value, use the single-value overload.
			if (minValue >= maxValue)
			{
				NimbleBridge_Log.LOGES("Groups", "Attribute minValue must be less than maxValue.");
				return false;
			}
			// Example: ("level", 1, 10) gives "level=1:10".
			queryParamValues.Add(attributeName + "=" + minValue + ":" + maxValue);
			return true;
		}

		/**
	    * Adds a filter for the attribute with the given name having a value within the range specified.
		* At least one of hasMinValue and hasMaxValue must be true; if both are, minValue must be less than maxValue.
		* If one of the bounds is not given, say hasMaxValue is false, then it is assumed that the
		* maximum value of the attribute can be whatever it can.
		* @param attributeName The name of the attribute to filter with.
		* @param hasMinValue Whether the filter should have a lower bound for the value of the attribute.
		* @param minValue The desired lower bound for the value of the attribute to filter with.
		* @param hasMaxValue Whether the filter should have an upper bound for the value of the attribute.
		* @param maxValue The desired upper bound for the value of the attribute to filter with.
		* @return Returns whether the filter was successfully created or not.
		*/
		public bool AddFilter(string attributeName, bool hasMinValue, int minValue, bool hasMaxValue, int maxValue)
		{
			if (string.IsNullOrEmpty(attributeName))
			{
				NimbleBridge_Log.LOGES("Groups", "Attribute name cannot be empty.");
				return false;
			}
			if (hasMinValue && hasMaxValue && minValue >= maxValue)
			{
				NimbleBridge_Log.LOGES("Groups", "Attribute minValue must be less than maxValue.");
				return false;
			}
			// This check runs after the bounds test, which only applies when both bounds are
			// present.
			if (!hasMinValue && !hasMaxValue)
			{
				NimbleBridge_Log.LOGES("Groups", "Attribute range filter must contain either minValue or maxValue.");
				return false;
			}
			// The colon is always written and a missing bound leaves its side empty: min 5 alone
			// gives "level=5:", max 10 alone gives "level=:10".
			string paramValue = attributeName + "=";
			if (hasMinValue)
			{
				paramValue += minValue;
			}
			paramValue += ":";
			if (hasMaxValue)
			{
				paramValue += maxValue;
			}
			queryParamValues.Add(paramValue);
			return true;
		}

		/**
		 * Adds a filter for the attribute with the given name and value.
		 * @param attributeName The name of the attribute to filter with.
		 * @param value The desired value of the attribute to filter with.
		 * @return Returns whether the filter was successfully created or not.
		 */
		public bool AddFilter(string attributeName, double value)
		{
			if (string.IsNullOrEmpty(attributeName))
			{
				NimbleBridge_Log.LOGES("Groups", "Attribute name cannot be empty.");
				return false;
			}
			// The double is formatted with the current culture, so 2.5 may appear as "2,5" under
			// some locales.
			queryParamValues.Add(attributeName + "=" + value);
			return true;
		}

		/**
		 * Adds a filter for the attribute with the given name having a value within the range specified.
		 * minValue must be less than maxValue.
		 * @param attributeName The name of the attribute to filter with.
		 * @param minValue The desired minimum value of the attribute to filter with.
		 * @param maxValue The desired maximum value of the attribute to filter with.
		 * @return Returns whether the filter was successfully created or not.
		 */
		public bool AddFilter(string attributeName, double minValue, double maxValue)
		{
			if (string.IsNullOrEmpty(attributeName))
			{
				NimbleBridge_Log.LOGES("Groups", "Attribute name cannot be empty.");
				return false;
			}
			// Same rule as the int range: equal bounds fail.
			if (minValue >= maxValue)
			{
				NimbleBridge_Log.LOGES("Groups", "Attribute minValue must be less than maxValue.");
				return false;
			}
			queryParamValues.Add(attributeName + "=" + minValue + ":" + maxValue);
			return true;
		}

		/**
	    * Adds a filter for the attribute with the given name having a value within the range specified.
		* At least one of hasMinValue and hasMaxValue must be true; if both are, minValue must be less than maxValue.
		* If one of the bounds is not given, say hasMaxValue is false, then it is assumed that the
		* maximum value of the attribute can be whatever it can.
		* @param attributeName The name of the attribute to filter with.
		* @param hasMinValue Whether the filter should have a lower bound for the value of the attribute.
		* @param minValue The desired lower bound for the value of the attribute to filter with.
		* @param hasMaxValue Whether the filter should have an upper bound for the value of the attribute.
		* @param maxValue The desired upper bound for the value of the attribute to filter with.
		* @return Returns whether the filter was successfully created or not.
		*/
		public bool AddFilter(string attributeName, bool hasMinValue, double minValue, bool hasMaxValue, double maxValue)
		{
			if (string.IsNullOrEmpty(attributeName))
			{
				NimbleBridge_Log.LOGES("Groups", "Attribute name cannot be empty.");
				return false;
			}
			if (hasMinValue && hasMaxValue && minValue >= maxValue)
			{
				NimbleBridge_Log.LOGES("Groups", "Attribute minValue must be less than maxValue.");
				return false;
			}
			if (!hasMinValue && !hasMaxValue)
			{
				NimbleBridge_Log.LOGES("Groups", "Attribute range filter must contain either minValue or maxValue.");
				return false;
			}
			// Same layout as the int version: the colon is always written, and an absent bound
			// leaves its side blank.
			string paramValue = attributeName + "=";
			if (hasMinValue)
			{
				paramValue += minValue;
			}
			paramValue += ":";
			if (hasMaxValue)
			{
				paramValue += maxValue;
			}
			queryParamValues.Add(paramValue);
			return true;
		}
	
		/**
		 * Adds a filter for the attribute with the given name and value.
		 * @param attributeName The name of the attribute to filter with.
		 * @param value The desired value of the attribute to filter with.
		 * @return Returns whether the filter was successfully created or not.
		 */
		public bool AddFilter(string attributeName, string value)
		{ 
			if (string.IsNullOrEmpty(attributeName))
			{
				NimbleBridge_Log.LOGES("Groups", "Attribute name cannot be empty.");
				return false;
			}
			// The value is appended as given, so a null value yields "name=".
			queryParamValues.Add(attributeName + "=" + value);
			return true;
		}

		/**
		 * Adds a filter with a pre-made query param value.
		 * @param queryParamValue The query param value to use.
		 * @return Returns whether the filter was successfully created or not.
		 * */
		public bool AddFilter(string queryParamValue)
		{ 
			// The value is appended verbatim with no format check, so it must already read like
			// name=value or name=min:max.
			if (string.IsNullOrEmpty(queryParamValue))
			{
				NimbleBridge_Log.LOGES("Groups", "Attribute name cannot be empty.");
				return false;
			}
			queryParamValues.Add(queryParamValue);
			return true;
		}

	}
	public SearchMode mode = SearchMode.SHOW_ALL;
	public string typeId;
	public string partialName;
	public bool excludeFull;
	public string sortByAttributeName;
	public bool sortAscending;
	/// <summary>
	/// Created with the request so filters can be added at once; assigning null removes that.
	/// </summary>
	public AttributeFilters attributeFilters = new AttributeFilters();
}

#pragma warning restore 1591
