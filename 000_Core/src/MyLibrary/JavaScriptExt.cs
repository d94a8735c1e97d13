/*
 * Queues script on the current request's page. Alert always uses the key "alert", and ASP.NET
 * keeps only the first script per type and key, so one request shows one alert.
 */
using System.Web;
using System.Web.UI;

namespace MyLibrary
{
    /// <summary>
    /// Script run when the current page's response loads.
    /// </summary>
    public static class JavaScriptExt
    {
        public static void Alert(string pMessage)
        {
            RegisterStartupJS("alert", "alert('" + HttpUtility.JavaScriptStringEncode(pMessage) + "');");
        }

        public static void RegisterStartupJS(string pKey, string pScript)
        {
            ((Page)HttpContext.Current.Handler).ClientScript.RegisterStartupScript(typeof(Page), pKey, pScript, true);
        }
    }
}
