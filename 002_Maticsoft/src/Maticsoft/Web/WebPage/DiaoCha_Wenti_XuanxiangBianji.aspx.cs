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

        Maticsoft.BLL.vote_question voqs = new Maticsoft.BLL.vote_question();
        Maticsoft.BLL.vote_options vops = new Maticsoft.BLL.vote_options();



        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            HeaderControl1.Select = "diaocha";
            DiaoCha1.Select = "Wenti";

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
            Maticsoft.Model.vote_question voq = new Maticsoft.Model.vote_question();
            Maticsoft.Model.vote_options vop = new Maticsoft.Model.vote_options();

            StringBuilder yesorno = new StringBuilder();
            StringBuilder shuruorno = new StringBuilder();
            StringBuilder showorhide = new StringBuilder();
            StringBuilder bt = new StringBuilder();
            StringBuilder hiddents = new StringBuilder();

            if (Request.QueryString["question_id"] != null)
            {
                voq = voqs.GetModel(Convert.ToInt32(Request.QueryString["question_id"].ToString()));

                if (voq != null)
                {
                    bt.Append("   <h2>'" + HttpUtility.HtmlEncode(voq.Title) + "</h2>");
                }
                hiddents.Append("<input type='hidden' name='question_id' value='" + HttpUtility.HtmlAttributeEncode(Request.QueryString["question_id"]) + "' />");
            }

            if (Request.QueryString["id"] != null)
            {
                vop = vops.GetModel(Convert.ToInt32(Request.QueryString["id"].ToString()));

                if (vop != null)
                {
                    name.Value = vop.name;


                    if (vop.is_br == 1)
                    {
                        yesorno.Append("<input type='radio' name='is_br' value='1' checked />换行");
                        yesorno.Append("<input type='radio' name='is_br' value='0' />不换行");
                    }
                    else
                    {
                        yesorno.Append("<input type='radio' name='is_br' value='1' />换行");
                        yesorno.Append("<input type='radio' name='is_br' value='0' checked />不换行");
                    }

                    if (vop.is_input == 1)
                    {
                        shuruorno.Append("<input type='radio' name='is_input' value='1' checked />有");
                        shuruorno.Append(" <input type='radio' name='is_input' value='0' />无");
                    }
                    else
                    {
                        shuruorno.Append("<input type='radio' name='is_input' value='1' />有");
                        shuruorno.Append(" <input type='radio' name='is_input' value='0' checked/>无");
                    }

                    if (vop.is_show == 1)
                    {
                        showorhide.Append(" <input type='radio' name='is_show' value='1' checked/>显示");
                        showorhide.Append(" <input type='radio' name='is_show' value='0' />隐藏");
                    }
                    else 
                    {
                        showorhide.Append(" <input type='radio' name='is_show' value='1' />显示");
                        showorhide.Append(" <input type='radio' name='is_show' value='0' checked/>隐藏");
                    }

                    ordername.Value = vop.order.ToString();
                    hiddents.Append("<input type='hidden' name='options_id' value='" + HttpUtility.HtmlAttributeEncode(Request.QueryString["id"]) + "' />");
                }
            }


            bianji.Text = bt.ToString();
            Literal1.Text = yesorno.ToString();
            Literal2.Text = shuruorno.ToString();
            Literal3.Text = showorhide.ToString();
            Literal4.Text = hiddents.ToString();
        }
        
        private void setEdit()
        {
            Maticsoft.Model.vote_options vop = new Maticsoft.Model.vote_options();
            vop.id = int.Parse(Request.Form["options_id"].ToString());
            vop.question_id = int.Parse(Request.Form["question_id"].ToString());
            vop.name = name.Value;
            vop.is_br = int.Parse(Request.Form["is_br"].ToString());
            vop.is_input =int.Parse(Request.Form["is_input"].ToString());
            vop.is_show = int.Parse(Request.Form["is_show"].ToString());
            vop.order = int.Parse(ordername.Value);

            vops.Update(vop);
            Response.Redirect("DiaoCha_Wenti_Xuanxiang.aspx?id=" + Request.Form["question_id"].ToString());
        }
    }
}
