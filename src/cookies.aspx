<%@ Page language="c#" Codebehind="cookies.aspx.cs" AutoEventWireup="false" Inherits="sellarex.cookies" %>
