using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Collections.Specialized;
using Maticsoft.Model;
using System.Text;
using Maticsoft.BLL;
using Utils;
namespace Maticsoft.Web.WebPage.ajaxPage
{
    public class Ajax_Manager_Type : SystemBBasePage
    {
        #region 载入                                 
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();
            Maticsoft.Model.UserInfo model = new Maticsoft.Model.UserInfo();
            int Id = Helper.GetInt(Request["id"], 0);
            if (Id > 0)
            {
                model = bll.GetModel(Id);
            }
            if (Helper.GetString(Request["buttontype"], string.Empty) == "确定授权")
            {
                string auth = Helper.GetString(Request["auth"], string.Empty);
                if (auth != string.Empty)
                    auth = "{" + auth.Replace(",", "}{") + "}";

                //更改当前用户权限
                model.Auth = auth;
                bll.Update(model);
                SetSuccess("更改" + model.Username + "权限成功");
                Response.Redirect(Request.UrlReferrer.AbsoluteUri);
            }
            else
                user = Helper.GetObjectProtery(model);
        }
        #endregion
        #region 公共控件声明区
        protected NameValueCollection user = new NameValueCollection();
        #endregion
    }
}
