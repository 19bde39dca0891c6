using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Utils;

namespace Maticsoft.Web
{
    public partial class Team : FBasePage
    {
        protected string output = string.Empty;
        #region on load
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            int id = Utils.Helper.GetInt(Request["id"],0);
            if (id > 0)
            {
                Maticsoft.BLL.Team tbll = new Maticsoft.BLL.Team();
                Maticsoft.Model.Team tmodel = tbll.GetModel(id);
                if (tmodel != null)
                {
                    if (tmodel.Team_type == "normal")
                    {
                        output = WebSiteHelper.LoadPageString("~/UserControls/team_view.aspx?id=" + tmodel.Id);
                    }
                    else if (tmodel.Team_type == "seconds")
                    {
                        output = WebSiteHelper.LoadPageString("~/UserControls/team_view_seconds.aspx?id=" + tmodel.Id);
                    }
                    else
                    {
                        output = WebSiteHelper.LoadPageString("~/UserControls/team_view_goods.aspx?id=" + tmodel.Id);
                    }
                }
            }
        }
        #endregion
    }
}
