<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.FBasePage" %>
<div id="sms-unsubscribe-success">
    <h3>退订成功</h3>
    <p>手机号码 <%= HttpUtility.HtmlEncode(Request["mobile"] ?? "") %> 已退订, 您不会再收到团购短信。</p>
    <p><a href="#" class="close">关闭</a></p>
</div>
