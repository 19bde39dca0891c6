/*
 * Admin page that lists the options of one vote question with paging and lets each option be
 * shown, hidden, edited or deleted. OnLoad handles query-string commands first: del with a valid
 * token deletes an option and redirects back, and action sets the is_show flag of the option named
 * by opid. Only when id is present does it keep the question id in view state, render the title
 * and add link, narrow sql to that question and render the table. Page changes from AspNetPager1
 * re-run getQuestionContent with the same filter.
 */
using System;
using System.Web.UI.WebControls;
namespace Maticsoft.Web.WebPage
{
    public partial class DiaoCha_Wenti_Xuanxiang : SystemBBasePage
    {
        /// <summary>
        /// Starts as an always-true condition so that later clauses can be appended as " and ...".
        /// </summary>
        string sql = "1=1 ";

        Maticsoft.BLL.vote_options optionBll = new Maticsoft.BLL.vote_options();
        Maticsoft.BLL.vote_question questionBll = new Maticsoft.BLL.vote_question();
        Maticsoft.Model.vote_question vq = new Maticsoft.Model.vote_question();
        Maticsoft.Model.vote_options option = new Maticsoft.Model.vote_options();
        /// <summary>
        /// Kept in ViewState so the question id survives postbacks; it must be set before it is
        /// read, because the getter parses whatever ViewState holds.
        /// </summary>
        private int Id
        {
            get { return Int32.Parse(this.ViewState["_Id"].ToString()); }
            set { this.ViewState["_Id"] = value; }
            
        }
        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
            HeaderControl1.Select = "diaocha";
            DiaoCha1.Select = "Wenti";
            // Deleting requires IsToken, which the delete links satisfy by carrying Token; the
            // redirect ends the response, so the list is not rendered in this request.
            if (Request.QueryString["del"] != null && IsToken)
            {
                optionBll.Delete(int.Parse(Request.QueryString["del"].ToString()));
                this.SetSuccess("删除成功！");
                Response.Redirect("DiaoCha_Wenti_Xuanxiang.aspx?id="+Request.QueryString["id"].ToString());
            }
            // The action value becomes the option's is_show: the links built below send 1 to show
            // an option and 0 to hide it.
            if (Request["action"] != null)
            {
                Upoption(Convert.ToInt32(Request["action"]));
            }
            
                if (Request.QueryString["id"] != null)
                {
                  
                    Id = int.Parse(Request.QueryString["id"].ToString());
                    getQuestionTitleAndNewTitle(Id);
                    // The id is parsed as an integer before it is placed in the filter, so only a
                    // numeric question id reaches the query.
                    sql += " and question_id='" + int.Parse(Request.QueryString["id"].ToString()) + "' ";
                    getQuestionContent();
                }
        }
        /// <summary>
        /// 显示或隐藏
        /// </summary>
        /// <param name="ishow"></param>
        public void Upoption(int ishow)
        {
            option = optionBll.GetModel(Convert.ToInt32(Request["opid"]));
            option.is_show = ishow;
            optionBll.Update(option);
        }
        /// <summary>
        /// 获取调查问题标题、新建调查问题
        /// </summary>
        private void getQuestionTitleAndNewTitle(int id)
        {
            System.Text.StringBuilder titleHtml = new System.Text.StringBuilder();
            System.Text.StringBuilder addLinkHtml = new System.Text.StringBuilder();
            // With no matching question, both literals end up empty.
            foreach (Maticsoft.Model.vote_question question in questionBll.GetModelList("id="+id))
            {
                titleHtml.Append("<h2>'" + question.Title + "'选项列表</h2>");
                addLinkHtml.Append("<a href='DiaoCha_Wenti_Xuanxiang_Tianjia.aspx?add=" + id + "'>添加新选项</a>");
            }
            Literal1.Text = titleHtml.ToString();
            Literal2.Text = addLinkHtml.ToString();
        }

        /// <summary>
        /// 调查问题内容
        /// </summary>
        private void getQuestionContent()
        {
            //表头
            System.Text.StringBuilder headerbuilder = new System.Text.StringBuilder();
            headerbuilder.Append("<tr >");
            headerbuilder.Append("<th width='40'>ID</th>");
            headerbuilder.Append("<th width='550'>名称</th>");

            headerbuilder.Append("<th width='100'>状态</th>");
            headerbuilder.Append("<th width='100'>排序</th>");
            headerbuilder.Append("<th width='100'>操作</th>");
            headerbuilder.Append("</tr>");

            System.Text.StringBuilder contentbuilder = new System.Text.StringBuilder();
            // Fetches one page of vote_options that match sql, newest Id first, using the pager's
            // current index and page size.
            Maticsoft.DBUtility.Pagers pageResult = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*", sql, "Id desc", AspNetPager1.CurrentPageIndex, AspNetPager1.PageSize, "vote_options", "", "");
            // RecordCount is updated only when the page has rows; an empty result leaves the
            // pager's count unchanged and writes just the header.
            if (pageResult != null && pageResult.MyData.Rows.Count > 0)
            {
                AspNetPager1.RecordCount = pageResult.TotalRecords;
                //表内容
                for (int i = 0; i < pageResult.MyData.Rows.Count; i++)
                {
                    System.Data.DataRow dr = pageResult.MyData.Rows[i];
                    // Even row indexes get class alt, so rows 0, 2 and 4 carry it and rows 1 and 3
                    // do not.
                    if (i % 2 != 0)
                    {
                        contentbuilder.Append("<tr>");
                    }
                    else
                    {
                        contentbuilder.Append("<tr class='alt'>");
                    }
                    contentbuilder.Append("<td width='40'>" + dr["id"] + "</td>");
                    contentbuilder.Append("<td width='300'>" + dr["name"] + "</td>");
                   
                   
                    // is_show 1 is listed as shown and any other value as hidden.
                    if (Convert.ToInt32(dr["is_show"].ToString()) == 1)
                    {
                        contentbuilder.Append("<td width='50'>显示</td>");
                       
                    }
                    else
                    {
                        contentbuilder.Append("<td width='50'>隐藏</td>");
                    }
                    contentbuilder.Append("<td width='50'>" + dr[BasePage.order] + "</td>");
                    contentbuilder.Append("<td class='op'>");
                    // The toggle offers the opposite state: is_show 0 gets action=1, and any other
                    // value gets action=0.
                    if (Convert.ToInt32(dr["is_show"].ToString()) == 0)
                    {
                        contentbuilder.Append("<a href='DiaoCha_Wenti_Xuanxiang.aspx?action=1&opid=" + dr["id"] + "&id=" + Request.QueryString["id"] + "'>显示</a>");
                    }
                    else
                    {
                        contentbuilder.Append("<a href='DiaoCha_Wenti_Xuanxiang.aspx?action=0&opid=" + dr["id"] + "&id=" + Request.QueryString["id"] + "'>隐藏</a>");
                    }
                    contentbuilder.Append("<a href='DiaoCha_Wenti_Xuanxiang_Bianji.aspx?question_id=" + Id + "&id=" + dr["Id"] + "'>编辑</a>");
                    // Carries the page Token and the question id so that the delete branch in
                    // OnLoad passes IsToken and can redirect back to the same list.
                    contentbuilder.Append("<a class=\"remove-record\" href=\"DiaoCha_Wenti_Xuanxiang.aspx?del=" + dr["id"] + "&token=" + Token + "&id=" + Request.QueryString["id"].ToString() + "\">删除</a>");
                    contentbuilder.Append("</td>");
                    contentbuilder.Append("</tr>");
                }
            }
            Literal3.Text = headerbuilder.ToString();
            Literal4.Text = contentbuilder.ToString();
        }

        /// <summary>
        /// Runs after OnLoad in the same postback, so sql already holds the question filter and the
        /// pager's new page index is used.
        /// </summary>
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            this.getQuestionContent();
        }

    }
}
