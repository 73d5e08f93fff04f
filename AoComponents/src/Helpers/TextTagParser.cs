/*
 * Finds the text between an opening and a closing tag of a given name, such as <b> and </b>, and
 * can strip those tags from the text.
 */
using System;

namespace AoComponents.Helpers
{
    public class TextTagParser
    {
        private readonly string _text;        
        private readonly string _tagName;

        public TextTagParser(string text, string tagName)
        {
            _text = text;
            _tagName = tagName;
        }

        private string OpeningTag => $"<{_tagName}>";

        private string EndingTag => $"</{_tagName}>";

        public bool HasTags => _text.Contains(OpeningTag) && _text.Contains(EndingTag);

        /// <summary>
        /// Returns -1 when the opening tag is absent.
        /// </summary>
        public int OpeningTagIndex => _text.IndexOf(OpeningTag);

        public string UntaggedText => _text.Replace(OpeningTag, "").Replace(EndingTag, "");

        /// <summary>
        /// Example: "a&lt;b&gt;x&lt;/b&gt;c" with tag "b" gives "x". Only the first opening tag and
        /// the first ending tag after it are used, and missing tags give an empty string.
        /// </summary>
        public string TaggedContent
        {
            get
            {
                if (!HasTags)
                    return "";
                
                string contentBeginningByTag = _text.Substring(OpeningTagIndex + OpeningTag.Length);
                int charsUntilEndingTag = contentBeginningByTag.IndexOf(EndingTag);

                return contentBeginningByTag.Substring(0, charsUntilEndingTag);
            }
        }
    }

}
