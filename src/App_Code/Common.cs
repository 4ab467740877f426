using System;
using System.Web;
using System.Text.RegularExpressions;
using System.Net;
using System.Text;
using System.Data;
using System.Xml;
using System.Xml.Xsl;
using System.IO;

/// <summary>
/// 辅助函数类
/// </summary>
public class syvidor
{

    #region 验证字符串
    /// <summary>
    /// 检查用户输入信息长度
    /// </summary>
    /// <param name="str">要检查信息</param>
    /// <param name="min">长度1</param>
    /// <param name="max">长度2</param>
    /// <returns>用户输入信息长度是否大于最小长度小写等于最大长度</returns>
    public static bool CheckLength(string str, int min, int max)
    {
        // Each character in the 一-龥 range is counted as two before the bounds check, so "ab中" has
        // length 4 and passes min=1, max=4. A null str throws.
        int len = Regex.Replace(str, "[一-龥]", "aa").Length;
        return len >= min && len <= max;

    }
    #endregion

    #region 过滤HTML标记
    /// <summary>
    /// 删除HTML
    /// </summary>
    /// <param name="str">要过滤字符</param>
    /// <returns>返回过滤HTML代码后字符串</returns>
    public static string delHtml(string str)
    {
        // Null and whitespace-only input comes back unchanged.
        if (str != null && str.Trim() != "")
            return Regex.Replace(str, "<[^>]+>", "");
        else
            return str;

    }
    /// <summary>
    /// 删除HTML超级链接
    /// </summary>
    /// <param name="str">要过滤字符</param>
    /// <returns>返回过滤HTML代码后字符串</returns>
    public static string DelLink(string str)
    {
        if (str != null && str.Trim() != "")
            return Regex.Replace(str, "(<a[^>]+>)|(</a *>)", "");
        else
            return str;

    }
    /// <summary>
    /// 删除除了tag之外的指定html标记
    /// </summary>
    /// <param name="str"></param>
    /// <param name="tag"></param>
    /// <param name="isContent"></param>
    /// <returns></returns>
    public static string delNotTag(string str, string tag, bool isContent)
    {
        // The tag text is inserted into the pattern unescaped. The lookahead is a prefix test, so
        // tag "p" also keeps "<pre>".
        return Regex.Replace(str, String.Format("(<(?!{0})[^>]*(>)?)|(</(?!{0})[^>]*>)|", tag), "", RegexOptions.IgnoreCase);
    }
    /// <summary>
    /// 过滤HTML指定标签
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string delOption(string str)
    {
        return Regex.Replace(str, "(\\n)|(\\t)|(\\r)|(\\v)|(\\f)", "");
    }
    /// <summary>
    /// 过滤HTML空格 回车 换行
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string delSpanTag(string str)
    {
        // Any whitespace char not right after '<' is removed. Whitespace at the very start has no
        // preceding char and stays.
        return Regex.Replace(str, "(?<=[^<])\\s", "");
    }
    /// <summary>
    /// 过滤HTML标记内指定字符
    /// </summary>
    /// <param name="str"></param>
    /// <param name="tag"></param>
    /// <param name="isContent"></param>
    /// <returns></returns>
    public static string delTag(string str, string tag, bool isContent)
    {
        if (tag == null || tag == "")
            return str;
        if (isContent)//是否删除指定标记内部的字符 ：br不能有这个参数 img 和 hr
        {
            // The closing tag must match the opening one through \1. The match is lazy and "."
            // skips newlines, so content spanning lines is not removed.
            return Regex.Replace(str, String.Format(@"<({0})[^>]*>(.*?)<\/\1>", tag), "", RegexOptions.IgnoreCase);
        }
        else//删除指定标记 是否不操作内部的字符
        {
            // There is no word boundary after the tag name, so tag "b" also removes "<br>" and
            // "<body>".
            return Regex.Replace(str, String.Format("(<{0}[^>]*(>)?)|(</{0}[^>]*>)|", tag), "", RegexOptions.IgnoreCase);
        }

    }
    /// <summary>
    /// 删除指定标记操作
    /// </summary>
    /// <param name="str"></param>
    /// <param name="tagA"></param>
    /// <param name="isContent"></param>
    /// <returns></returns>
    public static string delTagArray(string str, string tagA, bool isContent)
    {
        // Names are split on commas only, so spaces around commas stay in the tag names. Empty
        // names are skipped by delTag.
        string[] arrayTa = tagA.Split(new char[]{','});
        foreach (var item in arrayTa)
        {
            str = delTag(str, item, isContent);
        }
        return str;
    }
    #endregion

    #region url操作类

    /// <summary>
    /// 取虚拟路径 本机下路径
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static string VirtualPath(string input)
    {
        string result = Regex.Replace(input, @"^(\w+://[^/]+)(.*?)(([^/]+(?=\?))|(([^/]+)$))(.*)", "${1}${2}");
        if (result != null && result != "")
            return result;

        return input;
    }
    #endregion


    #region XML操作
    /// <summary>
    ///  将Dataset转换成XML字符串
    /// </summary>
    /// <param name="ds"></param>
    /// <returns></returns>
    public static string XmlToString(DataSet ds,string filePath)
    {
        XmlDataDocument xmlDoc = new XmlDataDocument(ds);
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.OmitXmlDeclaration = true;
        // Fragment conformance lets the transform output text or more than one root element.
        settings.ConformanceLevel = ConformanceLevel.Fragment;
        settings.CloseOutput = false;
        StringBuilder sb = new StringBuilder();
        TextWriter tr = new StringWriter(sb);//直接存储在内存中
        XmlWriter xw = XmlWriter.Create(tr, settings);
        XslCompiledTransform xslt = new XslCompiledTransform();
        // filePath is appended after the application path, which always ends in "/".
        xslt.Load(HttpContext.Current.Server.MapPath(getApplicationPath() + filePath));
        xslt.Transform(xmlDoc, xw);
        return sb.ToString();
    }

    /// <summary>
    /// 将xmlDocument转换成XML字符串
    /// </summary>
    /// <param name="xml"></param>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public static string XmlToString(XmlDocument xml, string filePath)
    {

        XmlWriterSettings settings = new XmlWriterSettings();
        settings.OmitXmlDeclaration = true;
        settings.ConformanceLevel = ConformanceLevel.Fragment;
        settings.CloseOutput = false;
        StringBuilder sb = new StringBuilder();
        TextWriter tr = new StringWriter(sb);//直接存储在内存中
        XmlWriter xw = XmlWriter.Create(tr, settings);
        XslCompiledTransform xslt = new XslCompiledTransform();
        xslt.Load(HttpContext.Current.Server.MapPath(getApplicationPath() + filePath));
        xslt.Transform(xml, xw);
        return sb.ToString();
    }
    #endregion

    #region 网络操作

    /// <summary>
    /// 生成表格内容
    /// </summary>
    /// <param name="str">包含表格标签字符串</param>
    /// <param name="index">要指定行开始index</param>
    /// <param name="titleclass">标题样式名</param>
    /// <param name="itemclass">每行样式名</param>
    /// <returns>返回表格内容</returns>
    public static string FormTable(string str, int index, string titleclass, string itemclass)
    {
        // This clears the attributes of every table tag. The row and cell steps below follow the
        // same pattern, and all matching ignores case.
        str = syvidor.Replace(str, @"(?<=<table\s*)[^>]*", "");
        //去掉原来行内的所有样式
        str = syvidor.Replace(str, @"(?<=<tr\s*)[^>]*", "");
        //去掉原来列内的所有样式
        str = syvidor.Replace(str, @"(?<=<td\s*)[^>]*", "");

        MatchCollection mc = syvidor.MatchCollection(str, @"<tr[\s\S]*?</tr>");
        StringBuilder sb = new StringBuilder();
        //清除原来的表格的DIV类型标签也就是表格样式
        sb.Append("<table>");
        // index counts from 1. Row index-1 gets titleclass, later rows get itemclass, and earlier
        // rows are dropped. With 5 rows and index 2, row 2 is the title, rows 3–5 are items and
        // row 1 is omitted. If there are fewer rows than index, the attribute-stripped input comes
        // back without being rebuilt.
        if (mc.Count < index)
            return str;
        //如果有表头，就清除表头的样式
        sb.Append(syvidor.Replace(mc[index - 1].Value, @"(?<=<td[^>]*)[^>]*", string.Format(" class='{0}'", titleclass)));
        for (int i = index; i < mc.Count; i++)
        {
            //未标明的所有样式
            sb.Append(syvidor.Replace(mc[i].Value, @"(?<=<td[^>]*)[^>]*", string.Format(" class='{0}'", itemclass)));
        }
        sb.Append("</table>");
        return sb.ToString();
    }
    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="url">地址</param>
    /// <returns></returns>
    public static string Get(string url)
    {
        Encoding e = Encoding.GetEncoding("gb2312");
        return Get(UrlEncode(url, e), e);
    }

    /// <summary>
    /// 取URL文件内容
    /// </summary>
    /// <param name="url">URL路径</param>
    /// <param name="enc">编码信息</param>
    /// <returns></returns>
    public static string Get(string url, Encoding enc)
    {
        HttpWebRequest httpWebRequest;
        HttpWebResponse httpWebResponse;
        StreamReader strrdr;
        httpWebRequest = (HttpWebRequest)WebRequest.Create(UrlEncode(url, enc));
        httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
        strrdr = new StreamReader(httpWebResponse.GetResponseStream(), enc);
        string content = strrdr.ReadToEnd();
        strrdr.Close();
        httpWebResponse.Close();
        return content;
    }
    /// <summary>
    /// 取URL文件内容
    /// </summary>
    /// <param name="url">URL路径</param>
    /// <returns></returns>
    public static string Get2(string url)
    {
        Encoding enc = Encoding.GetEncoding("utf-8");
        return Get(UrlEncode(url, enc), enc);
    }
    /// <summary>
    /// 当前应用程序虚拟路径
    /// </summary>
    /// <returns></returns>
    public static string getApplicationPath()
    {
        string s = HttpContext.Current.Request.ApplicationPath;
        // A root application "/" is returned as is, and "/app" becomes "/app/".
        if (s.EndsWith("/"))
            return s;
        return s + "/";
    }
    /// <summary>
    /// 分页字符串
    /// </summary>
    /// <param name="sum">总分页</param>
    /// <param name="curr">当前分页</param>
    /// <param name="sumcount">总行数</param>
    /// <returns></returns>
    public static string getpage(int sum, int curr, int sumcount)
    {
        // A zero in any argument returns an empty string.
        if (sum == 0 || curr == 0 || sumcount == 0)
            return "";
        // {0} is the previous page, {1} the next page and {2} the total page count. With curr=3
        // and sum=5 the links call go(2,5), go(4,5) and go(5,5). Nothing limits curr to a range,
        // so curr=1 links to page 0.
        string page = "<a href='javascript:go({0},{2})'>上一页</a> | <a href='javascript:go({1},{2})'>下一页</a> | <a href='javascript:go({2},{2})'>末页</a> | 第{3}页 | 共{4}页 | 共{5}行";
        return string.Format(page, curr - 1, curr + 1, sum, curr, sum, sumcount);
    }
    /// <summary>
    /// 取页面表单提交的信息
    /// </summary>
    /// <returns></returns>
    public static string getpost()
    {
        HttpRequest Request = HttpContext.Current.Request;
        StringBuilder sb = new StringBuilder();
        string[] keys = Request.Form.AllKeys;
        for (int i = 0; i < keys.Length; i++)
        {
            string key = keys[i];
            // Form values are appended as read, with no URL encoding.
            sb.AppendFormat("{0}={1}&", key, Request.Form[key]);
        }
        // The trailing "&" is dropped. A form with no fields yields an empty string.
        if (sb.ToString().EndsWith("&"))
        {
            sb.Remove(sb.Length - 1, 1);
        }
        return sb.ToString();
    }
    public static string getPostItem(string postname)
    {
        return getPostItem(postname, "", "");
    }
    public static string getPostItem(string postname, string patt, string replstr)
    {
        try
        {
            // HttpRequest's indexer looks in the query string, form, cookies and server variables.
            string val = HttpContext.Current.Request[postname];
            if (patt == null || patt.Trim() == "")
            {
                if (val == null)
                {
                    return "";
                }
                return val;
            }
            else
            {
                // A missing field with a pattern makes val null. Regex.Replace then throws, and
                // the catch returns "".
                return Replace(val, patt, replstr);
            }
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// 取正则表达式的指定字符串
    /// </summary>
    /// <param name="input">输入的字符串</param>
    /// <param name="patt">正则表达式的匹配模式</param>
    /// <returns></returns>
    public static Match Match(string input, string patt)
    {
        return Regex.Match(input, patt, RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// 对目标进程运行正则表达式，并返回多个匹配,注意大小写*
    /// </summary>
    /// <param name="input">输入的字符串</param>
    /// <param name="patt">正则表达式的匹配模式</param>
    /// <returns></returns>
    public static MatchCollection MatchCollection(string input, string patt)
    {
        return Regex.Matches(input, patt, RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// 提交数据
    /// </summary>
    /// <param name="Web">网址</param>
    /// <param name="postData">数据</param>
    /// <returns></returns>
    public static string Post(string Web, string postData)
    {
        string returnValue = "";
        //中间空格传输时没有问题网关收到后会 丢失空格如果空格以%20传 就可以了原理不明
        postData = postData.Replace(" ", "%20");
        try
        {
            HttpWebRequest httpWebRequest;
            //设置目标uri
            httpWebRequest = (HttpWebRequest)WebRequest.Create(Web);

            MemoryStream ms = new System.IO.MemoryStream();
            StreamWriter sw = new StreamWriter(ms, System.Text.Encoding.Default);
            sw.Write(postData);
            sw.Flush();
            //将要发送的字符串，按参数长度转换成二进制数据，此时就可以知道发送数据的长度了
            long length = ms.Length;
            sw.Close();
            //指定提交的内容类型
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";
            //指定数据长度
            httpWebRequest.ContentLength = length;
            //指定为post请求        
            httpWebRequest.Method = "POST";
            //向服务端写入数据
            sw = new StreamWriter(httpWebRequest.GetRequestStream(), System.Text.Encoding.Default);
            sw.Write(postData);
            sw.Close();
            HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            //接受从服务端响应的具体内容
            Stream respStream = httpWebResponse.GetResponseStream();
            //使用系统默认的编码方式
            System.Text.Encoding encoding = System.Text.Encoding.Default;
            StreamReader stream = new StreamReader(respStream, encoding);
            returnValue = stream.ReadToEnd();
            stream.Close();
            httpWebResponse.Close();
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return returnValue;
    }
    /// <summary>
    /// 替换正则表达式的内容,注意大小写*
    /// </summary>
    /// <param name="input">输入的字符串</param>
    /// <param name="patt">正则表达式的匹配模式</param>
    /// <param name="replacetext">替代字符串</param>
    /// <returns></returns>
    public static string Replace(string input, string patt, string replacetext)
    {
        return Regex.Replace(input, patt, replacetext, RegexOptions.IgnoreCase);
    }
    /// <summary>
    /// 还原html格式字符串使用里面的转义字符
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ToHtml(string str)
    {
        // Only &amp; is decoded, so "&amp;lt;" becomes "&lt;" and not "<".
        str = str.Replace("&amp;", "&");
        return str;
    }

    private static string UrlEncode(string url, Encoding enc)
    {
        byte[] bytes = enc.GetBytes(url);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < bytes.Length; i++)
        {
            if (bytes[i] < 128)
                sb.Append((char)bytes[i]);
            else
                sb.Append("%" + bytes[i].ToString("x").PadLeft(2, '0'));
        }
        return sb.ToString();
    }
    public static string duad(string str)
    {
        // str is a file name under ~/guang/, read with Encoding.Default.
        return new System.IO.StreamReader(HttpContext.Current.Server.MapPath("~/guang/" + str + ""), System.Text.Encoding.Default).ReadToEnd();
    }
    #endregion

}
