<%@ Page Title="Stacked Bar Charts" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="CC_Help_StackedBarCharts.aspx.cs" Inherits="CCHelp.CC_StackedBarCharts" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Stacked Bar Charts</h2>
    <p>A stacked bar chart piles the values of several elements into one bar.</p>
</asp:Content>
