<%@ Page Title="Control Center Help" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="CCHelp._Default" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Control Center Help</h2>
    <p>Choose a chapter from the menu.</p>
</asp:Content>
