<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockbusiness" %>
<div class="blockbusiness">
    <h3>商务合作</h3>
    <p>希望在<%= sitename %>组织团购？<a href="<%= ResolveUrl("~/feedback/seller.aspx") %>">请提供团购信息</a></p>
</div>
