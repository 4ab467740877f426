using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Data.SqlClient;

public partial class game_tags : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {   
        string site = ConfigurationManager.AppSettings["site"];

        string url = ConfigurationManager.AppSettings["url"];

        string id = Request.QueryString["id"];
        if (id == "")
        {
            Response.Write(" <script language=javascript>alert('网址有错！');window.window.location.href='default.aspx';</script> ");
        }
        else
        {

            string DestString = syvidor.Get("http://tags.4899.com/?tagsid=" + id + "");
            
            DestString = DestString.Replace(@"<DIV id=footer>", @"<div id=""footer"">");
            string Pattern = @"<title>[\s\S]*?(?=-)";//定位开始 
            string biaoti = Regex.Match(DestString, Pattern, RegexOptions.IgnoreCase).Value.Replace(@"<title>", "");
            Pattern = @"<body>[\s\S]*?(?=<div id=""footer"">)";//定位 赋值开始
            DestString = Regex.Match(DestString, Pattern, RegexOptions.IgnoreCase).Value;

            DestString = DestString.Replace(@"http://vip.4899.com/search.asp",@"search.aspx");

            DestString = DestString.Replace(@"/img/", @"img/");
            DestString = DestString.Replace(@"<a href=""/"">", @"<a href=""default.aspx"">");
            DestString = DestString.Replace(@"http://4899-img.mfcdn.com:8080/", @"pic.aspx?img=");
            DestString = DestString.Replace(@"http://4899-img.mfcdn.com/", @"pic.aspx?img=");

            
            DestString = DestString.Replace(@"http://img.4899.com/", @"pic.aspx?img=");
            DestString = DestString.Replace(@"http://img.4899.com:8080/", @"pic.aspx?img=");
            DestString = DestString.Replace(@"/images/", @"img/");
            string gg = syvidor.duad("gg2.txt");
            DestString = DestString.Replace(@"<script type=""text/javascript"" src=""/ad/top.js""></script>", gg);
            DestString = DestString.Replace(@"http://vip.4899.com/search.asp", "search.aspx");
            DestString = DestString.Replace(@"/flash_dfl/", @"bigclass.aspx?id=");
            DestString = DestString.Replace(@"/flash_xfl/", @"smallclass.aspx?id=");
            DestString = DestString.Replace(@"/flash/", @"play.aspx?id=");
            DestString = DestString.Replace(@"/newgame/",@"top.aspx?id=newgame/");
            DestString = DestString.Replace(@"/digg/", @"top.aspx?id=digg/");
            DestString = DestString.Replace(@"/week/", @"top.aspx?id=week/");
            DestString = DestString.Replace(@"/topgame/", @"top.aspx?id=topgame/");
            DestString = DestString.Replace("小游戏,尽在4899.com", "" + site + "");
            DestString = DestString.Replace("/soft/4899小游戏.url", "" + url + "");
            DestString = DestString.Replace("http://www.4899.com", "" + url + "");
            DestString = DestString.Replace("www.4899.com", "" + url + "");
            
            DestString = DestString.Replace("4899小游戏", "" + site + "");
            DestString = DestString.Replace("4899游戏心情", "" + site + "");
            DestString = DestString.Replace(@"/flash_xfl/", @"smallclass.aspx?id=");

            DestString = DestString.Replace("http://tags.4899.com/?tagsid=", "tags.aspx?id=");
            DestString = DestString.Replace("/tag/?tagsid=", "tags.aspx?id=");
            DestString = DestString.Replace("tag/?tagsid=", "tags.aspx?id=");
            DestString = Regex.Replace(DestString, @"<div style=""text-align:center;margin-top:60px;"">([\s\S]*?)</div>", "<div style=\"text-align:center;margin-top:60px;\">" + site + "</div>", RegexOptions.IgnoreCase);
            DestString = Regex.Replace(DestString, @"<script language='JavaScript' src=""/yooxi_login([\s\S]*?)></script>", "", RegexOptions.IgnoreCase);
            DestString = Regex.Replace(DestString, @"<script type='text/javascript'>([\s\S]*?)baidu.com/cpro/ui/cp.js'></script>", "<script language=\"JavaScript\" src=\"guang/top.js\" type=\"text/javascript\"></script>", RegexOptions.IgnoreCase);
            Label1.Text = DestString;

            this.Page.Title = biaoti+"-"+site;


        }
    }
}
