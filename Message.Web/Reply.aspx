<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" Inherits="Reply" %>
<asp:Content ContentPlaceHolderID="place1" runat="server">
<p><asp:Label ID="body" runat="server" /></p>
<asp:TextBox ID="content" runat="server" TextMode="MultiLine" /><br />
<asp:Button ID="reply" runat="server" Text="Reply" OnClick="reply_Click" />
<asp:Button ID="delete" runat="server" Text="Delete" OnClick="delete_Click" />
</asp:Content>
