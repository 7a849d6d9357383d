<%@ Application Codebehind="Global.asax.cs" Inherits="sellarex.Global" %>
