using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

public partial class game_bigclass : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        string id = Request.QueryString["id"];
        if (id == "")
        {
            Response.Write(" <script language=javascript>alert('网址有错！');window.window.location.href='default.aspx';</script> ");
        }
        else
        {

            string site = ConfigurationManager.AppSettings["site"];

            string url = ConfigurationManager.AppSettings["url"];
            string DestString = syvidor.Get("http://www.4899.com/flash_dfl/" + id + "");

            string Pattern = @"<title>[\s\S]*?(?=-)";//定位开始
            string biaoti = Regex.Match(DestString, Pattern, RegexOptions.IgnoreCase).Value.Replace(@"<title>", "");

            Pattern = @"<body topmargin=""0"">[\s\S]*?(?=<div id=""footer"">)";
            DestString = Regex.Match(DestString, Pattern, RegexOptions.IgnoreCase).Value.Replace(@"<body>", "");

            DestString = DestString.Replace(@"<a href=""/"">", @"<a href=""default.aspx"">");

            DestString = DestString.Replace(@"/flash_dfl/game_topgame/", @"bigclass.aspx?id=game_topgame/");
            DestString = DestString.Replace(@"/flash_dfl/game_commend/", @"bigclass.aspx?id=game_commend/");
            DestString = DestString.Replace(@"/img/", @"img/");

            DestString = DestString.Replace(@"http://4899-img.mfcdn.com:8080/", @"pic.aspx?img=");
            DestString = DestString.Replace(@"http://4899-img.mfcdn.com/", @"pic.aspx?img=");
            DestString = DestString.Replace(@"http://img.4899.com/", @"pic.aspx?img=");
            DestString = DestString.Replace(@"http://img.4899.com:8080/", @"pic.aspx?img=");

            DestString = DestString.Replace(@"/flash_dfl/", @"bigclass.aspx?id=");
            DestString = DestString.Replace(@"/flash_xfl/", @"smallclass.aspx?id=");
            DestString = DestString.Replace(@"/flash/", @"play.aspx?id=");
            DestString = DestString.Replace(@"/flash_xfl/", @"smallclass.aspx?id=");

            DestString = DestString.Replace("http://tags.4899.com/?tagsid=", "tags.aspx?id=");
            DestString = DestString.Replace("/tag/?tagsid=", "tags.aspx?id=");
            DestString = DestString.Replace("tag/?tagsid=", "tags.aspx?id=");

            DestString = DestString.Replace("/newgame/",@"top.aspx?id=newgame/");
            DestString = DestString.Replace("/digg/", @"top.aspx?id=digg/");
            DestString = DestString.Replace("/week/", @"top.aspx?id=week/");
            DestString = DestString.Replace("/topgame/", @"top.aspx?id=topgame/");

            string gg = syvidor.duad("gg2.txt");
            DestString = DestString.Replace(@"<script type=""text/javascript"" src=""/ad/top.js""></script>", gg);
            DestString = DestString.Replace(@"http://vip.4899.com/search.asp", "search.aspx");

            DestString = DestString.Replace("小游戏,尽在4899.com", "" + site + "");
            DestString = DestString.Replace("/soft/4899小游戏.url", "" + url + "");

            DestString = DestString.Replace("http://www.4899.com", "" + url + "");
            DestString = DestString.Replace("www.4899.com", "" + url + "");

            DestString = DestString.Replace("4899小游戏", "" + site + "");
            DestString = DestString.Replace("4899游戏心情", "" + site + "");
            
            DestString = Regex.Replace(DestString, @"<div style=""text-align:center;margin-top:60px;"">([\s\S]*?)</div>", "<div style=\"text-align:center;margin-top:60px;\">" + site + "</div>", RegexOptions.IgnoreCase);
            DestString = Regex.Replace(DestString, @"<script language='JavaScript' src=""/yooxi_login([\s\S]*?)></script>", "", RegexOptions.IgnoreCase);
            DestString = Regex.Replace(DestString, @"<script type='text/javascript'>([\s\S]*?)baidu.com/cpro/ui/cp.js'></script>", "<script language=\"JavaScript\" src=\"guang/top.js\" type=\"text/javascript\"></script>", RegexOptions.IgnoreCase);
            DestString = DestString.Replace("<a href='game_", "<a href='bigclass.aspx?id=game_");
            DestString = DestString.Replace("<a href=\"game_", "<a href=\"bigclass.aspx?id=game_");
            DestString = DestString.Replace("location.href = 'game", "location.href = 'bigclass.aspx?id=game");
            
            Label1.Text = DestString;
            this.Page.Title = biaoti+"-"+site;
        }
    }
}
