using System.Web;
using System.Web.UI;

namespace MyLibrary
{
    /// <summary>
    /// Script sent with the current page's response, through its ScriptManager where it has one.
    /// </summary>
    public static class JavaScriptExt
    {
        public static void Alert(string pMessage)
        {
            RegisterStartupJS("alert", "alert('" + HttpUtility.JavaScriptStringEncode(pMessage) + "');");
        }

        public static void RegisterStartupJS(string pKey, string pScript)
        {
            Page page = (Page)HttpContext.Current.Handler;
            ScriptManager.RegisterStartupScript(page, page.GetType(), pKey, pScript, true);
        }
    }
}
