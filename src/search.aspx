<%@ Page Language="C#" AutoEventWireup="true" CodeFile="game/game_search.aspx.cs" Inherits="game_search" %>
<%@ Register Src="bottom.ascx" TagName="bottom" TagPrefix="uc1" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <title></title>
</head>
<body>
    <asp:Label ID="Label1" runat="server"></asp:Label>
    <uc1:bottom ID="bottom1" runat="server" />
</body>
</html>
