/*
 * Shows, for one survey question and one of its options, the two titles and a paged table of the
 * feedback entries tied to that pair. The query parameters xiangqing and content load the question
 * and the option. getContent runs on every load and on each page change. It first fills the
 * headings and the table header, then writes the matching vote_feedback_input rows into Literal5.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

namespace Maticsoft.Web.WebPage
{
    public class Diaocha_Fankui_Xiangqing_Content : SystemBBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Literal Literal2;
        protected System.Web.UI.WebControls.Literal Literal4;
        protected System.Web.UI.WebControls.Literal Literal5;
        protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
        protected UserControls_FooterControl FooterControl1;

        Maticsoft.BLL.vote_question questionBll = new Maticsoft.BLL.vote_question();
        Maticsoft.BLL.vote_options optionBll = new Maticsoft.BLL.vote_options();
        Maticsoft.BLL.vote_feedback_input feedbackInputBll = new Maticsoft.BLL.vote_feedback_input();
        Maticsoft.Model.vote_question question = new Maticsoft.Model.vote_question();
        Maticsoft.Model.vote_options option = new Maticsoft.Model.vote_options();
        Maticsoft.BLL.vote_feedback_question feedbackQuestionBll = new Maticsoft.BLL.vote_feedback_question();
        Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "diaocha";
            DiaoCha1.Select = "Fankui";
            getContent();
        }

        private void getValue()
        {
            StringBuilder questionHeading = new StringBuilder();
            StringBuilder optionHeading = new StringBuilder();
            // int.Parse throws when either parameter is missing or not a number, since ToString is
            // called on the raw value.
            question = questionBll.GetModel(int.Parse(Request.QueryString["xiangqing"].ToString()));
            option = optionBll.GetModel(int.Parse(Request.QueryString["content"].ToString()));
            if (question != null)
            {
                // Titles are HTML-encoded. A missing question or option leaves its heading empty.
                questionHeading.Append("<h2>”" + HttpUtility.HtmlEncode(question.Title) + "“</h2>");
            }
            if (option != null)
            {
                optionHeading.Append("<h3>" + HttpUtility.HtmlEncode(option.name) + "</h3>");
            }
            Literal1.Text = questionHeading.ToString();
            Literal2.Text = optionHeading.ToString();
        }

        private void getTitle()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<tr>");
            sb.Append("<th style='width:100px;'>ID</th>");
            sb.Append("<th style='width:300px;'>用户名</th>");
            sb.Append("<th style='width:400px;'>提交的内容</th>");
            sb.Append("</tr>");
            Literal4.Text = sb.ToString();
        }

        private void getContent()
        {
            getValue();
            getTitle();
            question = questionBll.GetModel(int.Parse(Request.QueryString["xiangqing"].ToString()));
            option = optionBll.GetModel(int.Parse(Request.QueryString["content"].ToString()));

            // The feedback must have a vote_feedback_question row with this option id and question
            // id. Both models must therefore have loaded, because their ids are read here.
            string strWhere = "feedback_id in (select feedback_id from vote_feedback_question where options_id=" + option.id + " and question_id=" + question.id + ")";
            // Rows come newest Id first, for the pager's current page.
            Maticsoft.DBUtility.Pagers pager = Maticsoft.DBUtility.DbHelperSQL.SelectByPager("*", strWhere, "Id desc", AspNetPager1.CurrentPageIndex, AspNetPager1.PageSize, "vote_feedback_input", "", "");
            // When there are no rows, RecordCount and Literal5 keep their previous values.
            if (pager != null && pager.MyData.Rows.Count > 0)
            {
                AspNetPager1.RecordCount = pager.TotalRecords;
                StringBuilder rows = new StringBuilder();
                for (int i = 0; i < pager.MyData.Rows.Count; i++)
                {
                    DataRow dr = pager.MyData.Rows[i];
                    if (i % 2 != 0)
                    {
                        rows.Append("<tr>");
                    }
                    else
                    {
                        rows.Append("<tr class='alt'>");
                    }
                    rows.Append("<td>" + dr["Id"] + "</td>");
                    // The user is fetched by the row's feedback_id. No match gives a blank cell,
                    // and the submitted value is HTML-encoded.
                    usermodel = userbll.GetModel(Convert.ToInt32(dr["feedback_id"].ToString()));
                    if (usermodel != null)
                        rows.Append("<td>" + HttpUtility.HtmlEncode(usermodel.Username) + "</td>");
                    else
                        rows.Append("<td>&nbsp;</td>");
                    rows.Append("<td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["value"])) + "</td>");
                    rows.Append("</tr>");
                }
                Literal5.Text = rows.ToString();
            }
        }
        protected void AspNetPager1_PageChanged(object sender, EventArgs e)
        {
            // Rebuilds the table, and getContent then reads the pager's new CurrentPageIndex.
            getContent();
        }
    }
}
