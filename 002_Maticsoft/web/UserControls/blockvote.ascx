<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockvote" %>
<div class="blockvote">
    <h3>调查问卷</h3>
    <p>您的意见对我们很重要，<a href="<%= ResolveUrl("~/vote/index.aspx") %>">参加调查</a>。</p>
</div>
