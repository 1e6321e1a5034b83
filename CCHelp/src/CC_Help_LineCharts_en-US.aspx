<%@ Page Title="Line Charts" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="CC_Help_LineCharts.aspx.cs" Inherits="CCHelp.CC_LineCharts" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Line Charts</h2>
    <p>A line chart draws the values of the selected elements over the chosen time range.</p>
</asp:Content>
