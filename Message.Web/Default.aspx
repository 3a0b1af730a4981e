<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" Inherits="_Default" %>
<asp:Content ContentPlaceHolderID="place1" runat="server">
<asp:Repeater ID="board" runat="server" EnableViewState="false"><ItemTemplate>
<p><%# Server.HtmlEncode((string)Eval("MessageUser")) %> (<%# Eval("SubmitTime") %>): <%# Server.HtmlEncode((string)Eval("MessageBody")) %>
<a href="Reply.aspx?id=<%# Eval("Id") %>">reply</a>
<%# Eval("AnswerMessage") == null ? "" : "<br />Reply (" + Eval("AnswerTime") + "): " + Server.HtmlEncode((string)Eval("AnswerMessage")) %></p>
</ItemTemplate></asp:Repeater>
Name <asp:TextBox ID="username" runat="server" /><br />
<asp:TextBox ID="content" runat="server" TextMode="MultiLine" /><br />
<asp:Button ID="post" runat="server" Text="Post" OnClick="post_Click" />
<asp:Label ID="info" runat="server" />
</asp:Content>
