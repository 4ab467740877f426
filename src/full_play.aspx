<%@ Page Language="C#" AutoEventWireup="true" CodeFile="game/game_full_play.aspx.cs" Inherits="game_full_play" %>
