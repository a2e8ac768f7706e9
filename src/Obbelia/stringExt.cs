/*
 * String helpers for displayed text: turning newline markers into real line breaks, wrapping words
 * into lines, and joining a list with a separator.
 */
using System;
using System.Collections.Generic;

namespace Obbelia
{
    public static class stringExt
    {
        public static string toParser(this string value)
        {
            // Only one marker style is replaced per call: if a backslash-n-backslash marker is
            // present, any slash-n-slash markers in the same string stay as they are.
            if (value.IndexOf("\\n\\") >= 0) return value.Replace("\\n\\", "\n");
            if (value.IndexOf("/n/") >= 0) return value.Replace("/n/", "\n");
            return value;
        }

        public static string toSplit(this string value, int length)
        {
            var result = string.Empty;
            int count = 0;

            string[] words = value.Split(' ');

            bool add_space = false;
            foreach (var it in words)
            {
                if (add_space)
                {
                    result += " ";
                }

                result += it;
                count += it.Length;
                // The break comes after the word that crosses the limit, and count leaves spaces
                // out, so a line can run past length; with length 5, "ab cd ef" becomes "ab cd ef"
                // followed by a newline.
                if (count > length)
                {
                    count = 0;
                    result += "\n";
                    add_space = false;
                }
                else
                {
                    add_space = true;
                }
            }

            return result;
        }

        /// <summary>
        /// The prefix goes only between items, never before the first or after the last; an empty
        /// list gives an empty string.
        /// </summary>
        public static string join(this List<string> value, string prefix)
        {
            string result = string.Empty;
            bool addPrefix = false;
            foreach (var s in value)
            {
                if (addPrefix)
                {
                    result += prefix;
                }

                result += s;
                addPrefix = true;
            }

            return result;
        }
    }
}
