using System;
using Core.Model;
using Unity;

namespace Core.BaseForm
{
    /// <summary>
    /// Base of the application's pages: the application's Unity container (Application["Container"])
    /// sets each page's [Dependency] properties before the page runs.
    /// </summary>
    public class basePage : System.Web.UI.Page
    {
        protected PageFormStatus FormStatus
        {
            get
            {
                PageFormStatus status;
                Enum.TryParse(Request.QueryString["formStatus"], out status);
                return status;
            }
        }

        protected override void OnPreInit(EventArgs e)
        {
            ((IUnityContainer)Application["Container"]).BuildUp(GetType(), this);
            base.OnPreInit(e);
        }
    }
}
