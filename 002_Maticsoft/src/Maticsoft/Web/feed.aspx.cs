using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Maticsoft.DBUtility;

namespace Maticsoft.Web
{
    public partial class feed : FBasePage
    {
        public string strInfo = "";
        #region on load
        protected override void OnLoad(EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {

                Response.ContentType = "text/xml";
                string feedlink = "";
                feedlink = Request.Url.GetLeftPart(UriPartial.Authority);
                string sqlwhere = Utils.Helper.GetString(Request["ename"], "quanguo");
                if (sqlwhere != string.Empty)
                {
                    sqlwhere = " and ename='" + sqlwhere.Replace("'", "''") + "' ";
                }

                DataTable dt = DbHelperSQL.SelectByFilter("*", "", "Begin_time desc", " (select * from(select team.*,isnull(Category.ename,'quanguo') as ename,isnull(Category.name,'全国') as cityname from Team left join Category on(Team.City_id=Category.Id) ) t3 where end_time>='" + System.DateTime.Now.ToString() + "' and begin_time<='" + System.DateTime.Now.ToString() + "' " + sqlwhere + ")t4");
                DateTime lastBuildDate = DateTime.Now;
                if (dt.Rows.Count > 0)
                {
                    lastBuildDate = Convert.ToDateTime(dt.Rows[0]["begin_time"]);
                }
                var Rss = new StringBuilder();

                Rss.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n");

                Rss.Append("<!-- generator=\"http://www.dallavan.example/ Version 免费版1.0 db " + ASSystemArr["siteversion"] + "\" -->\r\n");
                Rss.Append("<?xml-stylesheet href=\"\" type=\"text/xsl\"?>\r\n");
                Rss.Append("<rss version=\"2.0\">\r\n");
                Rss.Append("<channel>\r\n");
                Rss.Append("<title><![CDATA[" + ASSystem.sitetitle + "]]></title>\r\n");
                Rss.Append("<description><![CDATA[" + ASSystem.abbreviation + "]]></description>\r\n");
                Rss.Append("<link>" + feedlink + "</link>\r\n");
                Rss.Append("<lastBuildDate>" + DateTime.Now.DayOfWeek + "," + lastBuildDate + "</lastBuildDate>\r\n");//最后编辑时间

                Rss.Append("<generator>" + ASSystem.Siteversion + "</generator>\r\n");

                Rss.Append("<image>");
                Rss.Append("<url>" + feedlink + ASSystem.headlogo + "</url>\r\n");
                Rss.Append("<title><![CDATA[" + ASSystem.sitename + "]]></title>\r\n");
                Rss.Append("<link>" + ASSystem.sitename + "</link>\r\n");
                Rss.Append("<description>Feed provided by dallavan</description>\r\n");
                Rss.Append("</image>\r\n");
                //分类或日期
                string strWhere = " Team_type='normal' ";
                if (Request["cityid"] != null && Request["cityid"].ToString() != "")
                {
                    strWhere = strWhere + " and City_id=" + Request["cityid"].ToString() + "";
                }
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRow dr = dt.Rows[i];
                        Rss.Append("<item>");
                        Rss.Append("<title><![CDATA[" + dr["Title"].ToString() + "]]></title>\r\n");
                        Rss.Append("<link>" + feedlink + "/team.aspx?id=" + dr["id"].ToString() + "</link>\r\n");
                        Rss.Append("<description><![CDATA[" + dr["Summary"] + "<br/> <img src='" + feedlink + dr["Image"] + "'>" + dr["Detail"] + "<br/>]]></description>\r\n");
                        Maticsoft.BLL.UserInfo ubll = new Maticsoft.BLL.UserInfo();
                        Maticsoft.Model.UserInfo umodel = ubll.GetModel(int.Parse(dr["User_id"].ToString()));
                        if (umodel != null)
                        {
                            Rss.Append("<author>" + umodel.Realname + "</author>\r\n");
                        }
                        Rss.Append("<city>" + dt.Rows[i]["cityname"].ToString() + "</city>\r\n");
                        Rss.Append("</item>\r\n");
                    }
                }
                Rss.Append("</channel>\r\n");
                Rss.Append("</rss>\r\n");
                Response.Clear();
                Response.Write(Rss.ToString());
                Response.End();
            }
        }
        #endregion
    }
}
