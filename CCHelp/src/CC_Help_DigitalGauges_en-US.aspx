<%@ Page Title="Digital Gauges" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="CC_Help_DigitalGauges.aspx.cs" Inherits="CCHelp.CC_DigitalGauges" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Digital Gauges</h2>
    <p>A digital gauge shows the current value as digits.</p>
</asp:Content>
