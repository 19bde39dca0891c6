<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockask" %>
<div class="blockask">
    <h3>本单答疑<% if (askcount > 0) { %>（<%= askcount %>）<% } %></h3>
    <ul>
    <% foreach (Maticsoft.Model.Ask a in asks) { %>
        <li><p><%= HttpUtility.HtmlEncode(a.Content) %></p><% if (!string.IsNullOrEmpty(a.Comment)) { %><p>回复：<%= a.Comment %></p><% } %></li>
    <% } %>
    </ul>
    <p><a href="<%= ResolveUrl("~/team/ask.aspx" + (team_id != "" ? "?id=" + team_id : "")) %>">查看全部答疑</a></p>
    <asp:Panel ID="pask" runat="server">
        <p>有问题？问问<%= sitename %>客服：</p>
        <textarea id="consult_content" runat="server" rows="4" cols="30"></textarea>
        <br /><input type="submit" id="commit" runat="server" value="提交" onserverclick="submit_ServerClick" />
    </asp:Panel>
    <% if (!Page.User.Identity.IsAuthenticated) { %>
        <p>请先<a href="<%= ResolveUrl("~/account/Login.aspx") %>">登录</a>或<a href="<%= ResolveUrl("~/account/signup.aspx") %>">注册</a>再提问</p>
    <% } %>
    <asp:Panel ID="msg" runat="server">
        <p><asp:Literal ID="ltMsg" runat="server" Text="您的问题已成功提交，客服很快就会回复的。" /></p>
    </asp:Panel>
    <% if (!string.IsNullOrEmpty(kefuqq) || !string.IsNullOrEmpty(kefumsn)) { %>
    <p>在线客服：<% if (!string.IsNullOrEmpty(kefuqq)) { %>QQ <%= kefuqq %> <% } %><% if (!string.IsNullOrEmpty(kefumsn)) { %>MSN <%= kefumsn %><% } %></p>
    <% } %>
</div>
