<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.UserControls.Index" %>
<ul class="subnav" id="indexnav">
    <li><a href="/webpage/Index_CaiwuJilu.aspx">财务记录</a></li>
    <li><a href="/webpage/Index-YaoqingFanli.aspx">邀请返利</a></li>
    <li><a href="/webpage/Index-XiangmuDabian.aspx">项目答疑</a></li>
    <li><a href="/webpage/Index_FankuiYijian.aspx">反馈意见</a></li>
    <li><a href="/webpage/Index-youjiandingyue.aspx">邮件订阅</a></li>
    <li><a href="/webpage/Index_DuanxinDingyue.aspx">短信订阅</a></li>
    <li><a href="/webpage/Index-YouqingLianjie.aspx">友情链接</a></li>
    <li><a href="/webpage/Index_ShujuBeifen.aspx" <%= value %>>数据备份</a></li>
    <li><a href="/webpage/index-shujuhuifu.aspx">数据恢复</a></li>
</ul>
