/*
 * Lets a signed-in user submit seller feedback. The first load sends anonymous visitors to login
 * and pre-fills the name and email from the user's row. The submit handler looks the user up
 * again, checks the three fields, and stores a Feedback record tagged seller with the user's id
 * and city. Every path through the handler ends in a redirect, which stops the request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;

namespace Maticsoft.Web.feedback
{
    public partial class seller : FBasePage
    {

        #region 事件

        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
            // Pre-filling happens only on the first load, so values typed before a postback are
            // not overwritten.
            if (!Page.IsPostBack)
            {
                initPage();
            }
        }
        #endregion

        #region 方法
        private void initPage()
        {
            if (!Page.User.Identity.IsAuthenticated)
            {
                // The redirect ends the request, so the lookup below only runs for signed-in
                // users.
                Response.Redirect("../account/Login.aspx");
            }
            string email = "";
            string username = Page.User.Identity.Name;
            Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();
            string strWhere = "";
            strWhere = string.Format(" Username='{0}'", username.Replace("'", "''"));
            DataSet ds = bll.GetList(strWhere);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    // With no matching row, the hidden fields stay empty and the email box is
                    // blank.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        hfUID.Value = ds.Tables[0].Rows[0]["id"].ToString();
                        hfCityID.Value = ds.Tables[0].Rows[0]["City_id"].ToString();
                        email = ds.Tables[0].Rows[0]["Email"].ToString();
                    }
                }
            }
            feedbackfullname.Value = username;
            feedbackemailaddress.Value = email;

        }
        #endregion

        #region
        protected void submit_ServerClick(object sender, EventArgs e)
        {
            if (!Page.User.Identity.IsAuthenticated)
            {
                Response.Redirect("../account/Login.aspx");
            }
            Maticsoft.BLL.UserInfo userBll = new Maticsoft.BLL.UserInfo();
            // The id and city are read from the database again rather than from hfUID and
            // hfCityID. A user with no row is sent to login.
            DataSet dsUser = userBll.GetList(string.Format(" Username='{0}'", Page.User.Identity.Name.Replace("'", "''")));
            if (dsUser == null || dsUser.Tables.Count == 0 || dsUser.Tables[0].Rows.Count == 0)
            {
                Response.Redirect("../account/Login.aspx");
            }
            // int.Parse needs numeric id and City_id values. An empty value makes it throw.
            int Uid = int.Parse(dsUser.Tables[0].Rows[0]["id"].ToString());
            int CityId = int.Parse(dsUser.Tables[0].Rows[0]["City_id"].ToString());
            string name = feedbackfullname.Value;
            string email = feedbackemailaddress.Value;
            string content = feedbacksuggest.Value;
            // All three fields are required. If one is empty, the redirect back to the form ends
            // the request before the final redirect.
            if (name == "" || email == "" || content == "")
            {

                SetError("请完成信息后再提交!");
                Response.Redirect("seller.aspx");
            }
            else
            {
                // Content holding either angle bracket only gets an error message, and control
                // then still reaches the redirect to success.aspx.
                if (content.IndexOf("<") != -1 || content.IndexOf(">") != -1)
                {
                    SetError("不允许输入非法字符，提交失败");
                }
                else
                {


                    Maticsoft.BLL.Feedback bll = new Maticsoft.BLL.Feedback();
                    Maticsoft.Model.Feedback model = new Maticsoft.Model.Feedback();
                    model.Contact = email;
                    model.Content = content;
                    model.Create_time = System.DateTime.Now;
                    model.title = name;
                    model.User_id = Uid;
                    // Category is fixed to seller for every record this form stores.
                    model.Category = "seller";
                    model.City_id = CityId;
                    bll.Add(model);
                    SetSuccess("添加成功！");
                }
            }
            // Both the saved and the rejected-content paths end here.
            Response.Redirect("success.aspx");
        }
        #endregion
    }
}
