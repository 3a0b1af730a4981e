/*
 * Checks a name and password through the BLL and, on a match, keeps the user in session, which
 * Reply.aspx requires, then opens the board.
 */
using System;
using System.Web.UI.WebControls;

public class Login : System.Web.UI.Page
{
    protected TextBox username;
    protected TextBox password;
    protected Label info;

    protected void login_Click(object sender, EventArgs e)
    {
        Message.Model.UserInfo user = new Message.BLL.user().GetUser(username.Text, password.Text);
        if (user == null)
        {
            info.Text = "Wrong name or password";
            return;
        }
        Session["user"] = user;
        Response.Redirect("Default.aspx");
    }
}
