<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockcredittip" %>
<div class="blockcredittip">
    <h3>余额怎么用?</h3>
    <p>下单付款时, 账户余额会优先抵扣; 余额不足的部分可以在线支付。</p>
</div>
