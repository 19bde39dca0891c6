<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.AjaxPage.ajax_dialog_smscode" %>
<div id="sms-code">
    <h3>输入短信认证码</h3>
    <p>认证码已发到手机 <%= HttpUtility.HtmlEncode(strMobile ?? "") %>, 请在下面输入。</p>
    <div id="sms-code-form">
    <input type="hidden" name="mobile" value="<%= HttpUtility.HtmlAttributeEncode(strMobile ?? "") %>" />
    <p>认证码 <input type="text" name="secretcode" size="8" /> <input type="button" value="确定" onclick="sms_call('codeyes','sms-code-form')" /></p>
    </div>
</div>
<script type="text/javascript">
window.sms_call = function (action, form) {
    var f = document.getElementById(form), q = "/ajax/sms.aspx?action=" + action;
    var inputs = f.getElementsByTagName("input"), selects = f.getElementsByTagName("select");
    for (var i = 0; i < inputs.length; i++) if (inputs[i].name) q += "&" + inputs[i].name + "=" + encodeURIComponent(inputs[i].value);
    for (var i = 0; i < selects.length; i++) q += "&" + selects[i].name + "=" + encodeURIComponent(selects[i].value);
    var a = document.createElement("a"); a.className = "ajaxlink"; a.href = q; document.body.appendChild(a); a.click(); document.body.removeChild(a);
};
window.captcha_again = function () {
    alert("验证码不正确, 请重新输入");
    var img = document.getElementById("sms-captcha"); if (img) img.src = "/ajax/captcha.aspx?" + new Date().getTime();
};
</script>
