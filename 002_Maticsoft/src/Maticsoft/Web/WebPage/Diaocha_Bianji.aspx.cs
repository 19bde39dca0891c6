/*
 * Admin page for editing one survey question. A request with bianji=id loads that question and
 * renders its type, visibility, title, order and hidden id as form inputs in five Literals. A post
 * carrying an id field builds a new model from the form and updates the row. The two branches
 * exclude each other, so a request that carries bianji never saves.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;

using Maticsoft.DBUtility;
namespace Maticsoft.Web.WebPage
{
    public partial class DiaoCha_Bianji : SystemBBasePage
    {
        Maticsoft.BLL.vote_question questionBll = new Maticsoft.BLL.vote_question();
        Maticsoft.Model.vote_question question = new Maticsoft.Model.vote_question();
       
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            HeaderControl1.Select = "diaocha";
            this.DiaoCha1.Select = "Wenti";

            if (Request.QueryString["bianji"] != null)
            {
                getBianji(int.Parse(Request.QueryString["bianji"].ToString()));
            }
            else
            {
                // Every posted value is parsed without checks, so a missing title, type, is_show
                // or order field, or a non-numeric id, is_show or order, throws.
                if (Request.Form["id"] != null)
                {

                    question.id = int.Parse(Request.Form["id"].ToString());
                    question.Title = Request.Form["title"].ToString();
                    question.Type = Request.Form["type"].ToString();
                    question.is_show = int.Parse(Request.Form["is_show"].ToString());
                  
                    question.order = int.Parse(Request.Form[Maticsoft.Web.BasePage.order].ToString());

                    questionBll.Update(question);
                    this.SetSuccess("更新成功！");
                }
            }

        }

      
        /// <summary>
        /// Loops over every question matching the id, normally one; with no match, all five
        /// Literals are set to empty strings.
        /// </summary>
        private void getBianji(int id)
        {
            StringBuilder editTitle = new StringBuilder();
            StringBuilder editType = new StringBuilder();
            StringBuilder editIs_show = new StringBuilder();
            StringBuilder editOrder_id = new StringBuilder();
            StringBuilder editId = new StringBuilder();
            foreach (Maticsoft.Model.vote_question model in questionBll.GetModelList("id="+id))
            {

                // The title is HTML-encoded before it is placed in the value attribute.
                editTitle.Append("<input type='text' size='30' name='title' class='f-input' value='"+Server.HtmlEncode(model.Title)+"'/>");

                // A type of radio, or any unknown value, preselects 单选; checkbox writes checked on
                // both inputs.
                if (model.Type == "radio")
                {
                    editType.Append("<input type='radio' name='type' value='radio' checked/>单选");
                    editType.Append("<input type='radio' name='type' value='checkbox' />多选");
                }
                else if (model.Type == "checkbox")
                {
                    editType.Append("<input type='radio' name='type' value='radio' checked/>单选");
                    editType.Append("<input type='radio' name='type' value='checkbox' checked />多选");
                }
                else
                {
                    editType.Append("<input type='radio' name='type' value='radio' checked/>单选");
                    editType.Append("<input type='radio' name='type' value='checkbox' />多选");
                }

                // is_show 1 preselects 显示, 0 preselects 隐藏, and any other value falls back to 显示.
                if (model.is_show == 1)
                {
                    editIs_show.Append(" <input type='radio' name='is_show' value='1' checked/>显示");
                    editIs_show.Append("<input type='radio' name='is_show' value='0' />隐藏");
                }
                else if (model.is_show == 0)
                {
                    editIs_show.Append(" <input type='radio' name='is_show' value='1' />显示");
                    editIs_show.Append("<input type='radio' name='is_show' value='0' checked />隐藏");
                }
                else
                {
                    editIs_show.Append(" <input type='radio' name='is_show' value='1' checked/>显示");
                    editIs_show.Append("<input type='radio' name='is_show' value='0' />隐藏");
                }

                editOrder_id.Append("<input type='text' size='30' name='order' class='number' value='" + model.order + "'/>");

                editId.Append("<input type='hidden' name='id' value='" + model.id + "'/>");
            }
            // The Literal numbers do not follow field order: 1 holds the type, 2 the visibility, 3
            // the title, 4 the order and 5 the hidden id.
            this.Literal1.Text = editType.ToString();
            this.Literal2.Text = editIs_show.ToString();
            this.Literal3.Text = editTitle.ToString();
            this.Literal4.Text = editOrder_id.ToString();
            this.Literal5.Text = editId.ToString();
        }

    }
}
