<%@ Page language="c#" Codebehind="logout.aspx.cs" AutoEventWireup="false" Inherits="sellarex.logout" %>
