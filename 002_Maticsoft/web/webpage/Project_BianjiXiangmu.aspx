<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.Project_BianjiXiangmu" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/Project.ascx" TagName="Project" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 编辑项目</title>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:Project ID="Project1" runat="server" />
    <h2>编辑项目 <asp:Literal ID="Literal1" runat="server" /></h2>
    <asp:HiddenField ID="HiddenField1" runat="server" />
    <table class="grid" id="editor">
        <tr><th>项目类型</th><td><asp:DropDownList ID="projectType" runat="server" /> <span id="label1" runat="server"></span></td></tr>
        <tr><th>城市</th><td><asp:DropDownList ID="city" runat="server" /></td></tr>
        <tr><th>项目分类</th><td><asp:DropDownList ID="groupType" runat="server" /></td></tr>
        <tr><th>成团条件</th><td><asp:DropDownList ID="Conduse" runat="server" /></td></tr>
        <tr><th>购买次数</th><td><asp:DropDownList ID="Buyonce" runat="server" /></td></tr>
        <tr><th>项目标题</th><td><input type="text" id="title" runat="server" size="80" /></td></tr>
        <tr><th>市场价</th><td><input type="text" id="market_price" runat="server" /> 团购价 <input type="text" id="teamPrice" runat="server" /></td></tr>
        <tr><th>最低数量</th><td><input type="text" id="minnumber" runat="server" /> 最高数量 <input type="text" id="maxnumber" runat="server" /> 每人限购 <input type="text" id="pernumber" runat="server" /></td></tr>
        <tr><th>开始时间</th><td><input type="text" id="begintime" runat="server" /><%= begin %></td></tr>
        <tr><th>结束时间</th><td><input type="text" id="endtime" runat="server" /><%= end %></td></tr>
        <tr><th>优惠券有效期</th><td><input type="text" id="expiretime" runat="server" class="date" /> <span id="SPAN1" runat="server"></span></td></tr>
        <tr><th>成团时间</th><td><input type="text" id="Reach_time" runat="server" /> <span id="SPAN3" runat="server"></span></td></tr>
        <tr><th>手动更新人数</th><td><input type="checkbox" name="manualupdate" value="1" <%= headYes %> /> 已购人数 <input type="text" name="now_number" value="<%= headSum %>" /></td></tr>
        <tr><th>本单简介</th><td><textarea id="createsummary" runat="server" cols="80" rows="3"></textarea></td></tr>
        <tr><th>特别提示</th><td><textarea id="creatnotice" runat="server" cols="80" rows="3"></textarea></td></tr>
        <tr><th>排序</th><td><input type="text" id="createsort_order" runat="server" value="0" />
            <input type="hidden" id="Hidden1" runat="server" /><input type="hidden" id="Hidden2" runat="server" /></td></tr>
        <tr><th>商户</th><td><asp:DropDownList ID="shanghu" runat="server" /></td></tr>
        <tr><th>代金券使用</th><td><input type="text" id="createcard" runat="server" value="0" /> 邀请返利 <input type="text" id="createbonus" runat="server" value="0" /></td></tr>
        <tr><th>商品名称</th><td><input type="text" id="createproduct" runat="server" /></td></tr>
        <tr><th>商品图片</th><td><asp:FileUpload ID="Image" runat="server" /> <span id="ImageSet" runat="server"></span></td></tr>
        <tr><th>商品图片1</th><td><asp:FileUpload ID="Image1" runat="server" /> <span id="lblImg1" runat="server"></span></td></tr>
        <tr><th>商品图片2</th><td><asp:FileUpload ID="Image2" runat="server" /> <span id="lblImg2" runat="server"></span></td></tr>
        <tr><th>FLV视频</th><td><input type="text" id="createflv" runat="server" /> <span id="SPAN2" runat="server"></span></td></tr>
        <tr><th>本单详情</th><td><textarea id="createdetail" runat="server" cols="80" rows="5"></textarea></td></tr>
        <tr><th>网友点评</th><td><textarea id="createuserreview" runat="server" cols="80" rows="3"></textarea></td></tr>
        <tr><th>推广辞</th><td><textarea id="creatsystemreview" runat="server" cols="80" rows="3"></textarea></td></tr>
        <tr><th>消费返利</th><td><input type="text" id="createcredit" runat="server" value="0" /></td></tr>
        <tr><th>递送方式</th><td>
            <label><input type="radio" name="radio" value="coupon" <%= youhuiquan1 %> onclick="document.getElementById('coupon').style.display='block';document.getElementById('express').style.display='none'" />优惠券</label>
            <label><input type="radio" name="radio" value="express" <%= kuaidi1 %> onclick="document.getElementById('coupon').style.display='none';document.getElementById('express').style.display='block'" />快递</label>
            <div id="coupon" style="<%= youhuiquan %>">商户电话 <input type="text" id="createmobile" runat="server" /> 商户地址 <input type="text" id="createaddress" runat="server" /></div>
            <div id="express" style="<%= kuaidi %>">快递费用 <input type="text" id="createfare" runat="server" value="0" /> 免单数量 <input type="text" id="createfarefree" runat="server" value="0" />
                <br />配送说明 <textarea id="createexpress" runat="server" cols="60" rows="3"></textarea></div>
        </td></tr>
    </table>
    <asp:HiddenField ID="hfimg1" runat="server" />
    <asp:HiddenField ID="hfimg2" runat="server" />
    <p><input type="submit" value="保存" /></p>
    <uc:FooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
