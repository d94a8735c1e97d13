using System.Web;

namespace MyLibrary
{
    public static class QueryString
    {
        /// <summary>
        /// The current request's query string value, "" when it is missing; pTrim trims it.
        /// </summary>
        public static string GetValue(string pName, bool pTrim)
        {
            string value = HttpContext.Current.Request.QueryString[pName] ?? "";
            return pTrim ? value.Trim() : value;
        }
    }
}
