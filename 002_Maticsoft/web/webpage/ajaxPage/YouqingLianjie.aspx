<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.HelpBBasePage" %>
<script runat="server">
    protected Maticsoft.Model.Friendlink link = new Maticsoft.Model.Friendlink();
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        Maticsoft.BLL.Friendlink bll = new Maticsoft.BLL.Friendlink();
        int id = Utils.Helper.GetInt(Request["id"], 0);
        if (id > 0)
            foreach (Maticsoft.Model.Friendlink item in bll.DataTableToList(bll.GetList("Id=" + id).Tables[0])) link = item;
        if (Utils.Helper.GetString(Request["buttontype"], string.Empty) == "确定")
        {
            link.Title = Utils.Helper.GetString(Request["title"], string.Empty);
            link.url = Utils.Helper.GetString(Request["url"], string.Empty);
            link.Logo = Utils.Helper.GetString(Request["logo"], string.Empty);
            link.Sort_order = Utils.Helper.GetInt(Request["sort_order"], 0);
            if (link.Id > 0) bll.Update(link); else bll.Add(link);
            SetSuccess("友情链接保存成功");
            Response.Redirect(Request.UrlReferrer == null ? "/webpage/Index-YouqingLianjie.aspx" : Request.UrlReferrer.AbsoluteUri);
            Response.End();
        }
    }
</script>
<div id="friendlink">
    <h3><%= link.Id > 0 ? "编辑友情链接" : "新建友情链接" %></h3>
    <form method="post" action="/webpage/ajaxPage/YouqingLianjie.aspx?id=<%= link.Id %>">
        <p>网站名称: <input type="text" name="title" value="<%= Server.HtmlEncode(link.Title ?? "") %>" /></p>
        <p>网站网址: <input type="text" name="url" value="<%= Server.HtmlEncode(link.url ?? "") %>" /></p>
        <p>LOGO地址: <input type="text" name="logo" value="<%= Server.HtmlEncode(link.Logo ?? "") %>" /></p>
        <p>排序(降序): <input type="text" name="sort_order" value="<%= link.Sort_order %>" /></p>
        <input type="submit" name="buttontype" value="确定" />
    </form>
</div>
