/*
 * Removes every match of a regular expression pattern from a string. ToAlphaOnlyString uses it to
 * keep only ASCII letters and digits, so "a-b 1" becomes "ab1".
 */
using System.Text.RegularExpressions;

namespace LISSDataManager1V0.Utilities
{
    public static class RegexString
    {
        public static string ToRegexString(this string value, string pattern)
        {
            return Regex.Replace(value, pattern, string.Empty);
        }

        public static string ToAlphaOnlyString(this string value)
        {
            return value.ToRegexString("[^A-Za-z0-9]");
        }
    }
}
