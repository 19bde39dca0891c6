/*
 * Admin page that lists survey questions from vote_question as an HTML table, with links to hide
 * or show, edit options of, edit, and delete each question. Each load first applies any delete or
 * show/hide request from the query string, then rebuilds the table for the pager's current page,
 * so the list already reflects the change. A delete needs IsToken to hold, and the delete link
 * carries Token for that check. The header and the rows go into two separate Literal controls.
 */
using System;
using System.Data;
using System.Web;
using Wuqi.Webdiyer;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using Maticsoft.Web.PageIndex;

public partial class WebPage_DiaoCha_Wenti : Maticsoft.Web.SystemBBasePage
{
    int pageSize = Convert.ToInt32(PageIndex.pageIndex);
    string sql = "";
    Maticsoft.BLL.vote_question questionBll = new Maticsoft.BLL.vote_question();
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        HeaderControl1.Select = "diaocha";
        this.DiaoCha1.Select = "Wenti";

        // A delete runs only when the del parameter is present and IsToken holds; a non-numeric
        // del makes int.Parse throw.
        if (Request.QueryString["del"] != null && IsToken)
        {
            this.delWenti(int.Parse(Request.QueryString["del"].ToString()));
        }
        if (Request.QueryString["change_show"] != null)
        {
            // change_show carries the new is_show value and show carries the question id, matching
            // the links built in wenTi; both must be integers or int.Parse throws.
            setShow(int.Parse(Request.QueryString["change_show"].ToString()), int.Parse(Request.QueryString["show"].ToString()));
        }
        wenTi();
    }
    /// <summary>
    /// Loads the question, overwrites only is_show and writes it back, so its other columns keep
    /// their stored values.
    /// </summary>
    private void setShow(int isShow, int questionId)
    {
        Maticsoft.BLL.vote_question bll = new Maticsoft.BLL.vote_question();
        Maticsoft.Model.vote_question model = bll.GetModel(questionId);
        model.is_show = isShow;
        bll.Update(model);

    }

    private void wenTi()
    {
        StringBuilder tableHeader = new StringBuilder();
        tableHeader.Append("<tr>");
        tableHeader.Append("<th width='40'>ID</th>");
        tableHeader.Append("<th width='500'>标题</th>");
        tableHeader.Append("<th width='50'>状态</th>");
        tableHeader.Append("<th width='100'>排序</th>");
        tableHeader.Append("<th width='200'>操作</th>");
        tableHeader.Append("</tr>");
        StringBuilder tableRows = new StringBuilder();

        // Fetches one page of vote_question, newest id first, using the pager's current index and
        // size; RecordCount is set only when the page has rows.
        Maticsoft.DBUtility.Pagers pagers = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*", "", "Id desc", AspNetPager1.CurrentPageIndex, AspNetPager1.PageSize, "vote_question", "", "");
        if (pagers != null)
            if (pagers.MyData.Rows.Count > 0)
            {
                AspNetPager1.RecordCount = pagers.TotalRecords;
                for (int i = 0; i < pagers.MyData.Rows.Count; i++)
                {
                    DataRow row = pagers.MyData.Rows[i];
                    // Even indexes get class alt, so the first, third and fifth rows shown are the
                    // shaded ones.
                    if (i % 2 != 0)
                        tableRows.Append("<tr>");
                    else
                        tableRows.Append("<tr class='alt'>");
                    tableRows.Append("<td>" + row["Id"] + "</td>");
                    tableRows.Append("<td>" + row["Title"] + "</td>");     
                    if (Convert.ToInt32(row["is_show"].ToString()) == 1)
                    {
                        tableRows.Append("<td>显示</td>");
                    }
                    else
                    {
                        tableRows.Append("<td>隐藏</td>");
                    }
                    tableRows.Append("<td>" + row[order] + "</td>");
                    tableRows.Append("<td class='op'>");

                    // The toggle link offers the opposite state: a shown question (is_show 1) gets
                    // a hide link with change_show=0, and any other value gets a show link with
                    // change_show=1.
                    if (Convert.ToInt32(row["is_show"].ToString()) == 1)
                    {
                        tableRows.Append("<a href='DiaoCha_Wenti.aspx?change_show=0&show=" + row["Id"] + "'>隐藏</a>｜\t");
                    }
                    else
                    {
                        tableRows.Append("<a href='DiaoCha_Wenti.aspx?change_show=1&show=" + row["Id"] + "'>显示</a>｜\t");
                    }
                    tableRows.Append("<a href='DiaoCha_Wenti_Xuanxiang.aspx?id=" + row["Id"] + "'>选项</a>｜\t");
                    tableRows.Append("<a href='DiaoCha_Wenti_Bianji.aspx?edit=" + row["Id"] + "'>编辑</a>｜\t");
                    tableRows.Append("<a class=\"remove-record\" href='DiaoCha_Wenti.aspx?del=" + row["Id"] + "&token=" + Token + "''>删除</a>");

                    tableRows.Append("</td>");
                    tableRows.Append("</tr>");
                }
            }

        this.Literal1.Text = tableHeader.ToString();
        this.Literal2.Text = tableRows.ToString();
    }

    /// <summary>
    /// Copies the fields of the question with the given id into a new model, takes is_show from the
    /// change_show parameter and updates it; if no row matches, the empty model is passed to
    /// Update.
    /// </summary>
    private void updateWenti(int id)
    {
        Maticsoft.Model.vote_question model = new Maticsoft.Model.vote_question();
        foreach (Maticsoft.Model.vote_question question in questionBll.GetModelList("id=" + id))
        {
            model.id = question.id;
            model.is_show = int.Parse(Request.QueryString["change_show"].ToString());
            model.order = question.order;
            model.Title = question.Title;
            model.Type = question.Type;
        }
        questionBll.Update(model);
        this.SetSuccess("更新成功！");
    }

    private void delWenti(int id)
    {
        questionBll.Delete(id);
        this.SetSuccess("删除成功!");
    }

    /// <summary>
    /// Rebuilds the table for the page index the pager now holds, after OnLoad has already built it
    /// once for this request.
    /// </summary>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        wenTi();
    }
}
