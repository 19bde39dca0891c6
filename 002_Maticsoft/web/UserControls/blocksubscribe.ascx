<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blocksubscribe" %>
<div class="blocksubscribe">
    <h3>邮件订阅</h3>
    <p>每天第一时间收到最新的团购信息</p>
    <input type="text" name="left_email" onkeydown="if (event.keyCode == 13) { document.getElementById('blocksubscribe-submit').click(); return false; }" />
    <input type="hidden" name="cityid" value="<%= CurrentCity != null ? CurrentCity.Id : 0 %>" />
    <input type="submit" id="blocksubscribe-submit" name="buttontype" value="订 阅" formaction="<%= ResolveUrl("~/subscribe.aspx") %>" />
</div>
