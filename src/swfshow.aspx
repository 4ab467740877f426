<%@ Page Language="C#" AutoEventWireup="true" CodeFile="game/game_swfshow.aspx.cs" Inherits="game_swfshow" %>
