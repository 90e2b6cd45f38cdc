/*
 * Expands inline tags in two passes. The first pass replaces bracket tags such as [name] with text
 * from InlineTextTagMapper, and the second replaces pipe tags such as |key| with translations from
 * LocalizationMapper. Both passes use the same scanner, which may split a tag at '=' into a label
 * and a format parameter. Unknown tags are left in the text. The validators are created in the
 * post-construct step, so Convert depends on injection having finished first.
 */
using System.Text;

namespace BravoNor.Utilities
{
    public class InlineTextTagConverter
    {
        [Inject]
        public InlineTextTagMapper InlineTextTagMapper { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        public const char TAG_OPENING_CHARACTER = '[';
        public const char TAG_CLOSING_CHARACTER = ']';
        public const char LOCTAG_OPENING_CHARACTER = '|';
        public const char LOCTAG_CLOSING_CHARACTER = '|';
        public const char PARAM_SPLIT_CHAR = '=';

        private InlineTextTagValidatorAndConverter InlineTextTagValidatorAndConverterInstance;
        private LocalizedTextTagValidatorAndConverter LocalizedTextTagValidatorAndConverterInstance;

        [PostConstruct]
        public void CreateValidatorAndConverters()
        {
            InlineTextTagValidatorAndConverterInstance = new InlineTextTagValidatorAndConverter(InlineTextTagMapper);
            LocalizedTextTagValidatorAndConverterInstance = new LocalizedTextTagValidatorAndConverter(LocalizationMapper);
        }

        public virtual string Convert(string originalText)
        {
            string convertedText = ConvertText(originalText, InlineTextTagValidatorAndConverterInstance, TAG_OPENING_CHARACTER,
                TAG_CLOSING_CHARACTER);
            // The second pass runs on the output of the first, so pipe tags inside text produced
            // by a bracket tag also get translated.
            string convertedLocalizedText = ConvertText(convertedText, LocalizedTextTagValidatorAndConverterInstance, LOCTAG_OPENING_CHARACTER,
                LOCTAG_CLOSING_CHARACTER);

            return convertedLocalizedText;
        }

        private string ConvertText(string originalText, TagValidatorAndConverter validatorAndConverter, char openChar, char closeChar)
        {
            var convertedText = new StringBuilder();

            int convertedPosition = 0;
            int tagStartIndex = 0;
            int tagEndIndex = 0;
            string tag = null;

            // Example with brackets: for "Hi [who=Ann]!", the scan finds the tag "who=Ann"
            // spanning 3 to 11 and appends "Hi ". If who maps to "{0}", it appends "Ann" and
            // resumes at 12, giving "Hi Ann!".
            while (FindFirstTag(originalText, convertedPosition, openChar, closeChar, ref tag, out tagStartIndex, out tagEndIndex))
            {
                convertedText.Append(originalText, convertedPosition, tagStartIndex - convertedPosition);

                string tagLabel = tag;
                string tagParam = null;
                bool hasParam = SplitParam(tag, PARAM_SPLIT_CHAR, ref tagLabel, ref tagParam);

                if (validatorAndConverter.HasTag(tagLabel))
                {
                    string convertedTag = validatorAndConverter.ConvertTag(tagLabel);
                    if (hasParam)
                    {
                        convertedTag = FormatWithParam(convertedTag, tagParam);
                    }

                    convertedText.Append(convertedTag);
                    convertedPosition = tagEndIndex + 1;
                }
                else
                {
                    // For an unknown label, only the opening character is copied and the scan
                    // resumes just after it. With '|' as both delimiters, in "|a|b|" with a
                    // unknown, the pipe after a then opens the tag b.
                    convertedText.Append(originalText, tagStartIndex, 1);
                    convertedPosition = tagStartIndex + 1;
                }
            }

            // Everything after the last consumed tag is copied unchanged; when no tag is found,
            // that is the whole string.
            int charsRemainingInString = originalText.Length - convertedPosition;
            convertedText.Append(originalText, convertedPosition, charsRemainingInString);

            return convertedText.ToString();
        }

        private static bool FindFirstTag(string text, int startSearchIndex, char openChar, char closeChar, ref string tag, out int tagStartIndex,
            out int tagEndIndex)
        {
            int openIndex = text.IndexOf(openChar, startSearchIndex);
            if (openIndex < 0)
            {
                tagStartIndex = 0;
                tagEndIndex = 0;
                tag = null;
                return false;
            }

            // An opening character with no closing character after it ends the scan, and the rest
            // of the text is copied as is.
            int closeIndex = text.IndexOf(closeChar, openIndex + 1);
            if (closeIndex < 0)
            {
                tagStartIndex = 0;
                tagEndIndex = 0;
                tag = null;
                return false;
            }

            tagStartIndex = openIndex;
            tagEndIndex = closeIndex;

            // The tag excludes both delimiters, so an empty pair such as [] yields an empty tag.
            tag = text.Substring(openIndex + 1, (closeIndex) - (openIndex + 1));

            return true;
        }

        public static bool SplitParam(string tag, char splitChar, ref string tagLabel, ref string tagParam)
        {
            // Only the first '=' splits, so "a=b=c" gives the label "a" and the parameter "b=c";
            // with no '=', the caller's label and parameter stay as they were.
            int splitIndex = tag.IndexOf(splitChar);
            if (splitIndex == -1)
            {
                return false;
            }

            tagLabel = tag.Substring(0, splitIndex);
            tagParam = tag.Substring(splitIndex + 1, tag.Length - (splitIndex + 1));

            return true;
        }

        public static string FormatWithParam(string tag, string param)
        {
            // The mapped text of a tag that has a parameter must be a valid composite format
            // string with the parameter as {0}, or string.Format throws a FormatException.
            return string.Format(tag, param);
        }

        /// <summary>
        /// Lets ConvertText run the same scan against either mapper: HasTag decides whether a tag
        /// is replaced, and ConvertTag supplies the replacement.
        /// </summary>
        private interface TagValidatorAndConverter
        {
            bool HasTag(string tag);
            string ConvertTag(string tag);
        }

        private class InlineTextTagValidatorAndConverter : TagValidatorAndConverter
        {
            private readonly InlineTextTagMapper TagMapper;

            public InlineTextTagValidatorAndConverter(InlineTextTagMapper tagMapper)
            {
                TagMapper = tagMapper;
            }

            public bool HasTag(string tag)
            {
                string text;
                return TagMapper.GetTextForTag(tag, out text);
            }

            public string ConvertTag(string tag)
            {
                string text;
                TagMapper.GetTextForTag(tag, out text);
                return text;
            }
        }

        private class LocalizedTextTagValidatorAndConverter : TagValidatorAndConverter
        {
            public const char TAG_SPLIT_CHAR = '=';
            private readonly LocalizationMapper LocalizationMapper;

            public LocalizedTextTagValidatorAndConverter(LocalizationMapper mapper)
            {
                LocalizationMapper = mapper;
            }

            public bool HasTag(string tag)
            {
                return LocalizationMapper.HasKey(tag);
            }

            public string ConvertTag(string tag)
            {
                return LocalizationMapper.TranslateString(tag);
            }
        }
    }
}
