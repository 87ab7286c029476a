<%@ Page Language="C#" %>
<html>
<head><title>My Account</title></head>
<body><h1>My Account</h1></body>
</html>
