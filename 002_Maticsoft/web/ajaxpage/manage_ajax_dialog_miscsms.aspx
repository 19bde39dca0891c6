<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.AjaxPage.manage_ajax_dialog_miscsms" %>
<div id="misc-sms">
    <h3>发送短信</h3>
    <p>手机号码 <input type="text" id="misc-sms-mobile" value="<%= HttpUtility.HtmlAttributeEncode(mobile) %>" /></p>
    <p><textarea id="misc-sms-content" rows="4" cols="50"></textarea></p>
    <p><input type="button" value="发送" onclick="misc_sms_send()" /> <span id="misc-sms-result"></span></p>
</div>
<script type="text/javascript">
window.misc_sms_send = function () {
    var a = document.createElement("a");
    a.className = "ajaxlink";
    a.href = "/ajax/misc.aspx?action=smssend&v=" + encodeURIComponent(document.getElementById("misc-sms-mobile").value)
        + "&content=" + encodeURIComponent(document.getElementById("misc-sms-content").value);
    document.body.appendChild(a); a.click(); document.body.removeChild(a);
};
window.call_succ = function () { document.getElementById("misc-sms-result").innerHTML = "短信发送成功"; };
window.call_fail = function (msg) { document.getElementById("misc-sms-result").innerHTML = msg; };
</script>
