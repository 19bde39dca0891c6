/*
 * Shows one of the signed-in user's orders for confirmation and, on submit, records how it will be
 * paid before passing it to pay.aspx. OnLoad requires a numeric orderid that belongs to the
 * current user. It sends orders with Team_id 0 to the shopping-cart confirmation page and refuses
 * payment when the team is not in the begin or successbuy state. The order id is kept in the
 * hiorderid hidden field, which GetOrder and ConfirmOrder read back. ConfirmOrder uses the account
 * balance when it covers Origin and otherwise the chosen payment service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;
using Maticsoft.Model;
using Maticsoft.BLL;
using Utils;
using Maticsoft.Common;

namespace Maticsoft.Web.order
{

    /// <summary>
    /// 检查订单
    /// </summary>
    public partial class check : FBasePage
    {
        public string strpage;
        public List<Maticsoft.Model.Order> orderlist = new List<Maticsoft.Model.Order>();
        public Maticsoft.Model.System sysmodel = new Maticsoft.Model.System();
        public Maticsoft.BLL.System sysbll = new Maticsoft.BLL.System();
        public Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();

        public Maticsoft.Model.Team teamodel = new Maticsoft.Model.Team();
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();

        public Maticsoft.Model.Order ordermodel = new Maticsoft.Model.Order();
        public bool falg = false;
        public Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
        public string orderid = "A007";
        public string pagenum = "1";
        public string service = "";
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        //系统信息字段的定义
        public System.Collections.Specialized.NameValueCollection _system = new System.Collections.Specialized.NameValueCollection();
        public SystemConfig sysconfig = new SystemConfig();
        /// <summary>
        /// 页面初始化加载
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _system = sysconfig.GetSystem();
            if (!Page.User.Identity.IsAuthenticated || Page.User.Identity.Name == "")
            {
                Response.Redirect("/account/Login.aspx");
            }
            if (Request["orderid"] != null)
            {
                if (Utils.Utility.IsNum(Request["orderid"].ToString()))
                {
                    hiorderid.Value = Request["orderid"].ToString();
                    ordermodel = orderbll.GetModel(Convert.ToInt32(hiorderid.Value));
                    // An order owned by another user is treated as not found, so its details are
                    // never loaded into the page.
                    if (ordermodel != null && ordermodel.User_id != AsUser.Id) ordermodel = null;
                    if (ordermodel != null)
                    {
                        // An order with Team_id 0 has no single team and is confirmed by the
                        // shopping-cart page instead.
                        if (ordermodel.Team_id == 0||ordermodel.Team_id.ToString()==""||ordermodel.Team_id.ToString()==null)
                        {
                            Response.Redirect("../shopcart/confirmation.aspx?orderid=" + ordermodel.Id + "");
                        }
                        Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
                        Maticsoft.Model.Team teammodel = teambll.GetModel(ordermodel.Team_id);
                        if (teammodel != null)
                        {
                            TeamState state = GetState(teammodel);
                            // Only begin and successbuy allow payment; any other state, such as an
                            // expired or sold-out team, sets an error and sends the user home.
                            if (state != TeamState.begin && state != TeamState.successbuy)
                            {
                                SetError("该项目已过期或已卖光，不能支付！");
                                Response.Redirect("/index.aspx");
                                Response.End();
                                return;
                            } 
                        }

                        
                        // GetOrder reloads the order and refreshes blockcard1 with its id.
                        GetOrder();
                    }
                    else
                    {
                        SetError("订单不存在");
                        // Returning here also skips GetSystem and the submit check, so a post for
                        // a missing order records nothing.
                        return;
                    }
                }
                else
                {
                    SetError("您输入的参数非法");
                    return;
                }
            }
            else
            {
                SetError("参数不正确");
                // Without orderid the user is sent home; the redirect ends the response.
                Response.Redirect("~/index.aspx");
            }
            GetSystem();
            // The submit is recognised by its button caption, so only that button's post runs
            // ConfirmOrder.
            if (Request.Form["btnadd"] == "确认订单，付款")
            {
                //处理表单提交业务逻辑
                if (!IsLogin == true && UserName == "")
                {
                    Response.Redirect("/account/Login.aspx");
                    
                }
                ConfirmOrder();
            }
        }
        public void GetSystem()
        {
            sysmodel = sysbll.GetModel(1);
        }
        public void ConfirmOrder()
        {
            // The user is looked up by name to get the balance, and the order is loaded again from
            // the posted-back hiorderid.
            Maticsoft.Model.UserInfo uinfo = userbll.GetModel(userbll.Getuserid(UserName));
            Maticsoft.Model.Order model = orderbll.GetModel(Convert.ToInt32(hiorderid.Value));
            if (model != null)
            {
                    // With Money 50 and Origin 80 the balance falls short and an outside service
                    // is used; with Money 100 the order is paid as credit.
                    if (uinfo.Money < model.Origin)
                    {
                        // A pd_FrpId value takes precedence and selects yeepay; otherwise paytype
                        // names the service.
                        if (Request["pd_FrpId"] != null)
                        {
                            service = "yeepay";
                        }
                        else if (Request["paytype"] != null)
                        {
                            service = Request["paytype"].ToString();
                        }
                        else
                        {
                            service = "";
                        }
                        if (service == "")
                        {
                            SetError("请您选择支付方式");
                        }
                        else
                        {
                            // updatebyservice receives the order id, the service, Getorder's
                            // result for this user, team and order, and Origin. The redirect
                            // passes pd_FrpId on, as an empty value when none was posted.
                            orderbll.updatebyservice(hiorderid.Value, service, orderbll.Getorder(model.User_id, model.Team_id, Convert.ToInt32(hiorderid.Value)), model.Origin);
                            Response.Redirect("pay.aspx?orderid=" + model.Id + "&pd_FrpId=" + Request["pd_FrpId"]);
                        }
                    }
                    else
                    {
                        service = "credit";
                        // Balance payment records the service as credit and goes to pay.aspx the
                        // same way.
                        orderbll.updatebyservice(hiorderid.Value, service, orderbll.Getorder(model.User_id, model.Team_id, Convert.ToInt32(hiorderid.Value)), model.Origin);
                        Response.Redirect("pay.aspx?orderid=" + hiorderid.Value + "&pd_FrpId=" + Request["pd_FrpId"]);
                    }
            }
            else
            {
                SetError("订单不存在");
            }
        }

        //获得项目
        public string GetTeam(string id, int orderid)
        {
            string strcontent = "";
            // Returns a link to the order's team; when no team has that id, it lists the order's
            // details instead, numbered from 1.
            teamodel = teambll.GetModel(Convert.ToInt32(id));
            if (teamodel != null)
            {
                strcontent = "<a  href='../team.aspx?id=" + teamodel.Id + "' target=_blank>" + teamodel.Title + "</a>";
            }
            else
            {
                detaillist = detailbll.Searchorderdetail(orderid);
                if (detaillist != null)
                {
                    int i = 0;
                    foreach (Maticsoft.Model.orderdetail detail in detaillist)
                    {
                        i++;
                        // Two details produce 1:TitleA and 2:TitleB, each as its own link followed
                        // by <br>; a detail whose team is missing keeps the link with an empty
                        // title.
                        strcontent += "<a href='/team.aspx?id=" + detail.Teamid + "' target=_blank>" + i + ":";
                        strcontent += teambll.GetModel(detail.Teamid) == null ? "" : teambll.GetModel(detail.Teamid).Title;
                        strcontent += "</a><br>";
                    }

                }
                else
                {
                    strcontent = "";
                }

            }
            return strcontent;
        }
        public void GetOrder()
        {
            ordermodel = orderbll.GetModel(Convert.ToInt32(hiorderid.Value));
            // blockcard1 is given the same order id so its view matches ordermodel.
            blockcard1.UpdateView(Convert.ToInt32(hiorderid.Value));
        }

    }
}
