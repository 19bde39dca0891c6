<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockaboutorder" %>
<div id="blockaboutorder" style="border:1px solid #ccc;padding:5px">
    <h3>关于订单</h3>
    <p>未付款的订单可以继续付款或修改；付款成功后，<%= couponname %>会在团购成功后发放，可在“我的<%= couponname %>”中查看。</p>
</div>
