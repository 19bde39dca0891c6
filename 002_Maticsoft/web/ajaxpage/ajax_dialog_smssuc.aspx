<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.AjaxPage.ajax_dialog_smssuc" %>
<div id="sms-subscribe-success">
    <h3>订阅成功</h3>
    <p>您已成功订阅<%= cityname %>的团购短信。</p>
    <p><a href="#" class="close">关闭</a></p>
</div>
