<%@ Page Language="C#" %>
<html>
<head><title>Thank You</title></head>
<body><h1>Thank you for registering with the Job Portal.</h1></body>
</html>
