<%@ Page Language="C#" Src="JobConformation.aspx.cs" Inherits="Web_Workspace_JobConformation" %>
