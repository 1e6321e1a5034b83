<%@ Page Title="Linear Gauges" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="CC_Help_LinearGauges.aspx.cs" Inherits="CCHelp.CC_LinearGauges" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Linear Gauges</h2>
    <p>A linear gauge, horizontal or vertical, shows the current value on a scale with its thresholds.</p>
</asp:Content>
