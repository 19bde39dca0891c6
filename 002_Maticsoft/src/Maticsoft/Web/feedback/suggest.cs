/*
 * Implements a feedback form for signed-in users. On the first request, unauthenticated visitors
 * are sent to login. Otherwise the user is looked up by name, the id and city are stored in hidden
 * fields, and the name and email inputs are prefilled. On submit, the handler requires all three
 * fields and rejects angle brackets. It then saves a Feedback record in category "suggest" with
 * the city from the hidden field and redirects to a success page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using Maticsoft.Common;
using Maticsoft.Web.UserControls;
using System.Web.UI.WebControls;

namespace Maticsoft.Web.feedback
{
    public class suggest : FBasePage {
        protected HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected HtmlInputText feedbackfullname;
        protected HtmlInputText feedbackemailaddress;
        protected HtmlTextArea feedbacksuggest;
        protected HtmlInputSubmit feedbacksubmit;
        protected HiddenField hfUID;
        protected HiddenField hfCityID;
        protected UserControls_CFooterControl CFooterControl1;

             public string strTitle = "意见反馈";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!Page.IsPostBack)
            {
                initPage();
            }
        }

        void initPage()
        {
            // The redirect ends the request, so the lookup below runs only for signed-in users.
            if (!Page.User.Identity.IsAuthenticated)
            {
                Response.Redirect("../account/Login.aspx");
            }
            string emailaddress = "";
            string username = Page.User.Identity.Name;
            Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();
            string strWhere = "";
            // Doubling single quotes keeps a name such as a'b inside the SQL string literal as
            // a''b.
            strWhere = string.Format(" Username='{0}'", username.Replace("'", "''"));
            DataSet ds = bll.GetList(strWhere);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first matching row is used. With no match, the hidden fields
                        // and email stay empty.
                        hfUID.Value = ds.Tables[0].Rows[0]["id"].ToString();
                        hfCityID.Value = ds.Tables[0].Rows[0]["City_id"].ToString();
                        emailaddress = ds.Tables[0].Rows[0]["Email"].ToString();
                    }
                }

            }
            feedbackfullname.Value = username;
            feedbackemailaddress.Value =emailaddress ;
        }

        protected void submit_ServerClick(object sender, EventArgs e)
        {
            int UID = Utils.Helper.GetInt(hfUID.Value, 0);
            // CityID falls back to 0 when the hidden field is empty or not a number.
            int CityID = Utils.Helper.GetInt(hfCityID.Value, 0);
            string fullname = feedbackfullname.Value;
            string emailaddress = feedbackemailaddress.Value;

            string suggest = feedbacksuggest.Value;
            // An empty field records an error through SetError and redirects back; the redirect
            // ends the request, so nothing is saved.
            if (fullname == "" || emailaddress == "" || suggest == "")
            {
                SetError("请完成信息后再提交!");
                Response.Redirect("suggest.aspx");
            }
            // A '<' or '>' in any of the three fields rejects the submission, so "a<b" fails while
            // "a-b" passes.
            if ((suggest.IndexOf("<") != -1) || (suggest.IndexOf(">") != -1) || (fullname.IndexOf("<") != -1) || (fullname.IndexOf(">") != -1) || (emailaddress.IndexOf("<") != -1) || (emailaddress.IndexOf(">") != -1))//过滤非法字符
            {
                SetError("不允许输入非法字符，提交失败！");
                Response.Redirect("suggest.aspx");
            }
            else {
                Maticsoft.BLL.Feedback bll = new Maticsoft.BLL.Feedback();
                Maticsoft.Model.Feedback model = new Maticsoft.Model.Feedback();
                model.Contact = emailaddress;
                model.Content = suggest;
                model.Create_time = System.DateTime.Now;
                // The submitter's name is stored as the title and the email address as the
                // contact.
                model.title = fullname;
                model.Category = "suggest";
                model.City_id = CityID;
                bll.Add(model);
                Response.Redirect("success.aspx");
            }
        }

        /// <summary>
        /// Writes a script block that shows Msg in a browser alert.
        /// </summary>
        void ShowMsg(string Msg)
        {
            Response.Write("<script type=\"text/javascript\">");
            Response.Write("alert(" + "\"" + Msg + "\");");
            Response.Write("</script>");
        }

    }
}
