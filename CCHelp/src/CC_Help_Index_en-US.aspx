<%@ Page Title="Contents" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="CC_Help_Index.aspx.cs" Inherits="CCHelp.CC_Index" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Contents</h2>
    <h3>General</h3>
    <ul><% Master.ElementList("General", "<li>", "</li>"); %></ul>
    <h3>Charts</h3>
    <ul><% Master.ElementList("Charts", "<li>", "</li>"); %></ul>
    <h3>Gauges</h3>
    <ul><% Master.ElementList("Gauges", "<li>", "</li>"); %></ul>
    <h3>Widgets</h3>
    <ul><% Master.ElementList("Widgets", "<li>", "</li>"); %></ul>
</asp:Content>
