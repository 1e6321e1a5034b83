<%@ Page Title="About" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="About.aspx.cs" Inherits="CCHelp.About" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>About</h2>
    <p>Help for the Control Center client.</p>
</asp:Content>
