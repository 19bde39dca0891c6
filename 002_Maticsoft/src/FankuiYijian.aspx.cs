/*
 * Lists feedback records on an admin page, one page at a time, optionally narrowed by a content
 * keyword and a category. OnLoad first handles two query-string actions. One marks an entry as
 * handled by an admin id and ends in a redirect. The other deletes an entry and restores the
 * filter that was encrypted into the delete link. It then builds a where clause from the filter
 * controls, sets the pager's total and index in pageSum, and renders the table rows into two
 * literals through getFankui; the pager's page-changing event renders again for the chosen page
 * with the same clause.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;
using Maticsoft.Common;
using Maticsoft.DBUtility;

public partial class WebPage_Index_FankuiYijian : Maticsoft.Web.SystemBBasePage
{
    protected bool result;
    /// <summary>
    /// Rows per page, read from PageIndex.pageIndex when the page object is created.
    /// </summary>
    private int pageSize = Convert.ToInt32(Maticsoft.Web.PageIndex.PageIndex.pageIndex);
    /// <summary>
    /// Index handed to SelectByPager and written into delete links; it stays 0 unless pageSum finds
    /// a pageIndex query value.
    /// </summary>
    private int pageIndex = 0;
    /// <summary>
    /// Where clause for Feedback; it starts as the always-true 1=1 so every filter below can be
    /// appended with a leading and.
    /// </summary>
    private string sql = "1=1 ";
    private int Uid = 0;
    private Maticsoft.BLL.Feedback feedBack = new Maticsoft.BLL.Feedback();
    private Maticsoft.Model.Feedback feed = new Maticsoft.Model.Feedback();

    /// <summary>
    /// Page number kept in ViewState across postbacks; it reads 1 when nothing is stored, and
    /// AspNetPager1_PageChanging stores the chosen index plus one.
    /// </summary>
    private int page
    {
        get
        {
            if (this.ViewState["page"] != null)
                return Convert.ToInt32(this.ViewState["page"].ToString());
            else
                return 1;
        }
        set
        {
            this.ViewState["page"] = value;
        }
    }
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "index";
        // The handle link written by getFankui puts the admin id in update and the feedback id in
        // type; both must parse as integers or Convert throws.
        if (Request.QueryString["update"] != null && Request.QueryString["type"] != null)
        {
            this.updateFeedBack(Convert.ToInt32(Request.QueryString["update"].ToString()), Convert.ToInt32(Request.QueryString["type"].ToString()));
            this.SetSuccess("处理成功！");
            // Response.Redirect ends the response here, so the listing below is not built on this
            // request.
            Response.Redirect("Index_FankuiYijian.aspx");
        }
        if (!IsPostBack)
        {
            // Deleting runs only on a first request and only when the base page's IsToken check
            // passes; each delete link carries the Token value for that.
            if (Request.QueryString["del"] != null && IsToken)
            {
                feedBack.Delete(Convert.ToInt32(Request.QueryString["del"].ToString()));
                this.SetSuccess("删除成功！");
                // The filter is restored before the where clause below is built, so the list after
                // a delete keeps the same keyword and category.
                if (Request.QueryString["where"] != null && Request.QueryString["where"].ToString() != "")
                    restoreFilter(DESEncrypt.Decrypt(Request.QueryString["where"].ToString(), "type"));
            }
        }
        // Quotes are doubled so the keyword stays inside the LIKE string; for example ab'c becomes
        // Content like '%ab''c%'.
        if (likename.Text != string.Empty)
        {
            sql += " and Content like '%" + likename.Text.Replace("'", "''") + "%' ";
        }
        // Index 0 of cate means no category filter.
        if (cate.SelectedIndex > 0)
        {
            sql += " and Category='" + Helper.GetString(cate.SelectedValue, string.Empty).Replace("'", "''") + "' ";
        }
      
        // pageSum must run before getFankui because it is where pageIndex is read from the query
        // string.
        pageSum(sql, pageSize);
        this.getFankui(pageSize, pageIndex,sql);
    }

    /// <summary>
    /// Reverses filterState by parsing a key=...&amp;cate=... string back into the controls; a null
    /// filter parses as empty, and a cate value absent from the list leaves the current selection
    /// as it is.
    /// </summary>
    private void restoreFilter(string filter)
    {
        System.Collections.Specialized.NameValueCollection values = HttpUtility.ParseQueryString(filter ?? string.Empty);
        likename.Text = values["key"] ?? string.Empty;
        ListItem item = cate.Items.FindByValue(values["cate"] ?? string.Empty);
        if (item != null)
            cate.SelectedValue = item.Value;
    }

    private string filterState()
    {
        // Both values are URL-encoded so a keyword holding & or = survives the round trip; an
        // unselected category (index 0) is written as an empty value.
        return "key=" + HttpUtility.UrlEncode(likename.Text) + "&cate=" + HttpUtility.UrlEncode(cate.SelectedIndex > 0 ? cate.SelectedValue : string.Empty);
    }

    private void getFankui(int pageSize, int index, string where)
    {
        // Admin id taken from the cookie named by admin; int.Parse throws if the value is not an
        // integer. It becomes the update value in each handle link.
        this.Uid = int.Parse(GetCookie(admin).ToString());
        StringBuilder head = new StringBuilder();
        StringBuilder data = new StringBuilder();
        head.Append("<tr >");
        head.Append("<th width='200' style='height: 42px'>客户</th>");
        head.Append("<th width='80' style='height: 42px'>类型</th>");
        head.Append("<th width='360' style='height: 42px'>内容</th>");
        head.Append("<th width='80' style='height: 42px'>状态</th>");
        head.Append("<th width='80' style='height: 42px'>日期</th>");
        head.Append("<th width='100' style='height: 42px'>操作</th>");
        head.Append("</tr>");

        Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();
        int i = 0;
        // One page of Feedback rows matching where, newest Id first.
        Maticsoft.DBUtility.Pagers pagers = DbHelperSQL.SelectByPager("*", where, "Id desc", index, pageSize, "Feedback", string.Empty, string.Empty);
        List<Maticsoft.Model.Feedback> feedbacks = feedBack.DataTableToList(pagers.MyData);
        foreach (Maticsoft.Model.Feedback feedback in feedbacks)
        {
            // Even positions, starting with the first row, get the alt class, so row shading
            // alternates.
            if ((i % 2) != 0)
            {
                data.Append("<tr>");
            }
            else
            {
                data.Append("<tr class='alt'>");
            }
            i++;
            data.Append("<td width='200' style='height: 42px'>" + Server.HtmlEncode(feedback.title) + "<br />" + Server.HtmlEncode(feedback.Contact) + "</td>");
            if (feedback.Category == "seller")
            {
                data.Append("<td width='80' style='height: 42px'>商务合作</td>");
            }
            if (feedback.Category == "suggest")
            {
                data.Append("<td width='80' style='height: 42px'>意见反馈</td>");
            }
            data.Append("<td width='360' style='height: 42px'><div style='overflow: hidden; width:360px;'>" + Server.HtmlEncode(feedback.Content) + "</div></td>");
            // A nonzero User_id marks the entry as handled, and the status cell shows that user's
            // name looked up in UserInfo.
            if (feedback.User_id != 0)
            {
                foreach (Maticsoft.Model.UserInfo user in bll.GetModelList("Id=" + feedback.User_id))
                {
                    data.Append("<td width='80' style='height: 42px'>" + Server.HtmlEncode(user.Username) + "</td>");
                }
            }
            else
            {
                data.Append("<td width='80' style='height: 42px'>&nbsp;</td>");
            }
            data.Append("<td width='80' style='height: 42px'>" + feedback.Create_time + "</td>");
            // Only unhandled entries (User_id 0) get the handle link beside delete; the delete
            // link carries the page index and the encrypted filter so OnLoad can restore both.
            if (feedback.User_id == 0)
            {
                data.Append("<td width='100' style='height: 42px'><a class=\"remove-record\" href='Index_FankuiYijian.aspx?del=" + feedback.Id + "&token=" + Token + "&pageIndex=" + index + "&where=" + DESEncrypt.Encrypt(filterState(), "type") + "'>删除</a>|<a href='Index_FankuiYijian.aspx?update=" + this.Uid + "&type=" + feedback.Id + "'>处理</a></td>");
            }
            else
            {
                data.Append("<td width='100' style='height: 42px'><a class=\"remove-record\" href='Index_FankuiYijian.aspx?del=" + feedback.Id + "&token=" + Token + "&pageIndex=" + index + "&where=" + DESEncrypt.Encrypt(filterState(), "type") + "'>删除</a></td>");
            }
            data.Append("</tr>");

        }        
        Literal1.Text = head.ToString();
        Literal2.Text = data.ToString();
    }

    private void updateFeedBack(int uid, int id)
    {
        feedBack.UpdateFeedBackUser(id, uid);
    }
    /// <summary>
    /// RecordCount is counted with this.sql, the same clause used for the rows; a pageIndex query
    /// value overrides both the pager's current index and the field that getFankui is called with.
    /// </summary>
    private void pageSum(string where, int pageSize)
    {
        this.AspNetPager1.PageSize = pageSize;
        this.AspNetPager1.RecordCount = this.feedBack.GetModelList(this.sql).Count;
        if (Request.QueryString["pageIndex"] != null && Request.QueryString["pageIndex"].ToString() != "")
            AspNetPager1.CurrentPageIndex = pageIndex = Convert.ToInt32(Request.QueryString["pageIndex"].ToString());
        this.AspNetPager1.DataBind();
    }
    /// <summary>
    /// Runs after OnLoad has already rendered the old page, so this second getFankui call replaces
    /// both literals with the rows for e.NewPageIndex.
    /// </summary>
    protected void AspNetPager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        this.page = e.NewPageIndex + 1;
        this.getFankui(this.pageSize, e.NewPageIndex, this.sql);
    }
}
