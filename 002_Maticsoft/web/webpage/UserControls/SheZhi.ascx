<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.UserControls.SheZhi" %>
<ul id="submenu" style="list-style:none;padding:0">
    <li style="display:inline"><a href="/webpage/shezhi_jiben.aspx">基本</a></li>
    <li style="display:inline"><a href="/webpage/SheZhi_XuanXiang.aspx">选项</a></li>
    <li style="display:inline"><a href="/webpage/SheZhi_YeMian.aspx">页面</a></li>
    <li style="display:inline"><a href="/webpage/SheZhi_Zhifu.aspx">支付</a></li>
    <li style="display:inline"><a href="/webpage/SheZhi_Youjian.aspx">邮件</a></li>
    <li style="display:inline"><a href="/webpage/SheZhi_Duanxin.aspx">短信</a></li>
    <li style="display:inline"><a href="/webpage/SheZhi_Pifu.aspx">皮肤</a></li>
    <li style="display:inline"><a href="/webpage/SheZhi_GongGaoList.aspx" <%= Select == "Go" ? "class='current'" : "" %>>公告</a></li>
    <li style="display:inline"><a href="/webpage/SheZhi_api.aspx">API</a></li>
    <li style="display:inline"><a href="/webpage/SheZhi_Shengji.aspx">升级</a></li>
</ul>
