<%@ Control Language="C#" %>
<h1>Message Board</h1>
<a href="Default.aspx">Board</a> | <a href="Login.aspx">Log in</a>
