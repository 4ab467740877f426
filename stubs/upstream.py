#!/usr/bin/env python3
"""Stand-in for the upstream games site that the pages mirror (www.4899.com,
vip.4899.com, tags.4899.com, tag.4899.com and the picture hosts img.4899.com and
4899-img.mfcdn.com), which can't be reached from here.  The site's Mono process
uses it as its http_proxy: it reads host and path from the absolute URL in the
request line and builds each page, in GB2312 and in the upstream's own forms of
links, brand text and ad slots, from the catalogue in catalogue.json beside it.
Usage: upstream.py [port]   (default 8899, on 127.0.0.1)"""
import hashlib, html, json, os, re, struct, sys, zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote_from_bytes, urlsplit

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'catalogue.json'), encoding='utf-8') as f:
    CAT = json.load(f)
GAMES = {g['id']: g for g in CAT['games']}
PAGE = 2  # games a page on class and search pages
LISTS = {'newgame': ('最新小游戏', 'date'), 'digg': ('最受欢迎小游戏', 'digg'), 'week': ('本周排行', 'week'),
         'commend': ('推荐小游戏', 'date'), 'topgame': ('小游戏总排行', 'plays')}
SITE_HOSTS = ('www.4899.com', 'vip.4899.com', 'tags.4899.com', 'tag.4899.com')
PICTURE_HOSTS = ('img.4899.com', '4899-img.mfcdn.com')
DEFAULT_PICTURE = 'flashlogo/2008/10/29/3.jpg'
GOOGLE = ('<script type="text/javascript"><!--\ngoogle_ad_client = "pub-1";\n//-->\n</script>\n'
          '<script type="text/javascript" src="http://pagead2.googlesyndication.com/pagead/show_ads.js">\n</script>')


def big_of(g):
    return CAT['small'][g['small']]['big']


def head(title, body='<body>'):
    return ('<html>\n<head>\n<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />\n'
            '<title>%s-4899小游戏</title>\n</head>\n%s\n' % (title, body))


def header(lists=('newgame', 'digg', 'week', 'topgame')):
    nav = ' '.join('<a href="/flash_dfl/%s.htm">%s</a>' % b for b in CAT['big'].items())
    nav += ' | ' + ' '.join('<a href="/flash_xfl/%s.htm">%s</a>' % (s, c['name']) for s, c in CAT['small'].items())
    nav += ' | ' + ' '.join('<a href="/%s/">%s</a>' % (l, LISTS[l][0]) for l in lists)
    return ('<div id="top"><a href="/">4899小游戏</a> 小游戏,尽在4899.com www.4899.com '
            '<script language=\'JavaScript\' src="/yooxi_login.js"></script></div>\n'
            '<div style="text-align:center;margin-top:60px;">4899游戏心情</div>\n'
            '<form action="http://vip.4899.com/search.asp" method="get"><input name="keyword" /> '
            '<input type="submit" value="搜索" /></form>\n<div id="nav">%s</div>\n'
            '<script type="text/javascript" src="/ad/top.js"></script>\n'
            "<script type='text/javascript'>var cpro_id = 'u1';</script>"
            "<script type='text/javascript' src='http://cpro.baidu.com/cpro/ui/cp.js'></script>\n" % nav)


def footer(div='<div id="footer">'):
    return '%s关于4899小游戏 | www.4899.com</div>\n</body>\n</html>\n' % div


def game_list(games, www='', tags='/tag/?tagsid=', search=False):
    items = []
    for g in games:
        link = '%s/flash/%s.htm' % (www, g['id'])
        item = ('<li><a href="%s"><img src="http://img.4899.com/%s" alt="%s" /></a> <a href="%s">%s</a> '
                '<a href="/flash_xfl/%s.htm">%s</a> 人气:%d 本周:%d 顶:%d %s ' % (
                    link, g['pic'], g['name'], link, g['name'], g['small'], CAT['small'][g['small']]['name'],
                    g['plays'], g['week'], g['digg'], g['date']))
        item += ' '.join('<a href="%s%s">%s</a>' % (tags, t, CAT['tags'][t]) for t in g['tags'])
        if search:
            item += (' <a href="http://vip.4899.com/comment.asp?id=%s" target="_blank">评论</a>'
                     ' <a href="AddGame.asp?id=%s">收藏</a>' % (g['id'], g['id']))
        items.append(item + '</li>\n')
    return '<ul class="games">\n%s</ul>\n' % ''.join(items)


def home():
    classes = ''.join('<li><a href="flash_dfl/%s.htm">%s</a>: %s</li>\n' % (b, name, ' '.join(
        '<a href="/flash_xfl/%s.htm">%s</a>' % (s, c['name']) for s, c in CAT['small'].items() if c['big'] == b))
        for b, name in CAT['big'].items())
    tags = ' '.join('<a href="tag/?tagsid=%s">%s</a>' % t for t in CAT['tags'].items())
    newest = sorted(GAMES.values(), key=lambda g: g['date'], reverse=True)
    return (head('小游戏') + '<div id="main">\n' + header(tuple(LISTS)) +
            '<center>' + GOOGLE + '</center>\n<iframe src="/newgame/" width="468" height="60"></iframe>\n'
            '<ul class="class">\n' + classes + '</ul>\n<div class="tags">热门标签: ' + tags + '</div>\n' +
            game_list(newest) + '<div class="toplist">' + game_list(top_list('week')[1][:3]) + '</div>\n</div>\n' +
            footer())


def class_page(kind, cid, page):
    if kind == 'dfl':
        name = CAT['big'][cid]
        games = [g for g in GAMES.values() if big_of(g) == cid]
    else:
        name = CAT['small'][cid]['name']
        games = [g for g in GAMES.values() if g['small'] == cid]
    pages = (len(games) + PAGE - 1) // PAGE
    if not 1 <= page <= pages:
        return None
    paging = ' '.join("<a href='game_%s_%d.htm'>%d</a>" % (cid, p, p) for p in range(1, pages + 1))
    options = ''.join('<option value="%d">%d</option>' % (p, p) for p in range(1, pages + 1))
    return (head(name, '<body topmargin="0">') + '<div id="all">\n' + header() + '<h1>%s</h1>\n' % name +
            game_list(games[(page - 1) * PAGE:page * PAGE]) +
            "<div class=\"page\">第%d/%d页 %s <select onchange=\"location.href = 'game_%s_' + this.value + '.htm'\">"
            "%s</select></div>\n</div>\n" % (page, pages, paging, cid, options) +
            footer('<div id="footer">' if kind == 'dfl' else '<DIV id=footer>'))


def game_page(g):
    small = CAT['small'][g['small']]
    related = [r for r in GAMES.values() if big_of(r) == small['big'] and r is not g][:3]
    swf = 'http://swf.mfcdn.com/' + g['swf']
    return (head(g['name']) + header() + '<div>www.<font color="green">yooxi</font>.com <a href="/index.htm">首页</a></div>\n' +
            GOOGLE + '\n<div id="game"><h1>%s</h1>\n<p>分类: <a href="/flash_dfl/%s.htm">%s</a> &gt; '
            '<a href="/flash_xfl/%s.htm">%s</a></p>\n<p>标签: %s</p>\n<p>人气:%d 本周:%d 顶:%d 日期:%s</p>\n'
            '<p><img src="http://4899-img.mfcdn.com/%s" alt="%s" /></p>\n'
            '<p><a  href="http://vip.4899.com/comment.asp?id=%s"  target="_blank">评论</a> '
            '<a href="http://vip.4899.com/addgame.asp?id=%s">收藏到游戏收藏夹</a></p>\n<a name="game"></a>\n'
            '<script type="text/javascript" src="/swfshow.js"></script>\n'
            '<script type="text/javascript">swfshow("%s", 640, 480);</script>\n'
            '<div class="guanggao">游戏广告</div>\n<ul>\n<li>相关操作</li>\n'
            '<li><a href="/full_play.htm?swf=%s" target="_blank">全屏玩</a></li>\n<li>相关小游戏</li>\n%s</ul>\n'
            '<script type="text/javascript" src="/ad/yxzjad.js"></script>\n</div>\n' % (
                g['name'], small['big'], CAT['big'][small['big']], g['small'], small['name'],
                ' '.join('<a href="http://tag.4899.com/%s">%s</a>' % (t, CAT['tags'][t]) for t in g['tags']),
                g['plays'], g['week'], g['digg'], g['date'], g['pic'], g['name'], g['id'], g['id'], swf, swf,
                ''.join('<li><a  href=%s.htm#game target=_blank><img src="http://img.4899.com/%s" /></a>'
                        '<a href="%s.htm">%s</a></li>\n' % (r['id'], r['pic'], r['id'], r['name']) for r in related)) +
            footer('<DIV id=footer>'))


def top_list(name):
    games = [g for g in GAMES.values() if name != 'commend' or g['commend']]
    return LISTS[name][0], sorted(games, key=lambda g: g[LISTS[name][1]], reverse=True)


def top_page(name):
    title, games = top_list(name)
    return (head(title) + header(tuple(LISTS)) + GOOGLE + '\n<h1>%s</h1>\n' % title +
            game_list(games, tags='http://tags.4899.com/?tagsid=') + footer())


def tag_page(tid):
    games = [g for g in GAMES.values() if tid in g['tags']]
    return (head(CAT['tags'][tid] + '小游戏') + header() + '<h1>标签: %s</h1>\n' % CAT['tags'][tid] +
            game_list(games, 'http://www.4899.com', 'http://tags.4899.com/?tagsid=') + footer('<DIV id=footer>'))


def search(keyword, page):
    found = [g for g in GAMES.values() if keyword.lower() in g['name'].lower()]
    pages = max(1, (len(found) + PAGE - 1) // PAGE)
    k = quote_from_bytes(keyword.encode('gb2312', 'replace'))
    paging = ' '.join('<a href="search.asp?keyword=%s&page=%d">%d</a>' % (k, p, p) for p in range(1, pages + 1))
    lists = ' '.join('<a href="/%s/">%s</a>' % (l, t[0]) for l, t in LISTS.items())
    return (head('搜索 ' + keyword) + '<div id="logo"><a href="http://www.4899.com/"></a></div>\n'
            '<form action="http://vip.4899.com/search.asp" method="get"><input name="keyword" /></form>\n'
            '<p>搜索 %s 共找到 %d 个小游戏, 第%d/%d页 排序: 按本周点击排序 按总点击排序</p>\n' % (html.escape(keyword), len(found), page, pages) +
            game_list(found[(page - 1) * PAGE:page * PAGE], 'http://www.4899.com', 'http://tags.4899.com/?tagsid=', True) +
            '<div class="page">%s</div>\n<div>%s</div>\n本页面执行时间: 0.0%d秒\n</body>\n</html>\n' % (
                paging, lists, len(found) + 1))


SWFSHOW = r'''function swfshow(swf, w, h) {
    document.write('<div id="gameload"><iframe src="/gameload.htm" width="' + w + '" height="' + h + '" frameborder="0" scrolling="no"></iframe></div>');
    document.write('<div id="gameswf" style="display:none"><embed src="' + swf + '" width="' + w + '" height="' + h + '" type="application/x-shockwave-flash"></embed></div>');
    document.write('<p><a href="/full_play.htm?swf=' + swf + '" target="_blank">全屏玩</a></p>');
    setTimeout(function () {
        document.getElementById('gameload').style.display = 'none';
        document.getElementById('gameswf').style.display = '';
    }, 3000);
}
'''
FULL_PLAY = '''<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
<title>全屏玩-Yooxi.com小游戏</title>
</head>
<body style="margin:0">
<script type="text/javascript">
var swf = location.search.replace(/^\\?swf=/, '');
document.write('<embed src="' + swf + '" width="100%" height="95%" type="application/x-shockwave-flash"></embed>');
</script>
<div style="text-align:center"><a href="http://www.4899.com">Yooxi.com小游戏</a></div>
</body>
</html>
'''


def picture(path):
    colour = hashlib.md5(path.encode()).digest()
    rows = b''.join(b'\0' + b''.join(colour[(x // 12 + y // 12) % 2 * 3:][:3] for x in range(48)) for y in range(36))

    def chunk(kind, data):
        return struct.pack('>I', len(data)) + kind + data + struct.pack('>I', zlib.crc32(kind + data))
    return (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', 48, 36, 8, 2, 0, 0, 0)) +
            chunk(b'IDAT', zlib.compress(rows)) + chunk(b'IEND', b''))


def answer(host, path, query):
    """Returns (content type, body) for what the upstream serves at host/path?query, or None."""
    if host in PICTURE_HOSTS:
        pictures = [g['pic'] for g in GAMES.values()] + [DEFAULT_PICTURE]
        return ('image/png', picture(path[1:])) if path[1:] in pictures else None
    if host not in SITE_HOSTS:
        return None
    q = {k: v[0] for k, v in parse_qs(query, encoding='gb2312', errors='replace').items()}
    m = re.fullmatch(r'/flash_(dfl|xfl)/(?:game_)?(\d+)(?:_(\d+))?\.htm', path)
    if m and m.group(2) in CAT['big' if m.group(1) == 'dfl' else 'small']:
        page = class_page(m.group(1), m.group(2), int(m.group(3) or 1))
    elif re.fullmatch(r'/flash/\d+\.htm', path) and path[7:-4] in GAMES:
        page = game_page(GAMES[path[7:-4]])
    elif path in ('/', '/tag/') and q.get('tagsid') in CAT['tags']:
        page = tag_page(q['tagsid'])
    elif host == 'tag.4899.com' and path[1:] in CAT['tags']:
        page = tag_page(path[1:])
    elif path in ('/', '/index.htm') and host == 'www.4899.com' and not query:
        page = home()
    elif re.fullmatch(r'/\w+/', path) and path[1:-1] in LISTS:
        page = top_page(path[1:-1])
    elif path == '/search.asp' and host == 'vip.4899.com':
        page = search(q.get('keyword', ''), max(1, int(q.get('page', '1') or 1)))
    elif path == '/swfshow.js':
        return 'application/x-javascript; charset=gb2312', SWFSHOW.encode('gb2312')
    elif path == '/full_play.htm':
        page = FULL_PLAY
    else:
        return None
    return page and ('text/html; charset=gb2312', page.encode('gb2312'))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        host = (url.hostname or self.headers.get('Host', '').split(':')[0]).lower()
        try:
            found = answer(host, url.path, url.query)
        except ValueError:
            found = None
        if found is None:
            self.send_error(404)
            return
        self.send_response(200)
        self.send_header('Content-Type', found[0])
        self.send_header('Content-Length', str(len(found[1])))
        self.end_headers()
        self.wfile.write(found[1])


if __name__ == '__main__':
    ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1]) if len(sys.argv) > 1 else 8899), Handler).serve_forever()
