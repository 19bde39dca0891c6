using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using Maticsoft.Model;
namespace Maticsoft.BLL
{
	/// <summary>
	/// Coupon
	/// </summary>
	public class Coupon
	{
		private readonly Maticsoft.DAL.Coupon dal=new Maticsoft.DAL.Coupon();
		public Coupon()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.Coupon model)
		{
			dal.Add(model);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Maticsoft.Model.Coupon> GetModelList(string strWhere, params global::System.Data.SqlClient.SqlParameter[] cmdParms)
		{
			DataSet ds = dal.GetList(strWhere, cmdParms);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		private List<Maticsoft.Model.Coupon> DataTableToList(DataTable dt)
		{
			List<Maticsoft.Model.Coupon> modelList = new List<Maticsoft.Model.Coupon>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Maticsoft.Model.Coupon model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = dal.DataRowToModel(dt.Rows[n]);
					if (model != null)
					{
						modelList.Add(model);
					}
				}
			}
			return modelList;
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 搜索优惠券
		/// </summary>
		public List<Maticsoft.Model.Coupon> SearchCoupon(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count)
		{
			return dal.SearchCoupon(pageSize, currentPage, fields, orderString, whereString, out count);
		}
		/// <summary>
		/// 搜索优惠券, 供以 ref 传入总数的调用者使用
		/// </summary>
		public List<Maticsoft.Model.Coupon> SearchCoupon(int pageSize, int currentPage, string fields, string orderString, string whereString, ref int count, bool byRef = true)
		{
			return SearchCoupon(pageSize, currentPage, fields, orderString, whereString, out count);
		}

		/// <summary>
		/// 得到该项目的第一张优惠券, 没有为 null
		/// </summary>
		public Maticsoft.Model.Coupon GetCouponTeamid(int teamid)
		{
			return dal.GetCouponTeamid(teamid);
		}

		/// <summary>
		/// 得到该订单的第一张优惠券, 没有为 null
		/// </summary>
		public Maticsoft.Model.Coupon Getorderid(int orderid)
		{
			return dal.Getorderid(orderid);
		}

		/// <summary>
		/// 修改该项目全部优惠券的过期时间
		/// </summary>
		public void updatetime(int teamid, DateTime expireTime)
		{
			dal.updatetime(teamid, expireTime);
		}

		/// <summary>
		/// 计算有多少页(coupon页面)
		/// </summary>
		public string GetCouponPageStr(int count, int pagenum, int acinum, string consum)
		{
			StringBuilder sbPager = new StringBuilder();
			int pagecount = count / acinum;
			int rem = count % acinum;
			if (rem > 0) pagecount += 1;
			int firstnum = 1;
			if (pagecount > 11)
			{
				if (pagenum > 6) firstnum = pagenum - 5;
			}
			string consumParam = Uri.EscapeDataString(consum ?? "");
			sbPager.Append("<UL class=paginator>");
			sbPager.Append("<a href='index.aspx?pgnum=1&consum=" + consumParam + "'><<</a>");
			for (int i = firstnum; i <= 11 + firstnum; i++)
			{
				if (i <= pagecount)
				{
					if (i == pagenum) sbPager.Append("<LI class=current><a href='index.aspx?pgnum=" + i + "&consum=" + consumParam + "'><font>" + i + "</font></a></li>");
					else sbPager.Append("<LI><a href='index.aspx?pgnum=" + i + "&consum=" + consumParam + "'>" + i + "</a></li>");
				}
			}
			sbPager.Append("<a href='index.aspx?pgnum=" + pagecount + "&consum=" + consumParam + "'>>></a>");
			sbPager.Append("</ul>");
			return sbPager.ToString();
		}

		#endregion  ExtensionMethod
	}
}
