<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.FBasePage" %>
<div id="sms-unsubscribe">
    <h3>退订短信</h3>
    <div id="sms-unsubscribe-form">
    <p>手机号码 <input type="text" name="mobile" maxlength="11" value="<%= HttpUtility.HtmlAttributeEncode(Request["mobile"] ?? "") %>" /></p>
    <p>验证码 <input type="text" name="verifycode" size="6" /> <img id="sms-captcha" src="/ajax/captcha.aspx?<%= DateTime.Now.Ticks %>" alt="验证码" onclick="this.src='/ajax/captcha.aspx?'+new Date().getTime()" style="cursor:pointer" /></p>
    <p><input type="button" value="退订" onclick="sms_call('unsubscribecheck','sms-unsubscribe-form')" /></p>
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
