<%@ Page Language="C#" AutoEventWireup="true" CodeFile="game/game_pic.aspx.cs" Inherits="game_pic" %>
