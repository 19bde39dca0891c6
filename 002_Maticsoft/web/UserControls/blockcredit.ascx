<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockcredit" %>
<div class="blockcredit">
    <h3>什么是账户余额?</h3>
    <p>账户余额是您在本站购买时可直接使用的资金, 来自充值、邀请返利和退款。</p>
</div>
