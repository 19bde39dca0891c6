/*
 * Admin list page for location records. On the first request, it deletes the record named by
 * "deid" when IsToken holds and the value is numeric, then loads all records into locationlist.
 * GetVis and Get turn stored codes into display labels.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using System.Collections.Generic;
using DallaVan.Web.WebPage.UserControls;

namespace Maticsoft.Web.WebPage
{
    public class SheZhi_GongGaoList : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_HeaderControl HeaderControl1;
        protected Maticsoft.Web.WebPage.UserControls.SheZhi SheZhi1;
        protected UserControls_FooterControl FooterControl1;

        public Maticsoft.BLL.Location locationbll = new Maticsoft.BLL.Location();
        public Maticsoft.Model.Location locationmodel = new Maticsoft.Model.Location();
        public List<Maticsoft.Model.Location> locationlist = new List<Maticsoft.Model.Location>();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            HeaderControl1.Select = "shezhi";
            SheZhi1.Select = "Go";

            if (!this.Page.IsPostBack)
            {
                // Deletion only happens outside a postback, and only with a valid token and a
                // numeric id.
                if (Request["deid"] != null && IsToken)
                {
                    if (Utils.Utility.IsNum(Request["deid"].ToString()))
                    {
                        Delete(Convert.ToInt32(Request["deid"].ToString()));
                    }
                }
                GetLocation();
            }
        }

        /// <summary>
        /// Only "1" maps to the shown label; any other value, including null, maps to hidden.
        /// </summary>
        public string GetVis(string location)
        {
            if (location == "1")
            {
                return ("显示");
            }
            else
            {
                return ("隐藏");
            }
        }
        public void Delete(int id)
        {
            locationmodel.id = id;
            locationbll.Delete(id);
            SetSuccess("删除成功");
        }

        /// <summary>
        /// "1" means home page, "2" means right side, and anything else returns an empty label.
        /// </summary>
        public string Get(string type)
        {
            if (type == "1")
            {
                return ("首页显示");
            }
            else if (type == "2")
            {
                return ("右侧显示");
            }
            else
            {
                return ("");
            }
        }
        public void GetLocation()
        {
            // An empty condition string is passed, with no filter added here.
            locationlist = locationbll.GetModelList("");
        }
    }
}
