<%@ Page Title="Event Grids" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="CC_Help_EventGrids.aspx.cs" Inherits="CCHelp.CC_EventGrids" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Event Grids</h2>
    <p>An event grid lists the events of the selected elements.</p>
</asp:Content>
