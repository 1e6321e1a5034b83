<%@ Page Title="State Bullets" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="CC_Help_StateBullets.aspx.cs" Inherits="CCHelp.CC_StateBullets" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>State Bullets</h2>
    <p>A state bullet shows the state of an element by its colour.</p>
</asp:Content>
