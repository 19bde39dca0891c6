/*
 * Public partner directory page showing a category navigation bar, the site's short name and a
 * paged list of open partners. On the first request, OnLoad builds all three: strNav and
 * strWebName are public fields, while the partner list goes into the ltpartne Literal and the
 * total goes into the pager. The gid query value selects a category in both the navigation and the
 * list. The pager's PageChanged event rebuilds only the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

namespace Maticsoft.Web.partner
{
    public partial class index : Maticsoft.Web.FBasePage
    {
        public string strWebName="";
        public string strNav = "";
        public string strpage;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //在此处放置用户代码以初始化页面
            if (!this.Page.IsPostBack)
            {
                initNav();
                initWebName();
                initPage();
            }
        }

        /// <summary>
        /// 初始化页面导航
        /// </summary>
        private void initNav()
        {
            StringBuilder sb = new StringBuilder();
            string gid = "";
            // The 所有 item is marked current when gid is missing or empty; otherwise the matching
            // category item is marked.
            if (Request["gid"] == null || Request["gid"].ToString() == "")
            {
                gid = "";
                sb.Append("<li class=\"current\"><a href=\"/partner/index.aspx\">所有</a><span></span></li>");
            }
            else
            {
                gid = Request["gid"].ToString();
                sb.Append("<li ><a href=\"/partner/index.aspx\">所有</a><span></span></li>");
            }
            if (this.ASSystem != null)
            {
                // Category items appear only when Catepartner is 1, listing displayed partner-zone
                // categories by Sort_order descending. gid is compared with each id as text, so
                // gid=05 matches no item.
                if (this.ASSystem.Catepartner == 1)
                {
                    DataSet ds;
                    Maticsoft.BLL.Category bll = new Maticsoft.BLL.Category();
                    ds = bll.GetList(" Zone='partner' and Display='Y' order by Sort_order desc");
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0)
                        {
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    DataRow dr = ds.Tables[0].Rows[i];
                                    sb.Append("<li ");
                                    if (gid == dr["id"].ToString())
                                    {
                                        sb.Append("class=\"current\" ");
                                    }
                                    sb.Append(" ><a href=\"/partner/index.aspx?gid=" + dr["id"].ToString() + "\">" + dr["Name"].ToString() + "</a><span></span></li>");
                                }
                            }
                        }
                    }
                }
            }

            this.strNav = sb.ToString();
        }

        /// <summary>
        /// 初始化网站名称
        /// </summary>
        private void initWebName()
        {
            DataSet ds;
            Maticsoft.BLL.System bll = new Maticsoft.BLL.System();        
            string strWhere = "";
            ds = bll.GetList(strWhere);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Takes the abbreviation from the first System row and falls back to 示例商城
                        // when it is null or empty; with no rows, strWebName stays empty.
                        if (ds.Tables[0].Rows[0]["abbreviation"] == null || ds.Tables[0].Rows[0]["abbreviation"].ToString() == "")
                        {
                            this.strWebName = "示例商城";
                        }
                        else
                        {
                            this.strWebName = ds.Tables[0].Rows[0]["abbreviation"].ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 初始化页面信息
        /// </summary>
        private void initPage()
        {
            StringBuilder sb = new StringBuilder();

            Maticsoft.BLL.Partner bll = new Maticsoft.BLL.Partner();
            
            string gid = "";
            if (Request["gid"] == null || Request["gid"].ToString() == "")
            {
                gid = "";
            }
            else
            {
                gid = Request["gid"].ToString();
            }

            // Only a gid that passes Utils.Utility.IsNum is put into the filter; otherwise an
            // error is set and the list and pager are left untouched.
            if (!Utils.Utility.IsNum(gid))
            {
                this.SetError("你输入的参数有误！");
            }
            else
            {
                string strWhere;
                // The filter starts from 1=1 so each optional condition can be appended with and.
                // For example, gid 3 with city partners on and city 7 gives " 1=1  and Group_id=3
                // and City_id=7".
                strWhere = " 1=1 ";
                if (gid != "")
                {
                    strWhere = strWhere + " and Group_id=" + gid;

                }

                // The city condition applies only when settings and a current city both exist and
                // Citypartner is 1.
                if (this.ASSystem !=null && CurrentCity != null)
                {
                    if (this.ASSystem.Citypartner == 1)
                    {
                        strWhere = strWhere + " and City_id=" + CurrentCity.Id;
                    }
                }



                DataSet ds;
                int count = 0;
                // Fetches the page at pager.CurrentPageIndex with 10 rows per page, newest
                // Create_time first; count receives the total used for the pager.
                ds = Maticsoft.DBUtility.DbHelperSQL.Page(10, pager.CurrentPageIndex, "Partner", strWhere, "  Create_time desc", "*", ref count);

                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                string ID = ds.Tables[0].Rows[i]["ID"].ToString(); ;
                                string Title = ds.Tables[0].Rows[i]["Title"].ToString();
                                string Phone = ds.Tables[0].Rows[i]["Phone"].ToString();
                                string Image = ds.Tables[0].Rows[i]["Image"].ToString();
                                string Other = ds.Tables[0].Rows[i]["Other"].ToString();
                                string Open = ds.Tables[0].Rows[i]["Open"].ToString();
                                // Partners whose Open is not Y, in either case, are skipped after
                                // the page is fetched, so a page can list fewer entries than it
                                // fetched.
                                if (Open.ToUpper()=="Y")
                                {
                                sb.Append("<li class=\"\">");
                                sb.Append("<h4><a href=\"/partner.aspx?id=" + ID + "\" title=\"" + Title + "\" target=\"_blank\">" + Title + "</a><br/>联系电话：" + Phone + "</h4>");
                                sb.Append("<div class=\"pic\">");
                                sb.Append("<a href=\"/partner.aspx?id=" + ID + "\" title=\"" + Title + "\" target=\"_blank\"><img alt=\"" + Title + "\" src=\"" + Image + "\" width=\"200\" height=\"121\"></a>");
                                sb.Append("</div>");
                                sb.Append("<div class=\"info\">" + Other + "</div>");
                                sb.Append("</li>");
                                }
                            }
                        }
                    }
                }
                // Both are set even when the DataSet is null or empty, replacing any list from
                // before.
                this.ltpartne.Text = sb.ToString();
                this.pager.RecordCount = count;
            }
        }
        /// <summary>
        /// Rebuilds the list for the page the pager now points to; the navigation and site name are
        /// not rebuilt.
        /// </summary>
        protected void pager_PageChanged(object sender, System.EventArgs e)
        {
            this.initPage();
        }
    }
}
