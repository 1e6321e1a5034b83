<%@ Application Codebehind="Global.asax.cs" Inherits="CCHelp.Global" Language="C#" %>
