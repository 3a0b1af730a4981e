<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" Inherits="Login" %>
<asp:Content ContentPlaceHolderID="place1" runat="server">
Name <asp:TextBox ID="username" runat="server" />
Password <asp:TextBox ID="password" runat="server" TextMode="Password" />
<asp:Button ID="login" runat="server" Text="Log in" OnClick="login_Click" />
<asp:Label ID="info" runat="server" />
</asp:Content>
