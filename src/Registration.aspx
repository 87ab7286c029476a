<%-- Stand-in for the portal's registration page, which is not part of this code: it keeps the new candidate's ID and password in the session, as registration does, and opens JobConformation.aspx. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        Session["uid"] = Request.QueryString["uid"];
        Session["pass"] = Request.QueryString["pass"];
        Response.Redirect("JobConformation.aspx");
    }
</script>
