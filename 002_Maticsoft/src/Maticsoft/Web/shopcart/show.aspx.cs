/*
 * Shopping-cart page: it reads the cart from a cookie through CookieCar, works out the shipping
 * fee, lists today's recommended deals in pages, and at checkout turns the cart into an unpaid
 * order with one detail row per item, then redirects to the confirmation page. OnLoad validates
 * pgnum, then calls Search and SearchTodayTeam, and calls AddCar only when the buy2 form value is
 * the checkout button text. carlist, farfee, teamlist and strpage are public so the markup can
 * read them after these calls.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Maticsoft.BLL;
using Maticsoft.Model;
using Utils;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Maticsoft.Web.shopcart
{
    public partial class show : Maticsoft.Web.FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        protected UserControls_CFooterControl CFooterControl1;
        public Model.Team teammodel = new Model.Team();
        public BLL.Team teambll = new BLL.Team();
        public List<Model.Team> teamlist = new List<Model.Team>();
        public List<Car> carlist = new List<Car>();
        public int count = 0;
        public Model.Order ordermodel = new Model.Order();
        public BLL.Order orderbll = new BLL.Order();
        public string pagenum = "1";
        public BLL.orderdetail orderdebll = new BLL.orderdetail();
        public Model.orderdetail orderdemodel = new Model.orderdetail();
        public int farfee = 0;  //免费配送件数
        public int pagecount = 0;
        public string strpage;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetTitle("购物车");
            // A pgnum value that is not numeric keeps the default page 1 and only sets an error
            // message.
            if (Request["pgnum"] != null)
            {

                if (Utils.Utility.IsNum(Request["pgnum"].ToString())) ///////////验证非法字符
    {
        pagenum = Request["pgnum"].ToString();
    }
    else
    {
        SetError("您输入的参数非法");
    }
                
            }
            Search();    /////////////绑定用户购物车
            SearchTodayTeam();  /////////绑定今日推荐团购
            // Checkout runs only when buy2 equals this exact text, so it must match the submitted
            // button value.
            if (Request["buy2"] == "确认无误，去结算")
            {
                AddCar();
            }

           
            
        }


        /// <summary>
        /// 购物车
        /// </summary>
        public void AddCar()
        {

            // Unauthenticated users are sent to login; Response.Redirect(string) ends the request,
            // so the order code below is not reached.
            if (!this.Page.User.Identity.IsAuthenticated || this.Page.User.Identity.Name == "")
            {
                Response.Redirect("/account/Login.aspx");

            }
            bool err = false;
            decimal price = 0;  //总价格
            int quantity = 0; //总件数
            // Totals are summed over every item: items of 10 x 2 and 5 x 1 give price 25 and
            // quantity 3.
            carlist = CookieCar.GetCarData();    //获取团购购物车商品
            if (carlist != null)
            {
                foreach (Car car in carlist)
                {
                    price = price + car.Price * car.Quantity;
                    quantity = quantity + car.Quantity;
                    // A negative quantity in any item sets err, and then no order is saved at all.
                    if (car.Quantity < 0)
                    {
                        err = true;
                    }
                }
                if (err)
                {
                    SetError("友情提示：请输入正确的数字");
                }
                else
                {

                    //保存订单
                    ordermodel.User_id = AsUser.Id;//用户Id
                    ordermodel.State = "unpay";           //订单状态
                    ordermodel.Quantity = quantity;//购物总数量
                    ordermodel.Create_time = DateTime.Now;//创建时间
                    if (CurrentCity != null)
                    {
                        ordermodel.City_id = CurrentCity.Id;   //城市Id
                    }
                    else
                    {
                        ordermodel.City_id = 0;   //城市Id
                    }
                    // GetFarfee reloads the cart and returns 0 once the free-shipping count is
                    // met; Origin is the goods total plus that fee.
                    ordermodel.Fare = GetFarfee();                //邮费
                    ordermodel.Origin = price + ordermodel.Fare; //订单总额
                    ordermodel.Express = "Y";//是否配送

                    ordermodel.Ip_Address = CookieHelper.GetCookieValue("gourl");
                    // Add returns the new order id, which each detail row then references.
                    ordermodel.Id = orderbll.Add(ordermodel);

                    // The same orderdemodel instance is reused for every item, with its fields
                    // overwritten before each Add.
                    foreach (Car car in carlist)
                    {

                        //保存订单详细
                        orderdemodel.Num = car.Quantity;//订单的数量
                        orderdemodel.Teamid = Convert.ToInt32(car.Qid);       //订单团购编号
                        orderdemodel.Teamprice = car.Price;   //订单团购价格
                        orderdemodel.Order_id = ordermodel.Id; //订单编号
                        
                        orderdebll.Add(orderdemodel);
                    }
                    Response.Redirect("confirmation.aspx?orderid=" + ordermodel.Id);
                }
            }
        }

        /// <summary>
        /// 用户购物车
        /// </summary>
        public void Search()
        {
                carlist  = CookieCar.GetCarData();   //获取cookie中的购物车

               GetFarfee();
        }


        /// <summary>
        /// 得到运费额
        /// </summary>
        public decimal GetFarfee()
        {
            // The fee is the top entry after Utility.sort, which is noted as sorting descending,
            // so fees 5, 8 and 3 give 8. CookieCar.GetProid maps that fee to a free-shipping item
            // count stored in farfee, and when the cart's total quantity reaches that count the
            // fee becomes 0.
            decimal fee = 0;
            int count = 0;
            // Any exception, such as an empty or null cart or a fee string that does not parse, is
            // caught, and the method returns whatever fee held at that point, usually 0.
            try
            {

                carlist = CookieCar.GetCarData();    //获取团购购物车商品


                decimal[] feeall = new decimal[carlist.Count];

                for (int i = 0; i < carlist.Count; i++)
                {
                    feeall[i] = decimal.Parse(carlist[i].Fee);
                    count = count + carlist[i].Quantity;

                }

                feeall = Utils.Utility.sort(feeall);      //数组降序
                fee = feeall[0];                         //获取数组第一条数据

                farfee = Convert.ToInt32(CookieCar.GetProid(fee.ToString()));  //获取免费件数

                

                if (count >= farfee)     //满足免费配送条件
                {
                    fee = 0;
                }
                else
                {
                    fee = feeall[0];
                }
            }
            catch (Exception Ex)
            { }

            return fee;

        }



        /// <summary>
        /// Page count kept in ViewState across postbacks; it is 1 when unset.
        /// </summary>
        public int pages
        {
            get
                {
                    if (ViewState["pages"] != null) return Convert.ToInt32(ViewState["pages"].ToString());
                    else return 1;
                }
                set { ViewState["pages"] = value; }
        }

        public string sqlWhere
        {
            get
            {
                // With no stored value, the filter picks normal deals whose begin/end window
                // contains the current time and that either ship goods with a nonzero Farefree and
                // no card, or have a nonzero Max_number already exceeded by Now_number.
                if (ViewState["sqlWhere"] != null) return ViewState["sqlWhere"].ToString();
                else return " Begin_time<='" + System.DateTime.Now.ToString() + "' and End_time>='" + System.DateTime.Now.ToString() + "' and ((Delivery!='coupon' and Farefree!=0 and Card<=0 ) or (Max_number != 0 and Now_number > Max_number)) and Team_type='normal'";
            }
            set
            {
                ViewState["sqlWhere"] = value;
            }
        }

        /// <summary>
        /// 今日推荐团购的绑定
        /// </summary>
        public void SearchTodayTeam()
        {
            // The page size comes from Guowushu when it is nonzero, otherwise 30.
            if (ASSystem.Guowushu != 0 && ASSystem.Guowushu.ToString() != "" && ASSystem.Guowushu.ToString() != null)
            {

                pagecount = ASSystem.Guowushu;
            }
            else
            {
                pagecount = 30;
            }

            int totalCount;
            teamlist = teambll.SearchTodayTeam(pagecount, Convert.ToInt32(pagenum), "*", "sort_order desc,id asc", sqlWhere, out totalCount);

            if (teamlist.Count == 0)
            {
                strpage = "对不起，没有相关数据";
            }
            else
            {

                // Pager markup is built only when the total reaches a full page; otherwise strpage
                // stays null.
                if (totalCount >= pagecount)
                {
                    strpage = GetBBsPageStr(totalCount, Convert.ToInt32(pagenum), pagecount);
                }
            }


        }


        ////////////////分页函数////
        public string GetBBsPageStr(int count, int pagenum, int acinum)
        {
            StringBuilder strPage = new StringBuilder();
            int pages;
            // Ceiling division: 65 deals at 30 per page give 2 full pages plus a remainder, so 3
            // links.
            pages = count / acinum;
            if ((count % acinum) > 0) pages = pages + 1;
            strPage.Append("<UL class=paginator>");
            for (int i = 1; i <= pages; i++)
            {
                if (i == pagenum)
                {
                    strPage.Append("<LI class=current><a href='show.aspx?pgnum=" + i + "'><font>" + i + "</font></a></li>");
                }
                else
                {
                    strPage.Append("<LI><a href='show.aspx?pgnum=" + i + "'>" + i + "</a></li>");
                }
            }
            // The trailing >> link points to #, not to a page.
            strPage.Append("<a href='#'>>></a>");
            strPage.Append("</ul>");
            return strPage.ToString();

        }
        ////////////////分页函数/End////
    }
}
