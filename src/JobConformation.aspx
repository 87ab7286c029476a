<%@ Page Language="C#" AutoEventWireup="true" CodeFile="JobConformation.aspx.cs" Inherits="JobConformation" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>||---Candidate Registration Confirmation---||</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:Label ID="Label1" runat="server"></asp:Label></p>
        <p>ID: <asp:Label ID="lbluid" runat="server"></asp:Label></p>
        <p>Password <asp:Label ID="lblpass" runat="server"></asp:Label></p>
        <p>
            <asp:FileUpload ID="FileUpload1" runat="server" />
            <asp:ImageButton ID="ImageButton2" runat="server" AlternateText="Upload" OnClick="ImageButton2_Click" />
        </p>
        <p><asp:ImageButton ID="ImageButton" runat="server" AlternateText="Go To My Account" OnClick="ImageButton_Click" /></p>
    </form>
</body>
</html>
