/*
 * Creates a survey question from a posted form. Every load selects the survey entries in the
 * header and survey menus. On a POST, the page reads title, type, visibility and order, stores the
 * record through the question business object, and redirects to the question list page.
 */
using System;
using Maticsoft.Web.WebPage.UserControls;
using Maticsoft.Common;
using Utils;

namespace Maticsoft.Web.WebPage
{
    public class DiaoCha_NewPage : SystemBBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;
        protected UserControls_FooterControl FooterControl1;
        private Maticsoft.BLL.vote_question questionBll = new Maticsoft.BLL.vote_question();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            HeaderControl1.Select = "diaocha";
            DiaoCha1.Select = "Wenti";

            // Only a POST saves; a GET just renders the form.
            if (Request.HttpMethod == "POST")
            {
                getQuestion();
            }
        }

        private void getQuestion()
        {
            Maticsoft.Model.vote_question vote_QuestionModel = new Maticsoft.Model.vote_question();
            vote_QuestionModel.Title = Request.Form["title"].ToString();
            vote_QuestionModel.Type = Request.Form["type"].ToString();
            // Convert.ToInt32 throws when is_show is not an integer, and then nothing is stored.
            vote_QuestionModel.is_show = Convert.ToInt32(Request.Form["is_show"].ToString());
            // The form field key is the value of BasePage.order, not the literal text "order".
            vote_QuestionModel.order = Convert.ToInt32(Request.Form[BasePage.order].ToString());
            questionBll.Add(vote_QuestionModel);
            Response.Redirect("DiaoCha_Wenti.aspx");

        }
    }
}
