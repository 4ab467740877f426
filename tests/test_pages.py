"""The site's pages, fetched through ./start.sh as users run it: nginx, fastcgi-mono-server4
and the upstream's stand-in (stubs/), whose catalogue the expected games come from."""
import os, re, signal, subprocess, time, urllib.request

import pytest

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
BASE = 'http://127.0.0.1:8080/'
SITE = '快乐小游戏'
OPENER = urllib.request.build_opener(urllib.request.ProxyHandler({}))


def fetch(path, timeout=120):
    with OPENER.open(BASE + path, timeout=timeout) as answer:
        return answer.read()


def page(path):
    text = fetch(path).decode('gb2312')
    assert not re.search('4899|yooxi|baidu|googlesyndication|/ad/', text, re.I)  # the upstream's name and ads
    return text


def title(text):
    return re.search(r'<title>\s*(.*?)\s*</title>', text).group(1)


def label(text):
    return text[text.index('<span id="Label1">'):text.index('<div id="bottom">')]


@pytest.fixture(scope='session', autouse=True)
def site():
    start = subprocess.Popen(['./start.sh'], cwd=ROOT, start_new_session=True,
                             stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL)
    try:
        for _ in range(120):
            assert start.poll() is None, './start.sh stopped'
            try:
                fetch('default.aspx')
                break
            except OSError:
                time.sleep(1)
        yield
    finally:
        os.killpg(start.pid, signal.SIGTERM)
        start.wait(30)


def test_default():
    text = page('default.aspx')
    body = label(text)
    assert title(text) == SITE
    for link in ('bigclass.aspx?id=1.htm', 'smallclass.aspx?id=22.htm', 'tags.aspx?id=3',
                 'top.aspx?id=commend/', 'play.aspx?id=105.htm">中国象棋'):
        assert link in body
    assert '<iframe' not in body and 'guang/ng4.js' in body
    assert 'ad slot 1' in body and 'ad slot 2' in body
    assert text.index('</span>') < text.index('<div id="bottom">')


@pytest.mark.parametrize('path, name, games, others', [
    ('bigclass.aspx?id=game_1_2.htm', '动作游戏', ['合金弹头', '街头霸王'], ['疯狂坦克', '中国象棋']),
    ('smallclass.aspx?id=22.htm', '消除', ['连连看', '坦克连连看'], ['中国象棋', '疯狂坦克'])])
def test_class_pages(path, name, games, others):
    text = page(path)
    assert title(text) == '%s-%s' % (name, SITE)
    assert all(g in label(text) for g in games) and not any(g in label(text) for g in others)
    kind, cid = re.match(r'(\w+)\.aspx\?id=(?:game_)?(\d+)', path).groups()
    assert "<a href='%s.aspx?id=game_%s_1.htm'>" % (kind, cid) in text
    assert "location.href = '%s.aspx?id=game_%s_'" % (kind, cid) in text


def test_play():
    text = page('play.aspx?id=101.htm')
    body = label(text)
    assert title(text) == '疯狂坦克-' + SITE
    assert '<script type="text/javascript" src="swfshow.aspx"></script>' in body
    assert '<a  href=play.aspx?id=102.htm#game target=_self>' in body
    assert '<a href="play.aspx?id=103.htm">合金弹头</a>' in body
    assert re.search(r'<div class="guanggao"><!-- gg3\.txt[^<]*</div>', body)
    assert 'comment' not in body and '收藏' not in body and '相关操作' not in body
    assert 'tags.aspx?id=3">双人' in body and 'guang/yxzjad.js' in body


def test_tags():
    body = label(page('tags.aspx?id=1'))
    names = re.findall(r'href="%splay\.aspx\?id=\d+\.htm">([^<]+)</a>' % BASE, body)
    assert names == ['疯狂坦克', '坦克大战', '坦克连连看'] and 'tags.aspx?id=4">休闲' in body


def test_top():
    body = label(page('top.aspx?id=digg/'))
    names = re.findall(r'play\.aspx\?id=\d+\.htm">([^<]+)</a>', body)
    assert names == ['中国象棋', '连连看', '坦克大战', '街头霸王', '疯狂坦克', '合金弹头', '欢乐斗地主', '坦克连连看']


def test_search_and_its_page_2():
    body = label(page('search.aspx?keyword=%CC%B9%BF%CB'))  # 坦克 in GB2312, as the site's form sends it
    assert '共找到 3 个' in body and '疯狂坦克' in body and '坦克大战' in body and '坦克连连看' not in body
    assert '评论' not in body and '按本周点击排序' not in body and '<form action="search.aspx"' in body
    second = re.search(r'href="(search\.aspx\?keyword=[^"]*&page=2)"', body).group(1)
    body = label(page(second))
    assert '坦克连连看' in body and '疯狂坦克' not in body


def test_pic():
    links = sorted(set(re.findall(r'src="(pic\.aspx\?img=[^"]+)"', page('default.aspx'))))
    pictures = [fetch(link, 20) for link in links] + [fetch('pic.aspx', 20)]  # a browser loads them all
    assert len(links) == 8 and all(p[:3] == b'\xff\xd8\xff' for p in pictures) and len(set(pictures)) == 9


def test_swfshow_and_full_play():
    script = page('swfshow.aspx')
    assert 'src="gameload.htm"' in script and 'href="full_play.aspx?swf=' in script
    assert b'<title>' in fetch('gameload.htm')
    full = page('full_play.aspx')
    assert title(full) == '全屏玩-' + SITE and 'href="%s"' % BASE in full


@pytest.mark.parametrize('path', ['bigclass.aspx?id=', 'smallclass.aspx?id=', 'play.aspx?id=',
                                  'tags.aspx?id=', 'top.aspx?id=', 'search.aspx?keyword='])
def test_empty_query_alerts(path):
    text = page(path)
    assert text.startswith(" <script language=javascript>alert(") and '<span id="Label1"></span>' in text
