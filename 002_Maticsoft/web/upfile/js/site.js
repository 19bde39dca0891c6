/* The site script: the conventions the generated HTML relies on.
   a.ajaxlink     GET the href; the answer is JSON {data,type} (WebSiteHelper.GetJson):
                  "dialog" shows data (HTML) in an overlay, "alert" alerts it, "eval" runs it.
   ask="..."      confirm with that text before following the link (or submitting).
   .remove-record confirm before deleting. */
(function () {
    if (window.siteScript) return;
    window.siteScript = true;

    function closeDialog() {
        var d = document.getElementById('dialog');
        if (d) d.parentNode.removeChild(d);
    }
    function showDialog(html) {
        closeDialog();
        var d = document.createElement('div');
        d.id = 'dialog';
        d.style.cssText = 'position:fixed;left:0;top:0;width:100%;height:100%;background:rgba(0,0,0,.4);z-index:1000';
        d.innerHTML = '<div style="background:#fff;margin:60px auto;padding:10px;width:600px;max-width:90%;max-height:80%;overflow:auto">'
            + '<div style="text-align:right"><a href="#" class="close">关闭</a></div><div class="body"></div></div>';
        d.getElementsByTagName('div')[2].innerHTML = html;
        document.body.appendChild(d);
        // innerHTML does not run scripts: run the dialog's own
        var scripts = d.getElementsByTagName('script');
        for (var i = 0; i < scripts.length; i++) {
            if (scripts[i].src) { var s = document.createElement('script'); s.src = scripts[i].src; document.body.appendChild(s); }
            else { try { eval(scripts[i].text); } catch (e) { } }
        }
    }
    function handle(json) {
        if (!json) return;
        if (json.type == 'dialog') showDialog(json.data);
        else if (json.type == 'alert') alert(json.data);
        else if (json.type == 'eval') eval(json.data);
    }
    function ajaxGet(url) {
        var x = new XMLHttpRequest();
        x.open('GET', url + (url.indexOf('?') < 0 ? '?' : '&') + '_=' + new Date().getTime(), true);
        x.onreadystatechange = function () {
            if (x.readyState != 4) return;
            if (x.status != 200) { alert('请求失败: ' + x.status); return; }
            var json;
            try { json = JSON.parse(x.responseText); } catch (e) { json = null; }
            if (json) handle(json); else if (x.responseText) showDialog(x.responseText);
        };
        x.send(null);
    }
    // eval answers call X.boxClose() (ajax/sms.aspx)
    window.X = { boxClose: closeDialog };

    document.addEventListener('click', function (e) {
        var a = e.target;
        while (a && a.nodeType == 1 && a.tagName != 'A' && a.tagName != 'INPUT' && a.tagName != 'BUTTON') a = a.parentNode;
        if (!a || a.nodeType != 1) return;
        if (a.className && (' ' + a.className + ' ').indexOf(' close ') >= 0 && document.getElementById('dialog') && document.getElementById('dialog').contains(a)) {
            e.preventDefault(); closeDialog(); return;
        }
        var ask = a.getAttribute('ask');
        if (!ask && (' ' + a.className + ' ').indexOf(' remove-record ') >= 0) ask = '确定删除这条记录吗?';
        if (ask && !confirm(ask)) { e.preventDefault(); return; }
        if (a.tagName == 'A' && (' ' + a.className + ' ').indexOf(' ajaxlink ') >= 0) {
            e.preventDefault();
            ajaxGet(a.getAttribute('href'));
        }
    }, false);
})();
