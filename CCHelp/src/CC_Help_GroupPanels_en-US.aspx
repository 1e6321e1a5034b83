<%@ Page Title="Group Panels" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="CC_Help_GroupPanels.aspx.cs" Inherits="CCHelp.CC_GroupPanels" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Group Panels</h2>
    <p>A group panel (space) frames and groups other widgets on the dashboard.</p>
</asp:Content>
