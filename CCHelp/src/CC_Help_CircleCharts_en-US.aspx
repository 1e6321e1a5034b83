<%@ Page Title="Circle Charts" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="CC_Help_CircleCharts.aspx.cs" Inherits="CCHelp.CC_CircleCharts" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Circle Charts</h2>
    <p>A circle chart shows the share of each value in the whole.</p>
</asp:Content>
