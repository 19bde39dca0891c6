/*
 * Serves the reply page for one question record, picked by the id request value, behind the
 * help-section check inherited from HelpBBasePage. On a POST it loads that Ask record, stores the
 * submitted comment as its reply, saves it and sets a success message; if no record is found it
 * does nothing. On every request it then reads the question, joined with its user's name and team
 * title, into the all collection for the markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.Web.WebPage.UserControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Maticsoft.DBUtility;
using Maticsoft.Web;

namespace Maticsoft.Web.WebPage
{
    public partial class Index_XiangmuDabianEdit : HelpBBasePage
    {

        protected System.Collections.Specialized.NameValueCollection user = new System.Collections.Specialized.NameValueCollection();
        protected System.Collections.Specialized.NameValueCollection team = new System.Collections.Specialized.NameValueCollection();
        protected Maticsoft.Model.Team teamm = null;
        protected Maticsoft.Model.UserInfo userm = null;
        protected Maticsoft.Model.Ask askm = null;
        protected System.Collections.Specialized.NameValueCollection ask = new System.Collections.Specialized.NameValueCollection();
        protected System.Collections.Specialized.NameValueCollection all = new System.Collections.Specialized.NameValueCollection();


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // GetInt is given 0 as its fallback for an absent or unreadable id.
            int ID = Utils.Helper.GetInt(Request["id"], 0);

            if (Request.HttpMethod == "POST")
            {
                Maticsoft.BLL.Ask askBll = new Maticsoft.BLL.Ask();
                askm = askBll.GetModel(ID);
                if (askm != null)
                {
                    askm.Comment = Request["comment"];
                    askBll.Update(askm);
                    SetSuccess("项目答疑答复成功！");
                }
            }

            // The read follows the update, so after a POST the page shows the reply just saved.
            DataTable dt = Maticsoft.DBUtility.DbHelperSQL.SelectByFilter("*", "", "id asc", "(select ask.*,[user].username,team.title from ask,[user],team where ask.User_id=[user].id and ask.team_id=team.id and ask.id=" + ID + ") as t1");
            all = Utils.Helper.GetObjectProteryByDataTable(dt, 0);
  

        }
    }
}
