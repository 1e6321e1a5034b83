<%@ Page Title="Stepline Charts" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="CC_Help_SteplineCharts.aspx.cs" Inherits="CCHelp.CC_SteplineCharts" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Stepline Charts</h2>
    <p>A stepline chart keeps each value until the next one arrives, so changes show as steps.</p>
</asp:Content>
