/*
 * Runs the order step for a group-buy item. The first GET needs a signed-in user and either a
 * numeric id of the item or an orderid of the user's own order. With an id, Judge sends the user
 * to any unpaid order, refuses items not in a buyable state, and enforces buy-once. Then
 * initPostInfo fills the delivery fields from the user record, and initPage computes fare and
 * totals and writes the item, express and total rows into three literals. On submit,
 * submit_ServerClick reads the item again, recomputes the fare and order origin from the posted
 * quantity, and either updates the given order or inserts a new unpaid one, then redirects to the
 * order check page.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Maticsoft.Web;
using Maticsoft.BLL;
using System.Collections.Specialized;
using Utils;
using Maticsoft.Web.Components;

namespace Maticsoft.Web.team
{
    /// <summary>
    /// Page for buying one item, by team id, or for editing an existing order, by orderid.
    /// </summary>
    public class buy : FBasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected UserControls_CHeaderControl CHeaderControl1;
        /// <summary>
        /// Free-shipping threshold as text; the fare rules compare the quantity against it.
        /// </summary>
        public string strFarefree = "";
        public string strDelivery = "";
        public string strExpress = "";
        public string strPrice = "";
        /// <summary>
        /// Fare applied to the order: the item's Fare or "0", depending on quantity and delivery.
        /// </summary>
        public string strFee = "";
        /// <summary>
        /// Amount stored as the order Origin: goods total plus fare when the fare applies.
        /// </summary>
        public string strOrigin = "";
        public string strTitle = "";//标题
        public string strQuantity = "";
        public string strPer_number = "";
        public string strCurrency = "";//货币单位
        /// <summary>
        /// Goods total only, quantity times team price, without fare.
        /// </summary>
        public string strToTal = "";//总额
        /// <summary>
        /// Balance from the Money column of the user's record, set by initPostInfo.
        /// </summary>
        public string strMoney = "";
        /// <summary>
        /// Quantity from which shipping is free; 0 means the fare is charged at every quantity.
        /// </summary>
        protected int Farefree = 0; //包邮件数
        /// <summary>
        /// The current user's orders for this item, filled by Judge.
        /// </summary>
        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        public Order orderbll = new Order();
        public Maticsoft.Model.Team teammodel = new Maticsoft.Model.Team();
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        /// <summary>
        /// Property name and value pairs of the item, filled by initPage from the loaded team.
        /// </summary>
        protected NameValueCollection teamarr = new NameValueCollection();
        public Maticsoft.Model.UserInfo usermodel = new Maticsoft.Model.UserInfo();
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();

        protected System.Web.UI.WebControls.Literal ltPro;
        protected System.Web.UI.WebControls.Literal ltExpress;
        protected System.Web.UI.WebControls.Literal ltTotal;
        protected System.Web.UI.WebControls.Panel pExpress;
        protected System.Web.UI.HtmlControls.HtmlInputText settingsrealname;
        protected System.Web.UI.HtmlControls.HtmlInputText settingsmobile;
        protected System.Web.UI.HtmlControls.HtmlInputText settingsaddress;
        protected System.Web.UI.HtmlControls.HtmlInputText settingszipcode;
        protected System.Web.UI.HtmlControls.HtmlTextArea txtremark;
        protected UserControls_CFooterControl CFooterControl1;

        /// <summary>
        /// 初始化加载
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack)
            {
                // An anonymous or nameless identity is sent to the login page before any order
                // data is read.
                if (!Page.User.Identity.IsAuthenticated || Page.User.Identity.Name == "")
                {
                    Response.Redirect("~/account/Login.aspx");
                    Response.End();
                    return;
                }
                // Judge runs only when an id is given; an orderid alone goes straight to initPage,
                // which checks ownership itself.
                if (Request["id"] != null)
                {
                    if (!Utility.IsNum(Request["id"].ToString()))
                    {
                        SetError("参数错误！");
                        Response.Redirect("/index.aspx");
                        return;
                    }
                    Judge(Convert.ToInt32(Request["id"].ToString()));
                }
                // initPostInfo runs first, so for an existing order initPage can overwrite the
                // profile values with the ones saved on the order.
                initPostInfo();
                initPage();
            }

        }
        /// <summary>
        /// 判断参加团购的数量。
        /// </summary>
        /// <param name="teamid"></param>
        public void Judge(int teamid)
        {
            // Orders are looked up by the user id found for UserName and by this team id.
            orderlist = orderbll.GetByUserid(userbll.Getuserid(UserName), teamid);
            teammodel = teambll.GetModel(teamid);
            if (teammodel == null)
            {
                SetError("没有该项目");
                Response.Redirect("/index.aspx");
                Response.End();
            }
            else
            {
                int boughtCount = 0;
                bool hasUnpaidOrder = false;
                int orderId = 0;
                // Counts orders until the first unpaid one, then stops. With orders paid, paid,
                // unpay, the count is 2 and the user is sent to the unpaid order. Since an unpaid
                // order always redirects, boughtCount matters only when none is unpaid, and then
                // it equals the total count.
                for (int i = 0; i < orderlist.Count; i++)
                {
                    if (orderlist[i].State == "unpay")
                    {
                        hasUnpaidOrder = true;
                        orderId = orderlist[i].Id;
                        break;
                    }
                    boughtCount++;
                }
                if (hasUnpaidOrder)
                {
                    // Response.Redirect with one argument ends the response, so no state or
                    // buy-once check runs after it.
                    Response.Redirect("~/order/check.aspx?orderid=" + orderId);
                    Response.End();
                }
                TeamState ts = GetState(teammodel);
                // Only the begin and successbuy states allow buying; any other state redirects
                // home.
                if (ts != TeamState.begin && ts != TeamState.successbuy)
                {
                    SetError("该项目不能购买");
                    Response.Redirect("/index.aspx");
                    Response.End();
                }

                // With Buyonce Y, one earlier order, paid or not unpaid, is enough to block
                // another purchase.
                if (teammodel.Buyonce == "Y")
                {
                    if (boughtCount > 0)
                    {
                        SetError("您已经购买过此项目，当前项目只允许购买一次");
                        Response.Redirect("~/team.aspx?id=" + teamid);
                        Response.End();
                        return;
                    }
                }

            }
        }
        /// <summary>
        /// 初始化buy页面
        /// </summary>
        private void initPage()
        {
            string id = "";
            string quantity = "0";
            // On a first GET no quantity is posted, so the page starts at 1.
            if (Request.Form["quantity"] == null || Request.Form["quantity"].ToString() == "")
            {
                quantity = "1";
            }
            else
            {
                quantity = Request.Form["quantity"].ToString();
            }
            StringBuilder strProShow = new StringBuilder();
            if (Request["id"] == null || Request["id"].ToString() == "")
            {
                if (Request["orderid"] != null && Request["orderid"].ToString() != "")
                {
                    if (!Utility.IsNum(Request["orderid"].ToString()))
                    {
                        SetError("参数错误！");
                        Response.Redirect("/index.aspx");
                        return;
                    }
                    Maticsoft.BLL.Order orderBll = new Maticsoft.BLL.Order();
                    Maticsoft.Model.Order model = orderBll.GetModel(int.Parse(Request["orderid"].ToString()));
                    // Only the order's owner may load it; any other user id, or a missing order,
                    // redirects home.
                    if (model != null && model.User_id == AsUser.Id)
                    {
                        quantity = model.Quantity.ToString();
                        id = model.Team_id.ToString();
                        txtremark.Value = model.Remark;
                        settingsmobile.Value = model.Mobile;
                        settingsaddress.Value = model.Address;
                        settingsrealname.Value = model.Realname;
                        settingszipcode.Value = model.Zipcode;
                    }
                    else
                    {
                        SetError("没有该订单！");
                        Response.Redirect("/index.aspx");
                        return;
                    }
                }
                else
                {
                    // Neither id nor orderid: nothing to show, so the user goes home.
                    Response.Redirect("/index.aspx");
                    Response.End();
                    return;
                }

            }
            else
                id = Request["id"].ToString();
            Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team();
            Maticsoft.Model.Team team = bll.GetModel(int.Parse(id));
            if (team == null)
            {
                SetError("没有该项目信息");
                Response.Redirect("/index.aspx");
                Response.End();
            }
            else
            {
                TeamState ts = GetState(team);
                // The state is checked again here, because the orderid path never passed through
                // Judge.
                if (ts != TeamState.begin && ts != TeamState.successbuy)
                {
                    SetError("该项目不能购买");
                    Response.Redirect("/index.aspx");
                    Response.End();
                    return;
                }

                //初始化数据
                strFarefree = team.Farefree.ToString();
                Farefree = team.Farefree;
                strDelivery = team.Delivery;
                this.strExpress = team.Express;
                strPrice = team.Team_price.ToString();
                if (strDelivery == "express")
                {
                    // The express panel is shown only for express delivery.
                    pExpress.Visible = true;
                }
                // Fare rule: below the threshold the fare is charged. At or above it, the fare is
                // charged only for quantity "1" or a threshold of 0. With Farefree 3: quantity 2
                // pays Fare; quantity 3 pays 0. With Farefree 0 the first test is never true, and
                // the 0 test charges the fare at every quantity.
                if (int.Parse(quantity) < int.Parse(strFarefree))
                {
                    // 不满足包邮件数
                    strFee = team.Fare.ToString();
                }
                else
                {
                    if (quantity == "1" || strFarefree == "0")
                    {
                        strFee = team.Fare.ToString();
                    }
                    else
                    {
                        strFee = "0";
                    }
                }
                strPer_number = team.Per_number.ToString();
                strCurrency = this.GetCurrency();
                //初始化团购网数据
                float priceTotal = float.Parse(quantity) * float.Parse(team.Team_price.ToString());

                // Same branches as strFee above, so strOrigin is the goods total plus exactly the
                // strFee chosen there.
                if (int.Parse(quantity) < int.Parse(strFarefree))
                {
                    // 不满足包邮件数
                    strOrigin = (priceTotal + float.Parse(strFee)).ToString();
                }
                else
                {
                    if (quantity == "1" || strFarefree == "0")
                    {
                        strOrigin = (priceTotal + float.Parse(strFee)).ToString();
                    }
                    else
                    {
                        strOrigin = priceTotal.ToString();
                    }
                }

                // strToTal keeps the goods-only amount; the fare is added only in the rendered
                // total row.
                this.strToTal = priceTotal.ToString();
                strPrice = team.Team_price.ToString();

                // Fills teamarr with the item's properties as name and value pairs.
                teamarr = Helper.GetObjectProtery(team);
                strProShow.Append("<tr>");
                strProShow.Append(" <td class=\"deal-buy-desc\">" + team.Title + "</td>");
                strProShow.Append("<td class=\"deal-buy-quantity\">");
                // A per-person limit of 1 makes the quantity box read-only.
                string readonlyAttr = team.Per_number == 1 ? "readonly" : "";
                // The input is named quantity, so its value is what the submit handler reads from
                // the form; ff carries the free-shipping threshold in the markup.
                strProShow.Append(" <input type=\"text\" runat=\"server\" id='deal-buy-quantity-input'   class=\"input-text f-input\" maxlength=\"4\" name=\"quantity\" value=\"" + quantity + "\" ff=\"" + team.Farefree + "\" " + readonlyAttr + " />");
                strProShow.Append("<br /><span style=\"font-size:12px;color:gray;\">");
                // A limit of 0 is shown as a 9999 cap, the same value the submit handler uses for
                // 0.
                if (team.Per_number == 0)
                {
                    strProShow.Append("最多9999件");
                }
                else
                {
                    // The limit is also written to a hidden input with id num.
                    strProShow.Append("最多" + team.Per_number.ToString() + "件" + "<input id=\"num\" type=\"hidden\" value='" + team.Per_number.ToString() + "' />");
                }
                strProShow.Append("</span></td>");
                strProShow.Append("<td class=\"deal-buy-multi\">x</td>");
                strProShow.Append("<td class=\"deal-buy-price\"><span class=\"money\">" + this.GetCurrency() + "</span><span id=\"deal-buy-price\">" + team.Team_price.ToString() + "</span></td>");
                strProShow.Append("<td class=\"deal-buy-equal\">=</td>");
                strProShow.Append("<td class=\"deal-buy-total\"><span class=\"money\">" + this.GetCurrency() + "</span><span id=\"deal-buy-total\">" + priceTotal.ToString() + "</span></td>");
                strProShow.Append("</tr> ");
                ltPro.Text = strProShow.ToString();
                //快递
                string expressFee = "0";
                StringBuilder strExpress = new StringBuilder();
                // Express display fee: like strFee, except that quantity "1" is charged only when
                // the threshold is not 1. So with Farefree 1 and quantity 1, expressFee is 0 while
                // strFee is the fare.
                if (int.Parse(quantity) < int.Parse(strFarefree))
                {// 不满足包邮件数
                    expressFee = team.Fare.ToString();
                }
                else
                {
                    if ((quantity == "1" && strFarefree != "1") || strFarefree == "0")
                    {
                        expressFee = team.Fare.ToString();
                    }
                    else
                    {
                        expressFee = "0";
                    }
                }
                // Express rows are written only for express delivery; otherwise ltExpress gets an
                // empty string.
                if (team.Delivery == "express")
                {
                    strExpress.Append("<tr>");
                    strExpress.Append("<td class=\"deal-buy-desc\">快递</td>");
                    strExpress.Append("<td class=\"deal-buy-quantity\"></td>");
                    strExpress.Append("<td class=\"deal-buy-multi\"></td>");
                    // The v attribute carries strFee while the shown text is expressFee, so the
                    // two can differ as described above.
                    strExpress.Append("<td class=\"deal-buy-price\"><span class=\"money\">" + GetCurrency() + "</span><span id=\"deal-express-price\" v=\"" + strFee + "\">" + expressFee + "</span></td>"); //团购价格
                    strExpress.Append("<td class=\"deal-buy-equal\">=</td>");
                    strExpress.Append("<td class=\"deal-buy-total\"><span class=\"money\">" + GetCurrency() + "</span><span id=\"deal-express-total\" v=\"" + strFee + "\">" + expressFee + "</span></td>");
                    strExpress.Append("</tr>");
                }
                ltExpress.Text = strExpress.ToString();
                //总额
                StringBuilder strToTal = new StringBuilder();
                strToTal.Append("<tr class=\"order-total\">");
                strToTal.Append("<td class=\"deal-buy-desc\"><strong>订单总额：</strong></td>");
                strToTal.Append("<td class=\"deal-buy-quantity\"></td>");
                strToTal.Append("<td class=\"deal-buy-multi\"></td>");
                strToTal.Append("<td class=\"deal-buy-price\"></td>");
                strToTal.Append("<td class=\"deal-buy-equal\">=</td>");
                // Only express delivery adds expressFee to the displayed order total.
                if (team.Delivery == "express")
                {
                    strToTal.Append("<td class=\"deal-buy-total\"><span class=\"money\">" + GetCurrency() + "</span><strong id=\"deal-buy-total-t\">" + (priceTotal + float.Parse(expressFee)).ToString() + "</strong></td>");
                }
                else
                {
                    strToTal.Append("<td class=\"deal-buy-total\"><span class=\"money\">" + GetCurrency() + "</span><strong id=\"deal-buy-total-t\">" + priceTotal.ToString() + "</strong></td>");
                }
                strToTal.Append("</tr>");
                ltTotal.Text = strToTal.ToString();
            }
        }
        private void initPostInfo()
        {
            // On a first GET the caller has already checked sign-in; this branch covers any other
            // call.
            if (!Page.User.Identity.IsAuthenticated)
            {
                Response.Redirect("~/account/Login.aspx");
                Response.End();
            }
            else
            {
                string username = Page.User.Identity.Name;
                Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();
                string strwhere = "";
                // Quotes in the username are doubled before it goes into the filter text.
                strwhere = string.Format(" Username='{0}'", username.Replace("'", "''"));
                DataSet ds = bll.GetList(strwhere);
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Values from the user's first matching row prefill the delivery inputs;
                        // with no row they keep their markup values.
                        settingszipcode.Value = ds.Tables[0].Rows[0]["Zipcode"].ToString();
                        settingsrealname.Value = ds.Tables[0].Rows[0]["Realname"].ToString();
                        settingsmobile.Value = ds.Tables[0].Rows[0]["Mobile"].ToString();
                        settingsaddress.Value = ds.Tables[0].Rows[0]["Address"].ToString();
                        strMoney = ds.Tables[0].Rows[0]["Money"].ToString();
                    }
                }
            }
        }
        /// <summary>
        /// 获取货币单位
        /// </summary>
        /// <returns></returns>
        private string GetCurrency()
        {
            // Each call creates a settings object and queries all system rows again, then reads
            // the Currency column of the first row; empty when there is none.
            string strCurrency = "";
            Maticsoft.BLL.System bll = new Maticsoft.BLL.System();
            DataSet ds = bll.GetList("");
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        strCurrency = ds.Tables[0].Rows[0]["Currency"].ToString();
                    }
                }
            }
            return strCurrency; ;
        }


        /// <summary>
        /// 提交事件处理
        /// </summary>
        protected void submit_ServerClick(object sender, EventArgs e)
        {
            string team_id = "";
            // With an orderid, the order must belong to the current user, and its team id is used;
            // Judge is not called on this path.
            if (Request["orderid"] != null && Request["orderid"].ToString() != "")
            {
                if (!Utility.IsNum(Request["orderid"].ToString()))
                {
                    SetError("参数错误！");
                    Response.Redirect("/index.aspx");
                    return;
                }
                string orderid = Request["orderid"].ToString();
                Maticsoft.BLL.Order orderBll = new Maticsoft.BLL.Order();
                Maticsoft.Model.Order model = orderBll.GetModel(int.Parse(orderid));
                if (model != null && model.User_id == AsUser.Id)
                {
                    team_id = model.Team_id.ToString();
                }
                else
                {
                    SetError("没有该订单！");
                    Response.Redirect("/index.aspx");
                    return;
                }

            }
            else
            {
                if (!Utility.IsNum(Request["id"].ToString()))
                {
                    SetError("参数错误！");
                    Response.Redirect("/index.aspx");
                    return;
                }
                team_id = Request["id"].ToString();
                // With an id, Judge runs again on submit, so unpaid-order, state and buy-once
                // rules also hold for the post.
                Judge(Convert.ToInt32(Request["id"].ToString()));
            }
            Maticsoft.BLL.Team bll = new Maticsoft.BLL.Team();
            Maticsoft.Model.Team team = bll.GetModel(int.Parse(team_id));
            if (team == null)
            {
                SetError("没有该项目信息！");
            }
            else
            {
                //初始化数据
                this.strFarefree = team.Farefree.ToString();
                this.strDelivery = team.Delivery;
                this.strExpress = team.Express;
                this.strPrice = team.Team_price.ToString();
                // strFee starts as the full fare; only the non-express branch resets it to "0".
                this.strFee = team.Fare.ToString();
                // A quantity that is not numeric reloads the same URL with an error, before any
                // parsing.
                if (!Utility.IsNum(Request.Form["quantity"]) || Request.Form["quantity"] == "")
                {
                    SetError("友情提示：请输入正确的数字");
                    Response.Redirect(Request.RawUrl);
                    return;
                }
                float priceTotal = int.Parse(Request.Form["quantity"].ToString()) * float.Parse(team.Team_price.ToString());
                // Express origin: the goods total plus the fare when the quantity is below the
                // threshold, when quantity is "1" and the threshold is not 1, or when the
                // threshold is 0; otherwise goods only. strFee stays at the full fare even when
                // the origin leaves it out, so the stored Fare and Origin can differ.
                if (team.Delivery == "express")
                {
                    if (int.Parse(Request.Form["quantity"].ToString()) < int.Parse(strFarefree))
                    {
                        strOrigin = (priceTotal + team.Fare).ToString();
                    }
                    else
                    {
                        if (Request["quantity"] == "1" && strFarefree != "1")
                        {
                            strOrigin = (priceTotal + team.Fare).ToString();
                        }
                        else
                        {
                            if (strFarefree == "0")
                            {
                                strOrigin = (priceTotal + team.Fare).ToString();
                            }
                            else
                                strOrigin = priceTotal.ToString();
                        }
                    }
                }
                else
                {
                    // Without express delivery, no fare is stored and the origin is goods only.
                    strFee = "0";
                    strOrigin = priceTotal.ToString();
                }

                //新增order入库
                int order_id = 0;
                // A negative quantity only sets the error; no order is written and no redirect
                // follows.
                if (Convert.ToInt32(Request["quantity"]) < 0) SetError("友情提示：请输入正确的数字");
                else
                {
                    if (Request["orderid"] != null && Request["orderid"].ToString() != "")
                    {
                        if (!Utility.IsNum(Request["orderid"].ToString()))
                        {
                            SetError("参数错误！");
                            Response.Redirect("/index.aspx");
                            return;
                        }
                        order_id = int.Parse(Request["orderid"].ToString());
                        // For an existing order, a positive Per_number caps the quantity; 0 means
                        // no cap on this path.
                        if (team.Per_number > 0 && team.Per_number < int.Parse(Request.Form["quantity"].ToString()))
                        {
                            SetError("每人限购数量" + team.Per_number.ToString());
                            Response.Redirect("buy.aspx?orderid=" + order_id);
                            Response.End();
                            return;
                        }
                        // The existing order gets the posted quantity and delivery fields and the
                        // newly computed origin.
                        UpdateOrder(order_id, strOrigin);
                    }
                    else
                    {
                        Maticsoft.BLL.Order orderBll = new Maticsoft.BLL.Order();
                        Maticsoft.Model.Order model = new Maticsoft.Model.Order();
                        model.Address = settingsaddress.Value;
                        model.Quantity = int.Parse(Request.Form["quantity"].ToString());
                        model.Create_time = DateTime.Now;
                        model.Zipcode = settingszipcode.Value;
                        if (strDelivery == "express")
                        {
                            model.Express = "Y";
                        }
                        else
                        {
                            model.Express = "N";
                        }
                        model.Price = decimal.Parse(strPrice);
                        model.Fare = decimal.Parse(strFee);
                        model.Mobile = settingsmobile.Value;
                        model.Origin = decimal.Parse(strOrigin);
                        model.Realname = settingsrealname.Value;
                        string remark = txtremark.Value;
                        // The test is IndexOf > 0, so doubling is skipped when the first backslash
                        // is at position 0: "a\b" becomes "a\\b", but "\a\b" is kept unchanged.
                        if (remark.IndexOf("\\") > 0) remark = remark.Replace("\\", "\\\\");
                        model.Remark = remark;
                        // New orders start as unpay, the state that Judge later uses to send the
                        // user back to this order.
                        model.State = "unpay";
                        model.Team_id = int.Parse(team_id);
                        string username = Page.User.Identity.Name;
                        Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
                        string strwhere = "";
                        strwhere = string.Format(" Username='{0}'", username.Replace("'", "''"));
                        // The user id comes from a lookup by username; with no matching row,
                        // User_id keeps the model's default.
                        System.Data.DataSet ds = userbll.GetList(strwhere);
                        if (ds != null)
                        {
                            if (ds.Tables.Count > 0)
                            {
                                if (ds.Tables[0].Rows.Count > 0)
                                {
                                    model.User_id = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
                                }
                            }
                        }
                        int perUserLimit = 0;//每人限购数量
                        // Per_number 0 is taken as a limit of 9999; any larger quantity is refused
                        // with a redirect back to the buy page.
                        if (team.Per_number == 0)
                        {
                            perUserLimit = 9999;
                        }
                        else
                        {
                            perUserLimit = team.Per_number;
                        }
                        if (perUserLimit<model.Quantity)
                        {
                            SetError("每人限购数量"+perUserLimit.ToString());
                            Response.Redirect("buy.aspx?id="+team_id);
                            Response.End();
                            return;
                        }
                        if (CurrentCity != null)
                        {
                            model.City_id = CurrentCity.Id;
                        }
                        // Ip_Address is filled from the gourl cookie value.
                        model.Ip_Address = CookieHelper.GetCookieValue("gourl");
                        // Add returns the new order id, used in the redirect below.
                        order_id = orderBll.Add(model);//赋值订单id
                    }

                    // Both paths, update and insert, end on the order check page for this order
                    // id.
                    Response.Redirect("~/order/check.aspx?orderid=" + order_id);
                    Response.End();
                }
            }

        }
        /// <summary>
        /// 修改订单
        /// </summary>
        /// <param name="orderid"></param>
        /// <param name="strOrigin"></param>
        private void UpdateOrder(int orderid, string strOrigin)
        {
            // Reads the quantity and delivery inputs again from the form and passes them, with the
            // origin computed by the submit handler, to the order update.
            Maticsoft.BLL.Order bll = new Maticsoft.BLL.Order();
            int Quantity = int.Parse(Request.Form["quantity"].ToString());
            string Remark = txtremark.Value;
            string Realname = settingsrealname.Value;
            string Mobile = settingsmobile.Value;
            string Address = settingsaddress.Value;
            string Zipcode = settingszipcode.Value;
            bll.UpdateOrder(orderid, Quantity, Realname, Mobile, Zipcode, Address, Remark, strOrigin);
        }

    }
}
