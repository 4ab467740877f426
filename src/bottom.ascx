<%@ Control Language="C#" AutoEventWireup="true" CodeFile="game/bottom.ascx.cs" Inherits="bottom" %>
<div id="bottom">
    <a href="default.aspx">首页</a> | <a href="top.aspx?id=newgame/">最新小游戏</a> | <a href="top.aspx?id=topgame/">小游戏排行</a>
    <br />版权所有 <asp:Literal ID="Literal1" runat="server" Text="<%$ AppSettings:site %>" />
</div>
