using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class game_top : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        String site;
        String url;
        site = System.Configuration.ConfigurationManager.AppSettings["site"];
        url = System.Configuration.ConfigurationManager.AppSettings["url"];
        String id;
        id = Request.QueryString["id"];
        if (id == "")
        {
            Response.Write(" <script language=javascript>alert('网址有错！');window.window.location.href='default.aspx';</script> ");
        }
        else
        {
            String p;
            String gg;
            String gg1;
            p = syvidor.Get("http://www.4899.com/" + id + "");
            String title;
            title = "<title>[\\s\\S]*?(?=-)";
            title = System.Text.RegularExpressions.Regex.Match(p, title, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Value.Replace("<title>", "");
            String htmCode;
            String Regxp = @"<body>[\s\S]*?(?=<div id=""footer"">)";
            htmCode = System.Text.RegularExpressions.Regex.Match(p, Regxp, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Value;
            htmCode = htmCode.Replace("http://vip.4899.com/search.asp", "search.aspx");
            htmCode = htmCode.Replace("/img/", "img/");
            htmCode = htmCode.Replace("<a href=\"/\">", "<a href=\"" + "default.aspx" + "\">");
            htmCode = htmCode.Replace("http://4899-img.mfcdn.com:8080/", "pic.aspx?img=");
            htmCode = htmCode.Replace("http://4899-img.mfcdn.com/", "pic.aspx?img=");
            htmCode = htmCode.Replace("http://img.4899.com/", "pic.aspx?img=");
            htmCode = htmCode.Replace("http://img.4899.com:8080/", "pic.aspx?img=");
            htmCode = htmCode.Replace("/flash_dfl/", "bigclass.aspx?id=");
            htmCode = htmCode.Replace("/flash_xfl/", "smallclass.aspx?id=");
            htmCode = htmCode.Replace("/flash/", "play.aspx?id=");
            htmCode = htmCode.Replace("/newgame/", "top.aspx?id=newgame/");
            htmCode = htmCode.Replace("/digg/", "top.aspx?id=digg/");
            htmCode = htmCode.Replace("/week/", "top.aspx?id=week/");
            htmCode = htmCode.Replace("/commend/", "top.aspx?id=commend/");
            htmCode = htmCode.Replace("/topgame/", "top.aspx?id=topgame/");

            htmCode = htmCode.Replace("/soft/" + "4899小游戏.url", "" + url + "");
            htmCode = htmCode.Replace("http://www.4899.com", "" + url + "");
            htmCode = htmCode.Replace("www.4899.com", "" + url + "");
            htmCode = htmCode.Replace("小游戏,尽在4899.com", "" + site + "");
            htmCode = htmCode.Replace("4899小游戏", "" + site + "");
            htmCode = htmCode.Replace("4899游戏心情", "" + site + "");
            htmCode = htmCode.Replace("http://vip.4899.com/search.asp", "search.aspx");
            htmCode = htmCode.Replace("/flash_xfl/", "smallclass.aspx?id=");
            htmCode = htmCode.Replace("http://tags.4899.com/?tagsid=", "tags.aspx?id=");
            htmCode = htmCode.Replace("/tag/?tagsid=", "tags.aspx?id=");
            htmCode = htmCode.Replace("tag/?tagsid=", "tags.aspx?id=");
            gg = syvidor.duad("gg2.txt");
            gg1 = syvidor.duad("gg1.txt");
            htmCode = htmCode.Replace("<script type=\"text/javascript\" src=\"/ad/top.js\"></script>", gg);
            htmCode = System.Text.RegularExpressions.Regex.Replace(htmCode, "<div style=\"text-align:center;margin-top:60px;\">([\\s\\S]*?)</div>", "<div style=\"text-align:center;margin-top:60px;\">" + site + "</div>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            htmCode = System.Text.RegularExpressions.Regex.Replace(htmCode, @"<script language='JavaScript' src=""/yooxi_login([\s\S]*?)></script>", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            htmCode = System.Text.RegularExpressions.Regex.Replace(htmCode, @"<script type='text/javascript'>([\s\S]*?)baidu.com/cpro/ui/cp.js'></script>", "<script language=\"JavaScript\" src=\"guang/top.js\" type=\"text/javascript\"></script>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            htmCode = System.Text.RegularExpressions.Regex.Replace(htmCode, "<script type=\"text/javascript\"><!--([\\s\\S]*?)googlesyndication.com/pagead/show_ads.js\">", gg1, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            Label1.Text = htmCode;
            this.Page.Title = title + "-" + site + "";
        }
    }
}
