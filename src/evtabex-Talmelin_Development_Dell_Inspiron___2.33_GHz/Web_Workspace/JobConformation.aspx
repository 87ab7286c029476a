<%@ Page Language="C#" Src="JobConformation.aspx.cs" Inherits="JobConformation" %>
