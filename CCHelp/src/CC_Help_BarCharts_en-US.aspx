<%@ Page Title="Bar Charts" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="CC_Help_BarCharts.aspx.cs" Inherits="CCHelp.CC_BarCharts" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Bar Charts</h2>
    <p>A bar chart shows one bar for each value of the selected elements.</p>
</asp:Content>
