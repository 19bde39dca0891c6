<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockgiftcard" %>
<div class="blockgiftcard">
    <h3>代金券</h3>
    <p>有代金券? 下单付款时输入代金券号码即可抵用相应金额。</p>
</div>
