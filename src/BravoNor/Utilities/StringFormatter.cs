/*
 * Formats numbers and dates with the culture from the injected locale provider; store numbers get
 * group separators and no decimals.
 */
using System;
using System.Globalization;
using BravoNor.Common;

namespace BravoNor.Utilities
{
    public class StringFormatter
    {
        [Inject] public LocaleProvider LocaleProvider { private get; set; }

        public string FormatAsStoreNumber(string input)
        {
            int inputInt;
            // Parses with the invariant culture and allows thousands separators, so "1,234"
            // becomes 1234; input that fails to parse is returned unchanged.
            bool success = int.TryParse(input, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out inputInt);
            return (success == true) ? FormatAsStoreNumber(inputInt) : input;
        }

        public virtual string FormatAsStoreNumber(int input)
        {
            LocaleProvider.GetCultureInfo().NumberFormat.NumberDecimalDigits = 0;
            // The "N" format takes its decimal count from NumberDecimalDigits, which the previous
            // line sets to 0 on the provider's culture.
            return input.ToString("N", LocaleProvider.GetCultureInfo().NumberFormat);
        }

        public string FormatDate(DateTime input, string dateFormatString)
        {
            CultureInfo culture = LocaleProvider.GetCultureInfo();
            return input.ToString(dateFormatString, culture);
        }
    }
}
