<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockinvitenotice" %>
<div class="blockinvitenotice">
    <h3>邀请须知</h3>
    <p>好友通过您的邀请链接注册并首次购买后，您才能获得邀请返利；自己邀请自己或恶意刷单不予返利。</p>
    <p><a href="<%= ResolveUrl("~/account/invite.aspx") %>">去邀请好友</a></p>
</div>
