<%@ Control Language="C#" AutoEventWireup="true" Inherits="DallaVan.Web.WebPage.UserControls.YingXiao" %>
<ul id="submenu" style="list-style:none;padding:0">
    <li style="display:inline"><a href="/webpage/YingXiao_YoujianYingxiao.aspx">邮件营销</a></li>
    <li style="display:inline"><a href="/webpage/YingXiao_ShujuXiazai.aspx" <%= value %>>数据下载</a>:
        <a href="/webpage/YingXiao_ShujuXiazai.aspx">手机号码</a>
        <a href="/webpage/YingXiao_ShujuXiazai_User.aspx">用户信息</a>
        <a href="/webpage/YingXiao_ShujuXiazai_Team.aspx">项目订单</a>
        <a href="/webpage/YingXiao_ShujuXiazai_Youhui.aspx">优惠券</a>
        <a href="/webpage/YingXiao_ShujuXiazai_Email.aspx">邮件地址</a></li>
</ul>
