using System.Text.RegularExpressions;

namespace MyLibrary
{
    /// <summary>
    /// Puts a caller's parts in place of a statement's own: the select list, the conditions after
    /// WHERE 1 = 1, the SET list or the ORDER BY list. An empty part leaves the statement as it is.
    /// </summary>
    public static class SqlExt
    {
        private const string Where = @"(WHERE 1 = 1\s)[\s\S]*?(\s+ORDER BY\s[\s\S]*)?$";

        public static string SelectExtension(this string pSQL, string pSELECT, string pWHERE, string pORDER)
        {
            pSQL = Replace(pSQL, @"(SELECT\s+(?:TOP 100 PERCENT\s+)?)[\s\S]*?(\s+FROM\s)", pSELECT);
            pSQL = Replace(pSQL, Where, pWHERE);
            return Replace(pSQL, @"(ORDER BY\s)[\s\S]*?()$", pORDER);
        }

        public static string DeleteSqlExtension(this string pSQL, string pWHERE)
        {
            return Replace(pSQL, Where, pWHERE);
        }

        public static string UpdateSqlExtension(this string pSQL, string pSET, string pWHERE)
        {
            return Replace(Replace(pSQL, @"(\bSET\s)[\s\S]*?(\s+FROM\s)", pSET), Where, pWHERE);
        }

        private static string Replace(string pSQL, string pPattern, string pPart)
        {
            if (string.IsNullOrEmpty(pPart))
                return pSQL;
            return Regex.Replace(pSQL, pPattern, m => m.Groups[1].Value + pPart + m.Groups[2].Value, RegexOptions.IgnoreCase);
        }
    }
}
