/*
 * Master page that gives content pages typed access to the request's profile and sets a shared
 * window title on each load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Profile;

public class MasterPage : System.Web.UI.MasterPage
{
    protected System.Web.UI.UserControl Head1;
    protected System.Web.UI.WebControls.ContentPlaceHolder place1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected DefaultProfile Profile
    {
        // The explicit cast throws InvalidCastException when the configured profile is not a
        // DefaultProfile.
        get { return (DefaultProfile)Context.Profile; }
    }

    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, so this title replaces any title set before this point.
        this.Page.Header.Title = "Welcome To The Message Board";
    }
}
