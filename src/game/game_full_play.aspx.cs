using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;

public partial class game_full_play : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        String site;
        String url;
        site = System.Configuration.ConfigurationManager.AppSettings["site"];
        url = System.Configuration.ConfigurationManager.AppSettings["url"];
        String http;
        http = syvidor.Get("http://www.4899.com/full_play.htm").Replace("http://www.4899.com", "" + url + "").Replace("www.4899.com", "" + url + "").Replace("Yooxi.com小游戏", "" + site + "").Replace("images/", "img/");
        Response.Write(http);
    }
}
