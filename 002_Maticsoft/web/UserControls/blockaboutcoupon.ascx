<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockaboutcoupon" %>
<div class="blockaboutcoupon">
    <h3>什么是<%= couponname %>?</h3>
    <p>购买团购后得到的<%= couponname %>, 每张有编号和密码, 到商家消费时出示即可。</p>
    <p><a href="/coupon/consume.aspx">如何使用<%= couponname %></a></p>
</div>
