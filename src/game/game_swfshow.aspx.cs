using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class game_swfshow : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        String http;
        http = syvidor.Get("http://www.4899.com/swfshow.js").Replace("/gameload.htm", "gameload.htm").Replace("/full_play.htm", "full_play.aspx");
        Response.Write(http);
    }
}
