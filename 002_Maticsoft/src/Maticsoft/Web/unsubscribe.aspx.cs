using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.DBUtility;
using Utils;

namespace Maticsoft.Web
{
    public partial class unsubscribe : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        #region on load
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string code = Utils.Helper.GetString(Request["code"], string.Empty);
            if (code != string.Empty)
            {
                 DbHelperSQL.ExecuteSql("delete from Mailer where Secret='" + code.Replace("'", "''") + "'");

                    SetSuccess("退订成功，您不会收到每日团购信息了");
                    Response.Redirect("index.aspx");
                    Response.End();
                 
            }
        }
        #endregion
    }
}
