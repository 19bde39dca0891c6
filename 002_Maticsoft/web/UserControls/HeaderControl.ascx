<%@ Control Language="C#" AutoEventWireup="false" Inherits="UserControls_HeaderControl" %>
<script type="text/javascript" src="/upfile/js/site.js"></script>
<style type="text/css">#adminmenu li{display:inline;margin-right:10px}#adminmenu li.dangqian a{font-weight:bold;color:red}table.grid td,table.grid th{border:1px solid #ccc;padding:3px 6px}table.grid{border-collapse:collapse}</style>
<div id="header">
    <div>
        <b><%= ASSystem == null ? "" : ASSystem.abbreviation %> 管理后台</b>
        <span style="float:right"><%= AsUser == null ? "" : AsUser.Username %> | <a href="/index.aspx">网站首页</a> | <a href="/webpage/logout.aspx">退出</a></span>
    </div>
    <ul id="adminmenu" style="list-style:none;padding:0">
        <li id="index" runat="server"><a href="/webpage/Index.aspx">首页</a></li>
        <li id="program" runat="server"><a href="/webpage/Project_DangqianXiangmu.aspx">项目</a></li>
        <li id="order" runat="server"><a href="/webpage/Dingdan_DangqiDingdan.aspx">订单</a></li>
        <li id="youhuiquan" runat="server"><a href="/webpage/Youhui_Weixiaofei.aspx">优惠券</a></li>
        <li id="user" runat="server"><a href="/webpage/Users.aspx">用户</a></li>
        <li id="shanghu" runat="server"><a href="/webpage/ShangHu_Bianji.aspx?Id=0">商户</a></li>
        <li id="yingxiao" runat="server"><a href="/webpage/YingXiao_YoujianYingxiao.aspx">营销</a></li>
        <li id="leibie" runat="server"><a href="/webpage/Type_XiangmuFenlei.aspx">类别</a></li>
        <li id="diaocha" runat="server"><a href="/webpage/DiaoCha.aspx">调查</a></li>
        <li id="shezhi" runat="server"><a href="/webpage/shezhi_jiben.aspx">设置</a></li>
        <li id="tongji" runat="server"><a href="/webpage/Tongji.aspx">统计</a></li>
        <li id="fuwu" runat="server"><a href="/webpage/soltabex_sms.aspx">短信服务</a></li>
    </ul>
</div>
<% string error = Maticsoft.Web.BasePage.GetMessage("error"), success = Maticsoft.Web.BasePage.GetMessage("success"); %>
<% if (error != "") { %><div id="sysmsg-error" style="color:red;border:1px solid red;padding:5px"><%= error %></div><% } %>
<% if (success != "") { %><div id="sysmsg-success" style="color:green;border:1px solid green;padding:5px"><%= success %></div><% } %>
