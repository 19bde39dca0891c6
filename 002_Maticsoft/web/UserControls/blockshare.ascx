<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockshare" %>
<% if (t != null) {
    string shareurl = Request.Url.GetLeftPart(UriPartial.Authority) + ResolveUrl("~/team.aspx?id=" + myteam["Id"]) + (AsUser != null ? "&r=" + AsUser.Id : "");
    string u = HttpUtility.UrlEncode(shareurl), title = HttpUtility.UrlEncode(myteam["Title"]); %>
<div class="blockshare">
    分享到：
    <a href="http://v.t.sina.com.cn/share/share.php?url=<%= u %>&amp;title=<%= title %>" target="_blank">新浪微博</a>
    <a href="http://share.renren.com/share/buttonshare.do?link=<%= u %>&amp;title=<%= title %>" target="_blank">人人网</a>
    <a href="http://www.kaixin001.com/repaste/share.php?rurl=<%= u %>&amp;rtitle=<%= title %>" target="_blank">开心网</a>
    <a href="http://www.douban.com/recommend/?url=<%= u %>&amp;title=<%= title %>" target="_blank">豆瓣</a>
    <a href="mailto:?subject=<%= HttpUtility.UrlPathEncode(myteam["Title"]) %>&amp;body=<%= u %>">邮件</a>
    <br />复制链接发给好友：<input type="text" size="40" readonly="readonly" value="<%= HttpUtility.HtmlAttributeEncode(shareurl) %>" onclick="this.select()" />
</div>
<% } %>
