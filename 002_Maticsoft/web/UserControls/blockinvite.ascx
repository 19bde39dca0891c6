<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockinvite" %>
<div class="blockinvite">
    <h3>邀请有奖</h3>
    <p>每邀请一位好友首次购买，您将获得 <%= ASSystem.Invitecredit.ToString("0.##") %> 元返利。</p>
    <p><a href="<%= ResolveUrl("~/account/invite.aspx") %>">点击获取您的专用邀请链接</a></p>
</div>
