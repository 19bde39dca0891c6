/*
 * Shows the signed-in user's account change history (Flow records), 30 per page. OnLoad sends
 * anonymous visitors to login, checks pgnum into pagenum, then calls GetUserfee. GetUserfee loads
 * the user, the System row keyed by the user's id, and the requested page of flows. GetTeam and
 * Getname turn a team or order id into link HTML or a user name.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Maticsoft.Web.PageIndex;
using Utils;
using DallaVan.Web.UserControls;
using Maticsoft.Web.UserControls;

namespace Maticsoft.Web.credit
{
    /// <summary>
    /// 用户积分管理
    /// </summary>
    public class index : FBasePage
    {
        protected HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected DallaVan.Web.UserControls.MyWebside MyWebside1;
        protected Maticsoft.Web.UserControls.blockcredit blockcredit1;
        protected Maticsoft.Web.UserControls.blockcredittip blockcredittip1;
        protected UserControls_CFooterControl CFooterControl1;

        /// <summary>
        /// Holds either the no-data message or the pager HTML. It stays null when there are results
        /// but fewer than 30.
        /// </summary>
        public string strpage;

        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
        public Maticsoft.BLL.Flow flowbll = new Maticsoft.BLL.Flow();
        public Maticsoft.Model.Flow flowmodel = new Maticsoft.Model.Flow();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public Maticsoft.BLL.Invite invitebll = new Maticsoft.BLL.Invite();
        public Maticsoft.Model.Invite invitemodel = new Maticsoft.Model.Invite();
        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        public List<Maticsoft.Model.Flow> flowlist = new List<Maticsoft.Model.Flow>();
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();

        /// <summary>
        /// Defaults to 1 and is replaced only by a numeric pgnum.
        /// </summary>
        public string pagenum = "1";

        /// <summary>
        /// 页面起始
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Response.Redirect ends the request, so nothing below runs for an anonymous visitor.
            if (!Page.User.Identity.IsAuthenticated || Page.User.Identity.Name == "")
            {
                Response.Redirect("/account/Login.aspx");
            }
            base.OnLoad(e);
            MyWebside1.Select = "credit";
            if (Request["pgnum"] != null)
            {
                if (Utils.Utility.IsNum(Request["pgnum"].ToString()))
                {
                    pagenum = Request["pgnum"].ToString();
                }
                else
                {
                    // A non-numeric pgnum reports an error and keeps page 1.
                    SetError("您输入的参数非法");
                }
            }
            GetUserfee();
        }

        /// <summary>
        /// 获取账户变动明细
        /// </summary>
        public void GetUserfee()
        {
            usermodel = userbll.Getusername(UserName);
           sysmodel= sysbll.GetModel(userbll.Getuserid(UserName));
          
            int recordcount;
            // Fetches 30 rows per page, newest first, for the current user's id. recordcount
            // receives the total across all pages.
            flowlist = flowbll.SearchFlow(30, Convert.ToInt32(pagenum), "*", "Create_time desc", "User_id=" + userbll.Getuserid(UserName), out recordcount); ;
         
            if (flowlist.Count == 0)
            {
                strpage = "对不起，没有相关数据";
                return;
            }
            else
            {
                // The pager is built only when there are at least 30 records. For example, 25
                // records leave strpage null, while 45 records give a pager for 2 pages.
                if (!(recordcount < 30))
                {
                    strpage = flowbll.GetflowPageStr(recordcount, Convert.ToInt32(pagenum), 30);
                }
 
            }
        }

        /// <summary>
        /// 获取订单团购的名称
        /// </summary>
        /// <param name="id">Team的id</param>
        /// <param name="orderid">订单的id</param>
        /// <returns></returns>
        public string GetTeam(string id,string orderid)
        {
            string team="";
            Maticsoft.BLL.Team teambll=new Maticsoft.BLL.Team();
           // Both id and orderid must parse as integers.
           Maticsoft.Model.Team teammodel= teambll.GetModel(Convert.ToInt32(id));
           if (teammodel != null)
           {
               team = "<a href='../team.aspx?id=" + teammodel.Id + "' target=_blank>" + teammodel.Title + "</a>";
           }
           else
           {
               // When no team has this id, every team in the order's details is listed, numbered
               // from 1 and separated by <br>. A detail whose team is gone gets an empty title.
               detaillist = detailbll.Searchorderdetail(Convert.ToInt32(orderid));
               int k=0;
               foreach (var item in detaillist)
               {
                   k++;
                   team = team + "<a href='../team.aspx?id=" + item.Teamid + "' target=_blank>"+k+":"+ (teambll.GetModel(item.Teamid) == null ? "" : teambll.GetModel(item.Teamid).Title) + "</a><br>"; 
               }
           }
           return team;			  
        }

        /// <summary>
        /// 获取登录名
        /// </summary>
        /// <param name="orderid">订单的id</param>
        /// <returns></returns>
        public string Getname(string orderid)
        {
            string username = string.Empty;
            // The user name is returned only when both the order and its user exist; otherwise the
            // result is an empty string.
            if (orderbll.GetOrderid(orderid) != null)
            {
                int userid = orderbll.GetOrderid(orderid).User_id;
                Maticsoft.Model.UserInfo userinfo = userbll.GetModel(userid);
                if (userinfo != null)
                {
                    username = userinfo.Username;
                }                
            }
            return username; 
        }
    }
}
