/*
 * Cookie-based shopping cart handler for logged-in users. On first load it redirects anonymous
 * visitors to login, then acts on the request values: id adds a team, delid with a valid token
 * removes one, and proid with num changes a quantity and replies with a script that refreshes the
 * shipping fee. Adding runs Judge first, which can redirect away for an unknown team or a repeat
 * purchase of a buy-once team.
 */
using System;
using System.Linq;
using System.Web;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Utils;

namespace Maticsoft.Web.ajax
{
    public partial class car : BasePage
    {
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        public List<Maticsoft.Model.Car> carlist = new List<Maticsoft.Model.Car>();

        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The current URL is saved through SetRefer before the redirect, and the redirect
                // ends the response.
                if (!Page.User.Identity.IsAuthenticated || Page.User.Identity.Name == "")
                {
                    this.SetRefer(Request.Url.AbsoluteUri.ToString());
                    Response.Redirect("~/account/Login.aspx");
                }
                // Adding and deleting both end in a redirect, so at most one of these three
                // branches completes in a request.
                if (Request["id"] != null)
                {
                    AddCar(Request["id"].ToString());
                }
                if (Request["delid"] != null && IsToken)
                {
                    delete(Request["delid"].ToString());
                }
                if (Request["proid"] != null && Request["num"] != null)
                {

                    update(Request["proid"].ToString(), Convert.ToInt32(Request["num"]));
                }
            }
        }
        /// <summary>
        /// 修改数量
        /// </summary>
        /// <param name="teamid"></param>
        /// <param name="num"></param>
        public void update(string teamid, int num)
        {
            // Reloads the team so the cookie entry is rewritten with its current Team_price,
            // Image, Per_number, Farefree and Fare.
            teammodel = teambll.GetModel(Convert.ToInt32(teamid));
            string fee = "fee";
            fee = teammodel.Fare.ToString();

            Utils.CookieCar.UpdateQuantity(teamid, num, "", teammodel.Team_price, teammodel.Image, teammodel.Per_number.ToString(), teammodel.Farefree.ToString(), fee);

            // The reply is a JSON eval command that writes the recomputed fee into the farfee
            // element and then calls the page's toal function.
            Response.Write(WebSiteHelper.GetJson("document.getElementById(\"farfee\").innerHTML=" + GetFarfee(teamid, num, fee) + ";toal();", "eval"));
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="teamid"></param>
        public void delete(string teamid)
        {
            Utils.CookieCar.DeleteProduct(teamid);

            Response.Redirect("../shopcart/show.aspx");
        }

        /// <summary>
        /// 添加购物车
        /// </summary>
        /// <param name="teamid"></param>
        public void AddCar(string teamid)
        {
            // Judge may redirect and end the response, in which case nothing is added.
            Judge(Convert.ToInt32(teamid));

            teammodel = teambll.GetModel(Convert.ToInt32(teamid));
            // Teams with Farefree 0, coupon delivery, a positive Card value or a type other than
            // normal skip the cart and go to the buy page; all other teams are added with quantity
            // 1.
            if (teammodel.Farefree == 0 || teammodel.Delivery == "coupon" || teammodel.Card > 0 || teammodel.Team_type != "normal")
            {
                Response.Redirect("../team/buy.aspx?id=" + teammodel.Id);
            }
            else
            {
                string fee = "";
                fee = teammodel.Fare.ToString();
                Utils.CookieCar.AddProductToCar(teamid, "1", "", teammodel.Team_price, teammodel.Image, teammodel.Per_number.ToString(), teammodel.Farefree.ToString(), fee);

                Response.Redirect("../shopcart/show.aspx");

            }
        }

        /// <summary>
        /// 防止重复购买
        /// </summary>
        /// <param name="teamid"></param>
        public void Judge(int teamid)
        {
            // Counts this user's paid purchases of the team both as order detail lines and as
            // orders that carry team_id; Judge uses the sum of the two.
            int paidDetailCount = Utils.Helper.GetInt(Maticsoft.DBUtility.DbHelperSQL.Query("select count(*) from [orderdetail] inner join [order] on(orderdetail.order_id=[order].id) where [order].user_id=" + ASUser.Id + " and teamid=" + teamid + " and state='pay'").Tables[0].Rows[0][0], 0);
            int paidOrderCount = Utils.Helper.GetInt(Maticsoft.DBUtility.DbHelperSQL.Query("select count(*) from [order] where user_id=" + ASUser.Id + " and team_id=" + teamid + " and state='pay'").Tables[0].Rows[0][0], 0);

            teammodel = teambll.GetModel(teamid);

            if (teammodel == null)
            {
                this.SetError("没有该项目");
                Response.Redirect("/index.aspx");
                Response.End();
            }
            else if (teammodel.Buyonce == "Y")
            {
                // For example, 0 detail lines plus 1 order gives 1, which blocks a buy-once team
                // and redirects to its team page.
                if (paidDetailCount + paidOrderCount > 0)
                {
                    this.SetError("您已经购买过此项目，当前项目只允许购买一次");
                    Response.Redirect("~/team.aspx?id=" + teamid);
                    Response.End();

                }
            }
        }

        /// <summary>
        /// 计算运费
        /// </summary>
        /// <param name="teamid"></param>
        /// <param name="n"></param>
        /// <param name="f"></param>
        /// <returns></returns>
        public decimal GetFarfee(string teamid, int n, string f)
        {
            decimal fee = 0;
            int totalQuantity = 0;
            // Any exception inside is swallowed and the fee reached so far is returned: 0 before
            // fees[0] is read, otherwise that fee.
            try
            {
                carlist = Utils.CookieCar.GetCarData();
                decimal[] fees = new decimal[carlist.Count];
                for (int i = 0; i < carlist.Count; i++)
                {
                    // The entry being changed counts with the passed quantity n and fee f; every
                    // other entry uses its stored Fee.
                    if (carlist[i].Qid == teamid)
                    {
                        totalQuantity += n;
                        fees[i] = decimal.Parse(f);
                    }
                    else
                    {
                        fees[i] = decimal.Parse(carlist[i].Fee);

                        // GetProductInfo returns comma-separated text, and its second field is
                        // read as that entry's quantity.
                        totalQuantity += System.Convert.ToInt32(Utils.CookieCar.GetProductInfo(carlist[i].Qid).Split(',')[1]);
                    }
                }

                // After Utility.sort, the first fee is taken as the cart's fee, and the value
                // GetProid returns for it is read as the quantity at which shipping becomes free.
                fees = Utils.Utility.sort(fees);

                fee = fees[0];

                int free = System.Convert.ToInt32(Utils.CookieCar.GetProid(fee.ToString()));

                // For example, with a threshold of 3, quantities 2 and 1 total 3 and the fee drops
                // to 0, while a total of 2 keeps the first fee.
                if (totalQuantity >= free)
                {
                    fee = 0;
                }
                else
                {
                    fee = fees[0];
                }
            }
            catch (Exception)
            {
            }

            return fee;
        }

    }
}
