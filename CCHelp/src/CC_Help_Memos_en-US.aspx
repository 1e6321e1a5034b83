<%@ Page Title="Memos" Language="C#" MasterPageFile="~/CC_Help.Master" AutoEventWireup="true" CodeBehind="CC_Help_Memos.aspx.cs" Inherits="CCHelp.CC_Memos" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Memos</h2>
    <p>A memo holds a note of your own on the dashboard.</p>
</asp:Content>
