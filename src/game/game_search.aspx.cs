using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class game_search : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        String page;
        String keyword;
        page = Request.QueryString["page"];
        keyword = Request.QueryString["keyword"].ToString();
        if (page == null)
        {
            page = "1";
        }
        if (keyword == "")
        {
            Response.Write(" <script language=javascript>alert('出错了！');window.window.location.href='default.aspx';</script> ");
        }
        else
        {
            String p;
            p = syvidor.Get("http://vip.4899.com/search.asp?keyword=" + keyword + "&page=" + page + "");
            String htmCode;
            String Regxp = @"<a href=""http://www.4899.com/""></a></div>[\s\S]*?(?=本页面执行时间)";
            htmCode = System.Text.RegularExpressions.Regex.Match(p, Regxp, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Value.Replace("<a href=\"http://www.4899.com/\"></a></div>", "");
            htmCode = htmCode.Replace("images/", "img/");
            htmCode = htmCode.Replace("http://4899-img.mfcdn.com:8080/", "pic.aspx?img=");
            htmCode = htmCode.Replace("http://4899-img.mfcdn.com/", "pic.aspx?img=");
            htmCode = htmCode.Replace("http://img.4899.com/", "pic.aspx?img=");
            htmCode = htmCode.Replace("http://img.4899.com:8080/", "pic.aspx?img=");
            htmCode = htmCode.Replace("http://vip.4899.com/search.asp", "search.aspx");
            htmCode = htmCode.Replace("http://www.4899.com/flash/", "play.aspx?id=");
            htmCode = htmCode.Replace("/newgame/", "top.aspx?id=newgame/");
            htmCode = htmCode.Replace("/digg/", "top.aspx?id=digg/");
            htmCode = htmCode.Replace("/week/", "top.aspx?id=week/");
            htmCode = htmCode.Replace("/commend/", "top.aspx?id=commend/");
            htmCode = htmCode.Replace("/topgame/", "top.aspx?id=topgame/");
            htmCode = htmCode.Replace("按本周点击排序", "");
            htmCode = htmCode.Replace("按总点击排序", "");
            htmCode = System.Text.RegularExpressions.Regex.Replace(htmCode, @"search\.asp\b", "search.aspx");
            htmCode = htmCode.Replace("/flash_xfl/", "smallclass.aspx?id=");
            htmCode = htmCode.Replace("http://tags.4899.com/?tagsid=", "tags.aspx?id=");
            htmCode = htmCode.Replace("/tag/?tagsid=", "tags.aspx?id=");
            htmCode = htmCode.Replace("tag/?tagsid=", "tags.aspx?id=");
            htmCode = System.Text.RegularExpressions.Regex.Replace(htmCode, @"<a href=""http://vip.4899.com/comment([\s\S]*?)>评论</a>", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            htmCode = System.Text.RegularExpressions.Regex.Replace(htmCode, @"<a href=""AddGame([\s\S]*?)>收藏</a>", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            Label1.Text = htmCode;
            this.Page.Title = "搜索结果";
        }
    }
}
