<%@ Page Language="C#" %>
<script runat="server">
    protected string Message()
    {
        switch (Request.QueryString["ErrorPage"])
        {
            case "YourNotLogIn": return "You are not logged in.";
            case "upload": return "Your resume must be a .pdf or .doc file smaller than 2 MB.";
            case "Nofile": return "Please choose a resume to upload.";
            case "nouid": return "Your ID and password are missing.";
        }
        return "An error occurred.";
    }
</script>
<html>
<head><title>Error</title></head>
<body><h1><%= Message() %></h1></body>
</html>
