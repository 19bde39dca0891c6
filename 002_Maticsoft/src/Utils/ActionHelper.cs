using System;
using System.Collections.Generic;

namespace Utils
{
	/// <summary>
	/// 前台用户和后台管理员的业务操作: 返回空字符串表示成功, 否则为错误信息
	/// </summary>
	public static class ActionHelper
	{
		/// <summary>
		/// 用户提交项目咨询 (Comment 为空, 客服回复后才在前台显示)
		/// </summary>
		/// <param name="teamId">项目ID</param>
		/// <param name="userId">用户ID</param>
		/// <param name="cityId">城市ID</param>
		/// <param name="content">咨询内容</param>
		public static string User_SubmitAsk(int teamId, int userId, int cityId, string content)
		{
			if (content == null || content.Trim().Length == 0) return "咨询内容不能为空";
			Maticsoft.Model.Ask model = new Maticsoft.Model.Ask();
			model.Team_id = teamId;
			model.User_id = userId;
			model.City_id = cityId;
			model.Content = content.Trim();
			model.Create_time = DateTime.Now;
			new Maticsoft.BLL.Ask().Add(model);
			return string.Empty;
		}

		/// <summary>
		/// 管理员把未付款订单更改为已付款(现金支付)。与在线支付走同一流程 Order.Updateorder
		/// (流水、支付记录、订单状态、项目人数、优惠券), 再记下操作员, 流水记为 cash
		/// </summary>
		/// <param name="orderId">订单ID</param>
		/// <param name="adminUserId">操作员ID</param>
		public static string Manager_Cash(int orderId, int adminUserId)
		{
			Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
			Maticsoft.Model.Order order = orderbll.GetModel(orderId);
			if (order == null) return "订单不存在";
			if (order.State == "pay") return "该订单已付款";
			if (order.State != "unpay") return "只有未付款的订单才能更改为已付款";
			if (new Maticsoft.BLL.UserInfo().GetModel(order.User_id) == null) return "下单用户不存在";
			try
			{
				//和去付款时一样生成新的支付单号(项目id as 用户id as 订单id as 时间), 支付方式为现金
				string payId = orderbll.Getorder(order.User_id, order.Team_id, order.Id);
				orderbll.updatebyservice(order.Id.ToString(), "cash", payId, order.Origin);
				//现金付清全部金额, 不动用账户余额
				Maticsoft.BLL.Order.Updateorder(payId, order.Origin.ToString(), "cash");
				order = orderbll.GetModel(orderId);
				if (order == null || order.State != "pay") return "更改为已付款失败";
				order.Admin_id = adminUserId;
				orderbll.Update(order);
				//Updateorder 记的购买流水改为现金支付流水, 并记下操作员
				Maticsoft.BLL.Flow flowbll = new Maticsoft.BLL.Flow();
				foreach (Maticsoft.Model.Flow flow in flowbll.GetModelList("Detail_id='" + payId + "' and Action='buy'"))
				{
					flow.Action = "cash";
					flow.Admin_id = adminUserId;
					flowbll.Update(flow);
				}
			}
			catch (Exception ex)
			{
				return "更改为已付款失败：" + ex.Message;
			}
			return string.Empty;
		}

		/// <summary>
		/// 管理员删除订单 (仅限未付款或已取消的订单), 删除之前恢复订单使用的代金券
		/// </summary>
		/// <param name="orderId">订单ID</param>
		/// <param name="adminUserId">操作员ID</param>
		public static string Manager_DeleteOrder(int orderId, int adminUserId)
		{
			Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
			Maticsoft.Model.Order order = orderbll.GetModel(orderId);
			if (order == null) return "订单不存在";
			if (order.State != "unpay" && order.State != "cancel") return "只能删除未付款或已取消的订单";
			List<int> teamIds = new List<int>();
			if (order.Team_id == 0)
			{
				foreach (Maticsoft.Model.orderdetail detail in new Maticsoft.BLL.orderdetail().Searchorderdetail(order.Id))
					teamIds.Add(detail.Teamid);
			}
			else teamIds.Add(order.Team_id);
			Maticsoft.BLL.Card cardbll = new Maticsoft.BLL.Card();
			foreach (int teamId in teamIds)
			{
				Maticsoft.Model.Card card = cardbll.GetTeamid(teamId, order.Id);
				if (card != null)
				{
					card.Team_id = 0;
					card.Partner_id = 0;
					card.Order_id = 0;
					card.consume = "N";
					cardbll.Update(card);
				}
			}
			orderbll.Delete(orderId);
			return string.Empty;
		}

		/// <summary>
		/// 管理员给已付款订单退款。退款到账户余额: 退还订单金额(扣除已消费的优惠券款)到用户余额,
		/// 记退款流水, 订单状态改为 refund, 项目已购人数减回
		/// </summary>
		/// <param name="orderId">订单ID</param>
		/// <param name="adminUserId">操作员ID</param>
		/// <param name="refund">退款方式</param>
		/// <param name="msg">成功时的提示信息</param>
		public static string Mananger_RefundMent(int orderId, int adminUserId, RefundType refund, out string msg)
		{
			msg = string.Empty;
			if (refund != RefundType.Balance) return "请选择退款方式";
			Maticsoft.BLL.Order orderbll = new Maticsoft.BLL.Order();
			Maticsoft.Model.Order order = orderbll.GetModel(orderId);
			if (order == null) return "订单不存在";
			if (order.State != "pay") return "只有已付款的订单才能退款";
			Maticsoft.BLL.UserInfo userbll = new Maticsoft.BLL.UserInfo();
			Maticsoft.Model.UserInfo user = userbll.GetModel(order.User_id);
			if (user == null) return "下单用户不存在";
			//退款金额与退款订单列表显示的一致: 订单金额减去已消费优惠券的券款
			int consumed = new Maticsoft.BLL.Coupon().GetList("Order_id=" + order.Id + " and Consume='Y'").Tables[0].Rows.Count;
			decimal money = Math.Max(0, order.Origin - order.Price * consumed);
			userbll.Updatemoney(user.Id, user.Money, money);
			Maticsoft.Model.Flow flow = new Maticsoft.Model.Flow();
			flow.User_id = order.User_id;
			flow.Admin_id = adminUserId;
			flow.Detail_id = order.Id.ToString();
			flow.Direction = "income";
			flow.Money = money;
			flow.Action = "refund";
			flow.Create_time = DateTime.Now;
			new Maticsoft.BLL.Flow().Add(flow);
			order.State = "refund";
			order.Refundtype = (int)refund;
			orderbll.Update(order);
			//已购人数减回 (与 Order.UpdateNumber 相反: 按人数的项目减 1, 否则减购买数量)
			if (order.Team_id == 0)
			{
				foreach (Maticsoft.Model.orderdetail detail in new Maticsoft.BLL.orderdetail().Searchorderdetail(order.Id))
					ReduceNumber(detail.Teamid, detail.Num);
			}
			else ReduceNumber(order.Team_id, order.Quantity);
			msg = "订单ID" + order.Id + "退款成功，已退还" + money + "元到用户账户余额";
			return string.Empty;
		}

		/// <summary>
		/// 项目已购人数减回
		/// </summary>
		private static void ReduceNumber(int teamId, int num)
		{
			Maticsoft.BLL.Team teambll = new Maticsoft.BLL.Team();
			Maticsoft.Model.Team team = teambll.GetModel(teamId);
			if (team == null) return;
			team.Now_number = Math.Max(0, team.Now_number - (team.Conduser == "Y" ? 1 : num));
			teambll.Update(team);
		}
	}
}
