/*
 * Shows one message's HTML-encoded body and lets a signed-in user reply to it or delete it.
 */
using System;
using System.Web.UI.WebControls;

public class Reply : System.Web.UI.Page
{
    protected Label body;
    protected TextBox content;
    private Message.BLL.message messages = new Message.BLL.message();
    private int id;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user, the redirect ends the request before the id is read.
        if (Session["user"] == null)
        {
            Response.Redirect("Login.aspx");
        }
        // Parsed again on every request, postbacks included; Page_Load runs before the click
        // handlers, so they use this id.
        id = int.Parse(Request.QueryString["id"]);
        Message.Model.messageInfo message = messages.GetMessage(id);
        body.Text = message == null ? "There is no such message" : Server.HtmlEncode(message.MessageBody);
    }

    protected void reply_Click(object sender, EventArgs e)
    {
        messages.ReaplyMessage(id, content.Text);
        Response.Redirect("Default.aspx");
    }

    protected void delete_Click(object sender, EventArgs e)
    {
        messages.DelMessage(id);
        Response.Redirect("Default.aspx");
    }
}
