/*
 * Shows the board's messages and posts new ones: every load binds the BLL's message list to the
 * repeater, and a post click validates the input, saves it, then redirects back so the list
 * reloads.
 */
using System;
using System.Web.UI.WebControls;

public class _Default : System.Web.UI.Page
{
    protected Repeater board;
    protected TextBox username;
    protected TextBox content;
    protected Label info;
    private Message.BLL.message messages = new Message.BLL.message();

    protected void Page_Load(object sender, EventArgs e)
    {
        board.DataSource = messages.GetMessages();
        board.DataBind();
    }

    protected void post_Click(object sender, EventArgs e)
    {
        info.Text = messages.CheckInput(username.Text, content.Text);
        // Any non-empty text from CheckInput is an error shown to the user, and nothing is saved.
        if (info.Text.Length > 0)
        {
            return;
        }
        Message.Model.messageInfo input = new Message.Model.messageInfo();
        input.MessageUser = username.Text;
        input.MessageBody = content.Text;
        messages.SetMessage(input);
        Response.Redirect("Default.aspx");
    }
}
