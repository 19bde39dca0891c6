<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockinvitenotice" %>
<div class="blockinvitenotice">
    <h3>邀请须知</h3>
    <p>好友通过您的邀请链接注册并首次购买后, 您将获得返利; 返利在好友付款后由管理员审核发放。</p>
</div>
