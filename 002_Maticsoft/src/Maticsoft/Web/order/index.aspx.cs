/*
 * Shows the signed-in user's orders, 30 per page, leaving out cancelled and refunded ones. A pay
 * request value can also filter them to one state. OnLoad redirects anonymous users, checks pgnum,
 * and GetOrder fills orderlist and strpage; the markup then calls GetStyle, Gettuan and GetTeam
 * for each order. GetTeam and getResultTeam share the result field. Each team lookup overwrites
 * result with whether that team's end time has passed, so it reflects the most recent team looked
 * up.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

namespace Maticsoft.Web.order
{
    public class index : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected DallaVan.Web.UserControls.MyWebside MyWebside1;
        protected Maticsoft.Web.UserControls.blockaboutorder blockaboutorder1;
        protected UserControls_CFooterControl CFooterControl1;
        public string strpage;

        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public string pagenum = "1";
        public string pay = "";
        public bool result = false;
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();

        protected override void OnLoad(EventArgs e)
        {
            // The login check runs before base.OnLoad, so anonymous users are redirected before
            // the base page does its own loading.
            if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
            {
                Response.Redirect("/account/Login.aspx");
            }
            base.OnLoad(e);
            this.MyWebside1.Select = BasePage.order;
            // pgnum is kept only if Utility.IsNum accepts it. Otherwise an error is set and the
            // page number stays "1".
            if (Request["pgnum"] != null)
            {
                if (Utils.Utility.IsNum(Request["pgnum"].ToString()))
                {
                    pagenum = Request["pgnum"].ToString();
                }
                else
                {
                    SetError("您输入的参数非法");
                }
            }
            GetOrder();
        }
 

        /// <summary>
        /// Returns the current-tab class when the two strings match: GetStyle("unpay","unpay")
        /// gives class='current', and any mismatch gives "".
        /// </summary>
        public string GetStyle(string s, string style)
        {
            string cssClass = "";
            if (s == style)
            {
                cssClass = "class='current'";
            }
            return cssClass;
        }

        /// <summary>
        /// Returns true only when the team exists, its End_time has passed, and the order's pay
        /// state is "unpay". A missing team gives false.
        /// </summary>
        public bool Gettuan(int Id, string pay)
        {
            bool expired = false;
            Maticsoft.BLL.Team bllTeam = new Maticsoft.BLL.Team();
            Maticsoft.Model.Team modTeam = bllTeam.GetModel(Id);
            if (modTeam != null)
            {
                if (modTeam.End_time < DateTime.Now && pay == "unpay")
                {
                    expired = true;
                }
            }
            return expired;
        }

        /// <summary>
        /// If id names an existing team, one link to it is returned. Otherwise the order's detail
        /// rows are listed as numbered links "1:", "2:" and so on, one per line. Both paths refresh
        /// result through getResultTeam.
        /// </summary>
        public string GetTeam(string id, string orderid)
        {
            string teamLinks = "";
            Maticsoft.BLL.Team bllTeam = new Maticsoft.BLL.Team();
            Maticsoft.Model.Team modTeam = bllTeam.GetModel(Convert.ToInt32(id));
            if (modTeam != null)
            {
                getResultTeam(modTeam.Id);
                teamLinks = "<a class='deal-title' href='/team.aspx?id=" + modTeam.Id + "' target='_blank'>" + modTeam.Title + "</a>";
            }
            else
            {
                detaillist = detailbll.Searchorderdetail(Convert.ToInt32(orderid));
                if (detaillist != null)
                {
                    int i = 0;
                    foreach (Maticsoft.Model.orderdetail orderdetail in detaillist)
                    {
                        getResultTeam(orderdetail.Teamid);
                        i++;
                        teamLinks = teamLinks + "<a class='deal-title' href='../team.aspx?id=" + orderdetail.Teamid + "' target='_blank'>" + i + ":";
                        // The team is loaded again to get its title, so a missing team leaves just
                        // the number inside the link.
                        teamLinks = teamLinks + (bllTeam.GetModel(orderdetail.Teamid) == null ? "" : bllTeam.GetModel(orderdetail.Teamid).Title);
                        teamLinks = teamLinks + "</a><br>";
                    }
                }
                else
                {
                    teamLinks = "";
                }
            }
            return teamLinks;
        }

        public void GetOrder()
        {
            int rowNum;
            // The base filter limits orders to the current user's id and leaves out the cancel and
            // refund states.
            string strWhere = "User_id=" + userbll.Getuserid(UserName) + " and State!='cancel' and State!='refund'";
            if (Request["pay"] != null && Request["pay"] != "")
            {
                // Single quotes are removed before pay is added to the filter, so "un'pay" becomes
                // unpay. pay is also passed on to the page links so they keep the filter.
                pay = Request["pay"].ToString().Replace("'", "");
                strWhere = strWhere + " and State='" + pay + "'";
            }
            // SearchOrder is given a page size of 30 and the requested page, and returns the total
            // row count through rowNum.
            orderlist = orderbll.SearchOrder(30, Convert.ToInt32(pagenum), "*", "", strWhere, out rowNum);
            if (orderlist.Count == 0)
            {
                strpage = "对不起，没有相关数据";
            }
            else
            {
                // The pager string is built only when there are at least 30 matching rows. With 25
                // rows strpage is left unset, while exactly 30 still gets a pager.
                if (rowNum >= 30)
                {
                    strpage = orderbll.GetOrderPageStr(rowNum, Convert.ToInt32(pagenum), 30, this.pay);
                }

            }
        }
        /// <summary>
        /// Sets result to whether the team's End_time has passed. If the team is missing, result
        /// keeps its previous value.
        /// </summary>
        public void getResultTeam(int teamId)
        {
            Maticsoft.BLL.Team bllTeam = new Maticsoft.BLL.Team();
            Maticsoft.Model.Team modTeam = bllTeam.GetModel(teamId);
            if (modTeam != null)
            {
                if (modTeam.End_time < DateTime.Now)
                    result = true;
                else
                    result = false;

            }
        }


    }
}
