using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Maticsoft.Web.ajax
{
    public partial class user : System.Web.UI.Page
    {
        public Maticsoft.Model.UserInfo usermodel = new Model.UserInfo();
        public Maticsoft.BLL.UserInfo userbll = new BLL.UserInfo();
        #region on load
        /// <summary>
        /// 事件初始化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string n = Utils.Helper.GetString(Request["n"], string.Empty);
            string v = Utils.Helper.GetString(Request["v"], string.Empty);

            if (n == "signupemail")
            {
                Utils.Json json = new Utils.Json("", "");
                json.error = GetEmail(v);
                Response.Clear();
                Response.Write(Utils.WebSiteHelper.GetJson(json));
                Response.End();
            }
            else if (n == "signupusername")
            {
                Utils.Json json = new Utils.Json("", "");
                json.error = GetUserName(v);
                Response.Clear();
                Response.Write(Utils.WebSiteHelper.GetJson(json));
                Response.End();
            }
        }
        #endregion

        #region 邮箱验证

        /// <summary>
        /// 邮箱验证
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public int GetEmail(string email)
        {
             usermodel = userbll.GetEmail(email);
            //邮箱为0为通过验证,1为未通过验证
            if (usermodel != null)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        #endregion
        #region 用户名验证
        /// <summary>
        /// 用户名验证
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int GetUserName(string name)
        {
            usermodel = userbll.Getusername(name);
            if (usermodel != null)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        #endregion

    }
    
}
