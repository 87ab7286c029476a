<%@ Control Language="C#" %>
<div id="header">
    <h1>Job Portal</h1>
    <asp:Button ID="SignInButton" runat="server" Text="Sign In" />
</div>
