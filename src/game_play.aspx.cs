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


public partial class game_play : System.Web.UI.Page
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
            string DestString = syvidor.Get("http://www.4899.com/flash/" + id + "");
      
    
            DestString = DestString.Replace(@"<DIV id=footer>", @"<div id=""footer"">");
            string Pattern = @"<title>[\s\S]*?(?=-)";//定位开始
            string biaoti = Regex.Match(DestString, Pattern, RegexOptions.IgnoreCase).Value.Replace(@"<title>", "");

            Pattern = @"<body>[\s\S]*?(?=<div id=""footer"">)";
            DestString = Regex.Match(DestString, Pattern, RegexOptions.IgnoreCase).Value;
            DestString = DestString.Replace(@"http://vip.4899.com/search.asp", "search.aspx");  


            DestString = DestString.Replace(@"http://tag.4899.com/", "tags.aspx?id=");

            DestString = Regex.Replace(DestString, @"<script type=""text/javascript""><!--([\s\S]*?)googlesyndication.com/pagead/show_ads.js"">", "<script language=\"JavaScript\" src=\"guang/top.js\" type=\"text/javascript\"></script>", RegexOptions.IgnoreCase);
            DestString = DestString.Replace(@"/img/", @"img/");
            DestString = DestString.Replace(@"/images/", @"img/");

            DestString = DestString.Replace(@"<a href=""/"">", @"<a href=""default.aspx"">");
            DestString = DestString.Replace(@"http://4899-img.mfcdn.com:8080/", @"pic.aspx?img=");
            DestString = DestString.Replace(@"http://4899-img.mfcdn.com/", @"pic.aspx?img=");
            DestString = DestString.Replace(@"http://img.4899.com/", @"pic.aspx?img=");
            DestString = DestString.Replace(@"http://img.4899.com:8080/", @"pic.aspx?img=");
            DestString = DestString.Replace(@"/flash_dfl/", @"bigclass.aspx?id=");
            DestString = DestString.Replace(@"/flash_xfl/", @"smallclass.aspx?id=");
            DestString = DestString.Replace(@"/flash/", @"play.aspx?id=");
            DestString = DestString.Replace(@"/newgame/", @"top.aspx?id=newgame/");
            DestString = DestString.Replace(@"/digg/",@"top.aspx?id=digg/");
            DestString = DestString.Replace(@"/week/",@"top.aspx?id=week/");
            DestString = DestString.Replace(@"/topgame/", @"top.aspx?id=topgame/");
            string gg4 = syvidor.duad("gg4.txt");
            string gg3 = syvidor.duad("gg3.txt");
      
            DestString = Regex.Replace(DestString, @"<script type='text/javascript'>[\s\S]*?cp.js'></script>", gg4, RegexOptions.IgnoreCase);
            DestString = Regex.Replace(DestString, @"<div class=""guanggao"">[\s\S]*?</div>", "<div class=\"guanggao\">" + gg3 + "</div>", RegexOptions.IgnoreCase);
            DestString = Regex.Replace(DestString, @"相关操作</li>[\s\S]*?相关小游戏</li>", "相关小游戏</li>", RegexOptions.IgnoreCase);

       
            DestString = Regex.Replace(DestString, @"<a  href=([^/d]*).htm#game target=_([\s\S]*?)>", "<a  href=play.aspx?id=$1.htm#game target=_self>", RegexOptions.IgnoreCase);
            DestString = Regex.Replace(DestString, @"<a href=""([^/d]*).htm"">([\s\S]*?)</a>", "<a href=\"play.aspx?id=$1.htm\">$2</a>", RegexOptions.IgnoreCase); 
            DestString = Regex.Replace(DestString, @"<a  href=([^/d]*).htm#game target=_self>", "<a  href=play.aspx?id=$1.htm#game target=_self>", RegexOptions.IgnoreCase);
            DestString = Regex.Replace(DestString, @"<a  href=""http://vip.4899.com/comment([\s\S]*?)""  target=""_blank"">", "<a  href=\"#\"  target=\"_blank\">", RegexOptions.IgnoreCase);
            DestString = Regex.Replace(DestString, @"<a href=""http://vip.4899.com/addgam([\s\S]*?)>收藏到游戏收藏夹</a>", "", RegexOptions.IgnoreCase);
            DestString = DestString.Replace(@"/swfshow.js",  @"swfshow.aspx");
            DestString = DestString.Replace(@"/index.htm", "default.aspx");
            
            string gg = syvidor.duad("gg2.txt");

            DestString = DestString.Replace(@"<script type=""text/javascript"" src=""/ad/top.js""></script>", gg);
             DestString = DestString.Replace(@"/ad/yxzjad.js", "guang/yxzjad.js");

    
            DestString = DestString.Replace("/soft/4899小游戏.url", "" + url + "");
            DestString = DestString.Replace("http://www.4899.com", "" + url + "");
            DestString = DestString.Replace("www.4899.com", "" + url + "");
            DestString = DestString.Replace("小游戏,尽在4899.com", "" + site + "");
            DestString = DestString.Replace("4899小游戏", "" + site + "");
            DestString = DestString.Replace("4899游戏心情", "" + site + "");
            
            DestString = DestString.Replace("4899.com", "" + site + "");
            DestString = DestString.Replace(@"/flash_xfl/", @"smallclass.aspx?id=");


            DestString = Regex.Replace(DestString, @"<div style=""text-align:center;margin-top:60px;"">([\s\S]*?)</div>", "<div style=\"text-align:center;margin-top:60px;\">" + site + "</div>", RegexOptions.IgnoreCase);
            DestString = Regex.Replace(DestString, @"<script language='JavaScript' src=""/yooxi_login([\s\S]*?)></script>", "", RegexOptions.IgnoreCase);
            DestString = DestString.Replace("www.<font color=\"green\">yooxi</font>.com", "" + url + "");

            Label1.Text = DestString;

            this.Page.Title = biaoti+"-"+site;
            
     
            
        }
    }
}
