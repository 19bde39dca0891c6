/*
 * Admin page that edits one answer option of a survey question. On the first load, getEdit reads
 * the question through the "question_id" query value and the option through the "id" query value.
 * It fills the name and order inputs and writes a heading, three radio groups and hidden fields
 * into literals. On a POST, setEdit reads the posted hidden ids and radio values back, updates the
 * option and redirects to the question's option list. The hidden fields written by getEdit are
 * what setEdit later parses, so the edit round trip depends on both query values being present on
 * the first request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;

namespace Maticsoft.Web.WebPage
{
    public class WebForm1 : SystemBBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Maticsoft.Web.WebPage.UserControls.DiaoCha DiaoCha1;
        protected System.Web.UI.WebControls.Literal bianji;
        protected System.Web.UI.HtmlControls.HtmlInputText name;
        protected System.Web.UI.WebControls.Literal Literal1;
        protected System.Web.UI.WebControls.Literal Literal2;
        protected System.Web.UI.WebControls.Literal Literal3;
        protected System.Web.UI.HtmlControls.HtmlInputText ordername;
        protected System.Web.UI.WebControls.Literal Literal4;
        protected UserControls_FooterControl FooterControl1;

        Maticsoft.BLL.vote_question questionBll = new Maticsoft.BLL.vote_question();
        Maticsoft.BLL.vote_options optionBll = new Maticsoft.BLL.vote_options();



        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            HeaderControl1.Select = "diaocha";
            DiaoCha1.Select = "Wenti";

            // The form is only built on the first load. Any POST then saves; on a normal postback
            // getEdit does not run first.
            if (!IsPostBack)
            {
                getEdit();
            }
            if (Request.HttpMethod == "POST")
            {
                setEdit();
            }

           
        }


        private void getEdit()
        {
            Maticsoft.Model.vote_question question = new Maticsoft.Model.vote_question();
            Maticsoft.Model.vote_options option = new Maticsoft.Model.vote_options();

            StringBuilder breakRadios = new StringBuilder();
            StringBuilder inputRadios = new StringBuilder();
            StringBuilder showRadios = new StringBuilder();
            StringBuilder heading = new StringBuilder();
            StringBuilder hiddenFields = new StringBuilder();

            if (Request.QueryString["question_id"] != null)
            {
                // Convert.ToInt32 throws on a non-numeric question_id.
                question = questionBll.GetModel(Convert.ToInt32(Request.QueryString["question_id"].ToString()));

                if (question != null)
                {
                    heading.Append("   <h2>'" + HttpUtility.HtmlEncode(question.Title) + "</h2>");
                }
                // The query value is attribute-encoded before being echoed into the hidden field
                // that setEdit reads.
                hiddenFields.Append("<input type='hidden' name='question_id' value='" + HttpUtility.HtmlAttributeEncode(Request.QueryString["question_id"]) + "' />");
            }

            if (Request.QueryString["id"] != null)
            {
                option = optionBll.GetModel(Convert.ToInt32(Request.QueryString["id"].ToString()));

                // When the option is not found, the inputs, radio groups and options_id field are
                // all left empty.
                if (option != null)
                {
                    name.Value = option.name;


                    // For each flag, a value of 1 checks the first radio and any other value
                    // checks the second, so exactly one radio per group is checked.
                    if (option.is_br == 1)
                    {
                        breakRadios.Append("<input type='radio' name='is_br' value='1' checked />换行");
                        breakRadios.Append("<input type='radio' name='is_br' value='0' />不换行");
                    }
                    else
                    {
                        breakRadios.Append("<input type='radio' name='is_br' value='1' />换行");
                        breakRadios.Append("<input type='radio' name='is_br' value='0' checked />不换行");
                    }

                    if (option.is_input == 1)
                    {
                        inputRadios.Append("<input type='radio' name='is_input' value='1' checked />有");
                        inputRadios.Append(" <input type='radio' name='is_input' value='0' />无");
                    }
                    else
                    {
                        inputRadios.Append("<input type='radio' name='is_input' value='1' />有");
                        inputRadios.Append(" <input type='radio' name='is_input' value='0' checked/>无");
                    }

                    if (option.is_show == 1)
                    {
                        showRadios.Append(" <input type='radio' name='is_show' value='1' checked/>显示");
                        showRadios.Append(" <input type='radio' name='is_show' value='0' />隐藏");
                    }
                    else 
                    {
                        showRadios.Append(" <input type='radio' name='is_show' value='1' />显示");
                        showRadios.Append(" <input type='radio' name='is_show' value='0' checked/>隐藏");
                    }

                    ordername.Value = option.order.ToString();
                    // setEdit needs this field: if it is absent, Request.Form["options_id"] is
                    // null and calling ToString on it throws.
                    hiddenFields.Append("<input type='hidden' name='options_id' value='" + HttpUtility.HtmlAttributeEncode(Request.QueryString["id"]) + "' />");
                }
            }


            // The literals are assigned even when empty, which clears any earlier content.
            bianji.Text = heading.ToString();
            Literal1.Text = breakRadios.ToString();
            Literal2.Text = inputRadios.ToString();
            Literal3.Text = showRadios.ToString();
            Literal4.Text = hiddenFields.ToString();
        }
        
        private void setEdit()
        {
            Maticsoft.Model.vote_options option = new Maticsoft.Model.vote_options();
            // All values are parsed before Update, so a missing or non-numeric field throws before
            // anything is saved.
            option.id = int.Parse(Request.Form["options_id"].ToString());
            option.question_id = int.Parse(Request.Form["question_id"].ToString());
            option.name = name.Value;
            option.is_br = int.Parse(Request.Form["is_br"].ToString());
            option.is_input =int.Parse(Request.Form["is_input"].ToString());
            option.is_show = int.Parse(Request.Form["is_show"].ToString());
            option.order = int.Parse(ordername.Value);

            optionBll.Update(option);
            // Redirects back to the option list of the same question using the posted question_id.
            Response.Redirect("DiaoCha_Wenti_Xuanxiang.aspx?id=" + Request.Form["question_id"].ToString());
        }
    }
}
