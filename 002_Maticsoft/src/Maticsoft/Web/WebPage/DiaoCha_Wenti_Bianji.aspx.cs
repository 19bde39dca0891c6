using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.Model;
using Maticsoft.BLL;
using System.Text;
using Maticsoft.Common;

namespace Maticsoft.Web.WebPage
{
    public partial class DiaoCha_Wenti_Bianji : SystemBBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "diaocha";
            DiaoCha1.Select = "Wenti";
            if (Request.HttpMethod == "POST")
            {
                setValue();
            }
            if (!IsPostBack)
            {
                if (Request.QueryString["edit"]!=null)
                {
                    getValue(int.Parse(Request.QueryString["edit"].ToString()));
                }
            }
        }


        private void getValue(int id)
        {

            Maticsoft.BLL.vote_question questionBll = new Maticsoft.BLL.vote_question();
            StringBuilder strType = new StringBuilder();
            StringBuilder strShow = new StringBuilder();

            foreach (Maticsoft.Model.vote_question question in questionBll.GetModelList("id="+id.ToString()))
            {
                title1.Value = question.Title;
                if (question.Type == "radio")
                {
                    strType.Append("  <input type='radio' name='type' value='radio' checked/>单选");
                    strType.Append(" <input type='radio' name='type' value='checkbox' />多选");
                }
                else if (question.Type=="checkbox")
                {
                    strType.Append("  <input type='radio' name='type' value='radio' />单选");
                    strType.Append(" <input type='radio' name='type' value='checkbox' checked />多选");
                }


                if (question.is_show==1)
                {
                    strShow.Append("<input type='radio' name='is_show' value='1' checked/>显示 ");
                    strShow.Append("<input type='radio' name='is_show' value='0' />隐藏");
                }
                else if (question.is_show==0)
                {
                    strShow.Append("<input type='radio' name='is_show' value='1' />显示 ");
                    strShow.Append("<input type='radio' name='is_show' value='0' checked/>隐藏");
                }
                order_name.Value = question.order.ToString();
                update.Value = question.id.ToString();

            }




            Literal1.Text = strType.ToString();
            Literal2.Text = strShow.ToString();
        }


        private void setValue()
        {
            Maticsoft.Model.vote_question question = new Maticsoft.Model.vote_question();
            Maticsoft.BLL.vote_question questionBll = new Maticsoft.BLL.vote_question();

            question.id =  int.Parse(update.Value);
            question.is_show = int.Parse(Request.Form["is_show"].ToString());
            try
            {
                question.order = int.Parse(order_name.Value);
            }
            catch (Exception)
            {
            }
            question.Title = title1.Value;
            question.Type = Request.Form["type"].ToString();
            questionBll.Update(question);
            Response.Redirect("DiaoCha_Wenti.aspx");
        }

    }
}
