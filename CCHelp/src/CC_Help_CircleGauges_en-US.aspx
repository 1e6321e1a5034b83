<%@ Page Title="Circle Gauges" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="CC_Help_CircleGauges.aspx.cs" Inherits="CCHelp.CC_CircleGauges" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Circle Gauges</h2>
    <p>A circle gauge shows the current value with a needle on a round scale.</p>
</asp:Content>
