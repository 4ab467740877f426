using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

public partial class game_pic : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        String url;
        String img = Request.QueryString["img"];
        if (img != "" && img != null)
        {
            url = "http://4899-img.mfcdn.com/" + img + "";
        }
        else
        {
            url = "http://4899-img.mfcdn.com/flashlogo/2008/10/29/3.jpg";
        }

        Response.ContentType = "image/JPEG";
        try
        {
            WebClient webClient = new WebClient();
            System.IO.Stream stream = webClient.OpenRead(url);
            Bitmap bitmap = new Bitmap(System.Drawing.Image.FromStream(stream));
            bitmap.Save(Response.OutputStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            stream.Close();
            Response.End();
            bitmap.Dispose();
            webClient.Dispose();
        }
        catch
        {

        }
    }
}
