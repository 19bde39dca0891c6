/*
 * Builds two small HTML summaries for the survey section: how many feedback records were added
 * today and in total, and how many questions are currently shown and how many exist in total.
 * OnLoad marks the header and survey-menu controls as selected, then getDiaoCha fills the two
 * literals from counts obtained through the vote_feedback and vote_question BLL classes.
 */
using System;
using System.Text;
using Utils;
using Maticsoft.BLL;

namespace Maticsoft.Web
{
    public partial class WebPage_DiaoCha : Maticsoft.Web.SystemBBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Literal Literal2;
        protected UserControls_FooterControl FooterControl1;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "diaocha";
            DiaoCha1.Select = "index";
            getDiaoCha();
        }

        void getDiaoCha()
        {
            // Today's range runs from midnight (Today.ToString() in the server's current culture
            // format) to 23:59:59 as yyyy-MM-dd text, and both ends are spliced into the filter
            // string passed to GetModelList.
            string Today = System.DateTime.Today.ToString();
            string TodayEnd = DateTime.Today.ToString("yyyy-MM-dd") + " 23:59:59";

            StringBuilder sbQuestion = new StringBuilder();
            StringBuilder sbFeedback = new StringBuilder();
            vote_feedback v_feedback = new vote_feedback();
            vote_question v_question = new vote_question();

            sbFeedback.Append("<div style='margin:0 20px;'>");
            // Each count is the length of the list returned for a filter; an empty filter string
            // is used for the all-time totals.
            sbFeedback.Append("<p>今日接受调查人次：" + v_feedback.GetModelList("addtime between '" + Today + "' and '" + TodayEnd + "'").Count + "</p>");
            sbFeedback.Append("<p>全部接受调查人次：" + v_feedback.GetModelList("").Count + "</p>");
            sbFeedback.Append("</div>");

            sbQuestion.Append("<div style='margin:0 20px;'>");
            // is_show=1 picks the questions currently being surveyed.
            sbQuestion.Append("<p>正在调查问题数：" + v_question.GetModelList("is_show=1").Count + "</p>");
            sbQuestion.Append("<p>全部调查问题数：" + v_question.GetModelList("").Count + "</p>");
            sbQuestion.Append("</div>");

            Literal1.Text = sbFeedback.ToString();
            Literal2.Text = sbQuestion.ToString();
        }

    }
}
