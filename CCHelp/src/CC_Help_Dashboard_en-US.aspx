<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="CC_Help_Dashboard.aspx.cs" Inherits="CCHelp.CC_Dashboard" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Dashboard</h2>
    <p>The dashboard holds the widgets of a view. Add widgets from the ribbon, move and size them, and save the dashboard to reload it later.</p>
</asp:Content>
