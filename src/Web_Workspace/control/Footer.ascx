<%@ Control Language="C#" %>
<div id="footer">Job Portal</div>
