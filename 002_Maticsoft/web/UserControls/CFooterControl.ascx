<%@ Control Language="C#" AutoEventWireup="false" Inherits="UserControls_CFooterControl" %>
<div id="footer" style="clear:both;border-top:1px solid #ccc;margin-top:20px;padding-top:5px">
    <% if (piclinks.Count > 0 || textlinks.Count > 0) { %>
    <div>友情链接:
        <% foreach (Maticsoft.Model.Friendlink link in piclinks) { %><a href="<%= link.url %>" target="_blank"><img src="<%= link.Logo %>" alt="<%= link.Title %>" /></a> <% } %>
        <% foreach (Maticsoft.Model.Friendlink link in textlinks) { %><a href="<%= link.url %>" target="_blank"><%= link.Title %></a> <% } %>
        <a href="/help/link.aspx">更多</a>
    </div>
    <% } %>
    <div>
        <a href="/about/us.aspx">关于<%= abbreviation %></a> |
        <a href="/about/contact.aspx">联系方式</a> |
        <a href="/about/job.aspx">工作机会</a> |
        <a href="/about/terms.aspx">用户协议</a> |
        <a href="/about/privacy.aspx">隐私声明</a> |
        <a href="/help/faqs.aspx">常见问题</a> |
        <a href="/feedback/seller.aspx">商务合作</a> |
        <a href="/feedback/suggest.aspx">意见反馈</a>
    </div>
    <div>
        <% if (!string.IsNullOrEmpty(footlogo)) { %><img src="<%= footlogo %>" alt="<%= sitename %>" /><% } %>
        &copy; <%= DateTime.Now.Year %> <%= sitename %> <%= icp %>
    </div>
    <%= statcode %>
</div>
