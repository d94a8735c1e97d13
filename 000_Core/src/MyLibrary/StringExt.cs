using System.Text.RegularExpressions;

namespace MyLibrary
{
    public static class StringExt
    {
        /// <summary>
        /// The text as a number, 0 when it is empty or not a number.
        /// </summary>
        public static int GetInt(this string pValue)
        {
            int value;
            return int.TryParse(pValue, out value) ? value : 0;
        }

        /// <summary>
        /// An exception's message as one line for an alert.
        /// </summary>
        public static string ToErrorMsg(this string pMessage)
        {
            return Regex.Replace(pMessage ?? "", @"\s*[\r\n]+\s*", " ").Trim();
        }
    }
}
