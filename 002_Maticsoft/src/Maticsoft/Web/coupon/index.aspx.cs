/*
 * Shows the signed-in user's coupons thirty per page. The list is filtered by the consum query
 * value, which defaults to N and is matched against Consume; the value expire instead selects
 * coupons past Expire_time. OnLoad validates pgnum and cleans consum, then Getcoupon fills
 * couponlist and strpage. GetStyle and GetTeam are per-item helpers that return a class attribute
 * and a team title.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Maticsoft.Web.coupon
{
    /// <summary>
    /// 我的优惠券
    /// </summary>
    public partial class index : FBasePage
    {
        public string strpage;
        public List<Maticsoft.Model.Coupon> couponlist = new List<Maticsoft.Model.Coupon>();
        public Maticsoft.BLL.Coupon couponbll = new Maticsoft.BLL.Coupon();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public string pagenum = "1";
        public string consum = "N";

        /// <summary>
        /// 页面初始化加载
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            MyWebside1.Select = "coupon";
            if (!Page.User.Identity.IsAuthenticated || Page.User.Identity.Name == "")
            {
                Response.Redirect("/account/Login.aspx");
            }
            // A non-numeric pgnum leaves pagenum at 1 and only sets an error, so the first page is
            // still shown.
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
            if (Request["consum"] != null)
            {
                // Single quotes are removed because consum is placed between quotes in the where
                // clause built by Getcoupon.
                consum = Request["consum"].ToString().Replace("'", "");
            }
            Getcoupon();
        }

        /// <summary>
        /// 当前选项的样式
        /// </summary>
        public string GetStyle(string s, string style)
        {
            string strstyle = "";
            if (s == style)
            {
                // For example GetStyle("N", consum) returns class='current' when consum is N and
                // an empty string otherwise.
                strstyle = "class='current'";
            }
            return strstyle;
        }

        /// <summary>
        /// 获取优惠券列表
        /// </summary>
        public void Getcoupon()
        {
            int recordCount = 0;
            string strWhere = string.Format(" User_id='{0}' and Consume='{1}'", userbll.Getuserid(UserName), consum);
            // expire drops the Consume test and compares Expire_time with the database's
            // GetDate().
            if (consum == "expire")
            {
                strWhere = "User_id='" + userbll.Getuserid(UserName) + "' and Expire_time<GetDate()";
            }
            couponlist = couponbll.SearchCoupon(30, Convert.ToInt32(pagenum), "*", "Create_time desc", strWhere, ref recordCount);
            if (couponlist.Count == 0)
            {
                strpage = "对不起，没有相关数据";
            }
            else
            {
                // The pager is built only from thirty records up: with 25 records strpage stays
                // null, and with 45 it spans two pages.
                if (recordCount >= 30)
                {
                    strpage = couponbll.GetCouponPageStr(recordCount, Convert.ToInt32(pagenum), 30, consum);
                }
            }
        }

        /// <summary>
        /// 获得项目名称
        /// </summary>
        public string GetTeam(string id)
        {
            string title = "";
            Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
            // Convert.ToInt32 throws on a non-numeric id; a missing team yields an empty title.
            Maticsoft.Model.Team teammodel = teambll.GetModel(Convert.ToInt32(id));
            if (teammodel != null)
            {
                title = teammodel.Title;
            }
            return title;
        }
    }
}
