/*
 * Export page for the marketing section that sends orders as an HTML table the browser saves as an
 * .xls file. A POST must carry the state[], service[] and receive fields. team_id is optional, and
 * "0" or a missing value means every team. xiazai turns these fields, plus the txtstart/txtend
 * dates, into one SQL filter string for Order.GetList. For each order it then writes one table row
 * holding its items, payment details, amounts, express data, buyer account and recipient. An order
 * whose items do not match the team filter is skipped. The field j counts the rows written and
 * numbers them. An input that is missing or empty sets an error and redirects back to the page
 * instead of producing a file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Maticsoft.BLL;
using Maticsoft.Model;

namespace Maticsoft.Web.WebPage
{
    public partial class YingXiao_ShujuXiazai_Team : Maticsoft.Web.MarketBBasePage
    {
        public List<Maticsoft.Model.orderdetail> detaillist = new List<Maticsoft.Model.orderdetail>();
        public Maticsoft.BLL.orderdetail detailbll = new Maticsoft.BLL.orderdetail();
        public Maticsoft.Model.orderdetail orderModel = new Maticsoft.Model.orderdetail();
        public Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
        public Maticsoft.Model.Team teamModel = new Maticsoft.Model.Team();
        /// <summary>
        /// j starts at 0 on each request and is raised only after a row is finished, so skipped
        /// orders leave no gaps in the numbering.
        /// </summary>
        public int j = 0;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HeaderControl1.Select = "yingxiao";
            YingXiao1.Select = "shuju";
            // A GET only renders the selection form.
            if (Request.HttpMethod == "POST")
            {
                if (Request.Form["state[]"] != null
                    && Request.Form["service[]"] != null
                    && Request["receive"] != null)
                {
                    string teamid = "";
                    // A missing or empty team_id becomes "0". Any other value is later read with
                    // int.Parse, so it must be numeric.
                    if (Request.Form["team_id"] != null && Request.Form["team_id"].ToString() != "")
                    {
                        teamid = Request.Form["team_id"].ToString();
                    }
                    else
                    {
                        teamid = "0";
                    }
                    // Checkbox groups arrive joined by commas, for example "pay,unpay".
                    string state = Request.Form["state[]"].ToString();
                    string service = Request.Form["service[]"].ToString();
                    string receive = Request.Form["receive"].ToString();
                    xiazai(teamid, state, service, receive);
                }
                else
                {
                    SetError("-ERR ERR_NO_DATA");
                    // Redirect ends the response here, so no file is sent.
                    Response.Redirect("YingXiao_ShujuXiazai_Team.aspx");
                }
            }
        }

        /// <summary>
        /// @param state 状态 pay已支付 unpay未支付
        /// </summary>
        private void xiazai(string teamid, string state,string service,string receive)
        {
            StringBuilder sb = new StringBuilder();
            if (state == "" || service == "" || receive=="")
            {
                SetError("-ERR ERR_NO_DATA");
                Response.Redirect("YingXiao_ShujuXiazai_Team.aspx");
            }
            else
            {
                sb.Append("<html>");
                sb.Append("<meta http-equiv=content-type content=\"text/html; charset=UTF-8\">");
                sb.Append("<body><table border='1'>");
                sb.Append("<tr>");
                sb.Append("<td>ID</td>");
                sb.Append("<td align='left'>订单号</td>");
                sb.Append("<td>支付号</td>");
                sb.Append("<td>支付方式</td>");
                sb.Append("<td>单价</td>");
                sb.Append("<td>数量</td>");
                sb.Append("<td>运费</td>");
                sb.Append("<td>总金额</td>");
                sb.Append("<td>支付款</td>");
                sb.Append("<td>余额付款</td>");
                sb.Append("<td>支付状态</td>");
                sb.Append("<td>支付日期</td>");
                sb.Append("<td>备注</td>");
                sb.Append("<td>快递信息</td>");
                sb.Append("<td>用户名</td>");
                sb.Append("<td>用户邮箱</td>");
                sb.Append("<td>用户手机</td>");
                sb.Append("<td>收件人</td>");
                sb.Append("<td>手机号码</td>");
                sb.Append("<td>邮政编码</td>");
                sb.Append("<td>送货地址</td>");
                sb.Append("</tr>");

                // Starting with "1=1" lets every later filter simply begin with " and".
                string strWhere = " 1=1  ";
                string[] listState = state.Split(',');
                string strState = "";
                bool hasunpay = false;
                for (int i = 0; i < listState.Length;i++ )
                {
                    // Each value is quoted with its single quotes doubled. For example,
                    // "pay,unpay" becomes 'pay','unpay', and hasunpay is set because unpay is
                    // present.
                    strState = strState + "'" + listState[i].Replace("'", "''") + "',";
                    if (listState[i] == "unpay")
                    {
                        hasunpay = true;
                    }
                }
                // Split always returns at least one item, so there is a trailing comma to remove.
                strState = strState.Substring(0, strState.Length - 1);
                strWhere = strWhere + " and State in ( " + strState + " )";

                // Receive values, traced: a single "0" keeps only orders with Express_id=0, and
                // any other single value keeps Express_id>0. Two values add a filter that accepts
                // both. Three or more leave receive_where empty, so no filter is added. Every
                // branch breaks on the first pass.
                string[] listReceive = receive.Split(',');
                string receive_where = "";
                for (int i = 0; i < listReceive.Length; i++)
                {
                    if (listReceive.Length == 1)
                    {
                        if (listReceive[i] == "0")
                        {
                            receive_where=" and Express_id=0";
                            break;
                        }
                        else
                        {
                            receive_where = " and Express_id>0";
                            break;
                        }
                    }
                    else if (listReceive.Length == 2)
                    {
                        receive_where = " and (Express_id=0 or Express_id>0)";
                        break;
                    }
                }
                strWhere = strWhere + receive_where;
 
                // When unpay is among the chosen states, the service filter is dropped. So
                // "pay,unpay" exports orders of every service.
                if(!hasunpay)
                {
                    string[] listService = service.Split(',');
                    string strService = "";
                    for (int i = 0; i < listService.Length; i++)
                    {
                        strService = strService + "'" + listService[i].Replace("'", "''") + "',";
                    }
                    strService = strService.Substring(0, strService.Length - 1);
                    strWhere = strWhere + " and [Service] in ( " + strService + " )";
                }
                Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
                // The filter compares the first ten characters of Create_time in style 20, which
                // is the yyyy-mm-dd date part, against both bounds inclusively. An empty txtend
                // can match no row.
                string txtstart = (Request["txtstart"] ?? "").Replace("'", "''");
                string txtend = (Request["txtend"] ?? "").Replace("'", "''");
                strWhere = strWhere + @" and (Convert(varchar(10),Create_time,20)>='" + txtstart + @"' and Convert(varchar(10),Create_time,20)<='" + txtend + @"')";

                DataSet ods = orderbll.GetList(strWhere);              
                if (ods.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ods.Tables[0].Rows.Count; i++)
                    {
                        DataRow dr = ods.Tables[0].Rows[i];
                        // A fresh list is built for each order. Orders that have detail rows list
                        // their matching items; orders without detail rows fall back to the
                        // order's own Team_id column.
                        detailbll = new Maticsoft.BLL.orderdetail();
                        detaillist = new List<Maticsoft.Model.orderdetail>();                       
                        detaillist = detailbll.GetModelList("Order_id=" + dr["Id"].ToString());
                       
                        if (detaillist.Count > 0)
                        {
                            int teamNo = 0;
                            StringBuilder sbteam = new StringBuilder();
                            
                            foreach (Maticsoft.Model.orderdetail detail in detaillist)
                            {
                                // With a team filter, only details of that team are listed,
                                // numbered from 1. For example, team 5 and details for teams 3, 5,
                                // 5 give two numbered lines.
                                if (teamid != "0")
                                {
                                    if (int.Parse(teamid) == detail.Teamid)
                                    {
                                        teamNo++;
                                        sbteam.Append(teamNo + "、");

                                        teamModel = teambll.GetModel(detail.Teamid);
                                        if (teamModel != null)
                                        {
                                            sbteam.Append("项目" + teamModel.Id.ToString() + "：" + teamModel.Title);
                                        }
                                        else
                                        {
                                            // A team that cannot be found still gets its number
                                            // and line break, so the cell is not empty.
                                            sbteam.Append("");
                                        }
                                        sbteam.Append("<br>");
                                    }
                                }
                                else
                                {
                                    teamNo++;
                                    sbteam.Append(teamNo + "、");

                                    teamModel = teambll.GetModel(detail.Teamid);
                                    if (teamModel != null)
                                    {
                                        sbteam.Append("项目" + teamModel.Id.ToString() + "：" + teamModel.Title);
                                    }
                                    else
                                    {
                                        sbteam.Append("");
                                    }
                                    sbteam.Append("<br>");
                                }
                            }
                            // No detail matched the team filter, so the whole order is left out
                            // and j does not change.
                            if (sbteam.ToString() == "") { continue; } 
                            sb.Append("<tr>");
                            sb.Append("<td>" + (j+1) + "</td>");
                            sb.Append("<td>");
                            // The order-number cell holds the order id followed by the list of
                            // matched items.
                            sb.Append(dr["ID"].ToString() + "&nbsp;&nbsp;&nbsp;<br>");
                            sb.Append(sbteam);
                            sb.Append("</td>");
                        }
                        else
                        {
                            // In this branch sbteam builds the complete order-number cell. It
                            // stays empty when Team_id differs from the filter, and that order is
                            // then skipped below.
                            StringBuilder sbteam = new StringBuilder();

                            if (teamid != "0")
                            {
                                if (teamid == dr["Team_id"].ToString())
                                {
                                    sbteam.Append("<td>");
                                    sbteam.Append(dr["ID"].ToString());
                                    // int.Parse expects Team_id to be a number.
                                    teamModel = teambll.GetModel(int.Parse(dr["Team_id"].ToString()));
                                    if (teamModel != null)
                                    {
                                        sbteam.Append("&nbsp;项目" + teamModel.Id + ":&nbsp;" + teamModel.Title);
                                    }
                                    sbteam.Append("</td>");
                                }
                            }
                            else
                            {
                                sbteam.Append("<td>");
                                sbteam.Append(dr["ID"].ToString());
                                teamModel = teambll.GetModel(int.Parse(dr["Team_id"].ToString()));
                                if (teamModel != null)
                                {
                                    sbteam.Append("&nbsp;项目" + teamModel.Id + ":&nbsp;" + teamModel.Title);
                                }
                                sbteam.Append("</td>");
                            }
                            if (sbteam.ToString() == "") { continue; } 
                            sb.Append("<tr>");
                            sb.Append("<td>" + (j + 1) + "</td>");
                            sb.Append(sbteam);
                        }
                        // From here on, both branches write the same columns, matching the header
                        // row.
                        sb.Append("<td>" + dr["Pay_id"].ToString() + "</td>");
                                                               
                        // Service codes are turned into display labels. An unknown or empty code
                        // still writes an empty cell, so the columns stay aligned.
                        switch(dr["Service"].ToString())
                        { 
                            case "yeepay":
                                sb.Append("<td>易宝</td>");
                                break;
                            case "alipay":
                                sb.Append("<td>支付宝</td>");
                                break;
                            case "tenpay":
                                sb.Append("<td>财付通</td>");
                                break;
                            case "chinabank":
                                sb.Append("<td>网银在线</td>");
                                break;
                            case "credit":
                                sb.Append("<td>余额付款</td>");
                                break;
                            case "cash":
                                sb.Append("<td>线下支付</td>");
                                break;
                            default:
                                sb.Append("<td></td>");
                                break;
                        }
                        sb.Append("<td>" + dr["Price"].ToString() + "</td>");
                        sb.Append("<td>");
                        sb.Append("购买了" + dr["Quantity"].ToString() + "件");
                        int detailNo = 1;
                        // This second query lists every detail of the order, whatever the team
                        // filter. For example, two details give "(1.… 2.…)" after the total
                        // quantity.
                        detaillist = detailbll.GetModelList("Order_id=" + dr["Id"].ToString());
                        if (detaillist.Count > 0)
                        {
                            sb.Append("(");
                            foreach (Maticsoft.Model.orderdetail detail in detaillist)
                            {
                                sb.Append(detailNo + ".项目" + detail.Teamid + ":购买" + detail.Num + "件&nbsp;");
                                detailNo++;
                            }
                            sb.Append(")");
                        }
                        sb.Append("</td>");
                        sb.Append("<td>" + dr["Fare"].ToString() + "</td>");
                        sb.Append("<td>" + dr["Origin"].ToString() + "</td>");
                        sb.Append("<td>" + dr["Money"].ToString() + "</td>");
                        sb.Append("<td>" + dr["Credit"].ToString() + "</td>");
                        // Only the states pay and unpay get a label cell.
                        if (dr["State"].ToString() == "pay") { sb.Append("<td>已支付</td>"); }
                        if (dr["State"].ToString() == "unpay") { sb.Append("<td>未支付</td>"); }

                        sb.Append("<td>" + dr["Pay_time"].ToString() + "</td>");
                        sb.Append("<td>" + dr["Remark"] + "</td>");

                        Maticsoft.BLL.Category categorybll = new Maticsoft.BLL.Category();
                        string expressname = "";
                        // An Express_id of 0 means no express and gives a blank cell. A nonzero id
                        // is looked up as a Category, and its name is put before Express_no. If no
                        // category is found, the cell is blank.
                        if (int.Parse(dr["Express_id"].ToString()) != 0)
                        {
                            Maticsoft.Model.Category categorymodel = categorybll.GetModel(int.Parse(dr["Express_id"].ToString()));
                            if (categorymodel != null)
                            {
                                expressname = categorymodel.Name + ":";
                                sb.Append("<td>" + expressname + dr["Express_no"] + "</td>");
                            }
                            else
                            {
                                sb.Append("<td>&nbsp;</td>");
                            }
                        }
                        else
                        {
                            sb.Append("<td>&nbsp;</td>");
                        }

                        Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
                        // If the user cannot be found, three empty cells are written so the
                        // recipient columns that follow stay in place.
                        Maticsoft.Model.UserInfo user = userbll.GetModel(int.Parse(dr["User_id"].ToString()));
                        if (user != null)
                        {
                            sb.Append("<td>" + user.Username + "</td>");
                            sb.Append("<td>" + user.Email + "</td>");
                            sb.Append("<td>" + user.Mobile + "</td>");
                        }
                        else
                        {
                            sb.Append("<td></td>");
                            sb.Append("<td></td>");
                            sb.Append("<td></td>");
                        }
                        // The recipient columns are read straight from the order row, not from the
                        // user account.
                        sb.Append("<td>" + dr["Realname"] + "</td>");
                        sb.Append("<td>" + dr["Mobile"] + "</td>");
                        sb.Append("<td>" + dr["Zipcode"] + "</td>");
                        sb.Append("<td>" + dr["Address"] + "</td>");
                        sb.Append("</tr>");
                        j++;
                    }
                }
                // The table is closed even when no order matched, so the file then holds only the
                // header row.
                sb.Append("</table></body></html>");
                Response.ClearHeaders();
                // Clearing the buffered page output first means the download holds only the table.
                Response.Clear();
                Response.Expires = 0;
                Response.Buffer = true;
                Response.AddHeader("Accept-Language", "zh-tw");
                // The file name carries the current date and is URL-encoded as UTF-8. The
                // attachment disposition and the octet-stream type make the browser save the file.
                Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode("team_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls", System.Text.Encoding.UTF8));
                Response.ContentType = "Application/octet-stream";
                Response.Write(sb.ToString());
                // End stops page processing, so the page's own markup is not added after the
                // table.
                Response.End();
            }
            

        }

    }
}
