<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.FBasePage" %>
<div id="sms-subscribe">
    <h3>短信订阅</h3>
    <p>订阅后, 每天的团购信息会以短信发到您的手机。</p>
    <div id="sms-subscribe-form">
    <p>手机号码 <input type="text" name="mobile" maxlength="11" /></p>
    <p>城市 <select name="city_id"><% foreach (System.Data.DataRow r in CityList.Rows) { %><option value="<%= r["Id"] %>"<%= CurrentCity != null && CurrentCity.Id.ToString() == r["Id"].ToString() ? " selected" : "" %>><%= r["Name"] %></option><% } %></select></p>
    <p>验证码 <input type="text" name="verifycode" size="6" /> <img id="sms-captcha" src="/ajax/captcha.aspx?<%= DateTime.Now.Ticks %>" alt="验证码" onclick="this.src='/ajax/captcha.aspx?'+new Date().getTime()" style="cursor:pointer" /></p>
    <p><input type="button" value="订阅" onclick="sms_call('subscribecheck','sms-subscribe-form')" />
       <a href="/ajax/sms.aspx?action=unsubscribe" class="ajaxlink">退订短信</a></p>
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
