using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using Maticsoft.Model;
namespace Maticsoft.BLL
{
	/// <summary>
	/// topic
	/// </summary>
	public class topic
	{
		private readonly Maticsoft.DAL.topic dal=new Maticsoft.DAL.topic();
		public topic()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据, 返回新编号
		/// </summary>
		public int Add(Maticsoft.Model.topic model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int Id)
		{
			
			dal.Delete(Id);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.topic GetModel(int Id)
		{
			
			return dal.GetModel(Id);
		}

		#endregion  BasicMethod
		#region  ExtensionMethod

		/// <summary>
		/// 回复后: 回复数加一, 更新最后回复时间
		/// </summary>
		public void update(int id)
		{
			dal.update(id);
		}

		/// <summary>
		/// 浏览数加一
		/// </summary>
		public void View_update(int id)
		{
			dal.View_update(id);
		}

		/// <summary>
		/// 设置话题置顶 (Head=sec)
		/// </summary>
		public int updatetop(int sec, int id)
		{
			return dal.updatetop(sec, id);
		}

		/// <summary>
		/// 取消话题置顶 (Head=0)
		/// </summary>
		public int deletetop(int id)
		{
			return dal.deletetop(id);
		}

		/// <summary>
		/// 按发帖人、标题和发帖时间取得话题编号
		/// </summary>
		public int Getbbsid(int user_id, string title, DateTime create_time)
		{
			return dal.Getbbsid(user_id, title, create_time);
		}

		/// <summary>
		/// 搜索话题
		/// </summary>
		public List<Maticsoft.Model.topic> Searchtopic(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count)
		{
			return dal.Searchtopic(pageSize, currentPage, fields, orderString, whereString, out count);
		}

		/// <summary>
		/// 搜索话题, tablename 为表或 (子查询) 别名
		/// </summary>
		public List<Maticsoft.Model.topic> Searchtopic1(int pageSize, int currentPage, string fields, string orderString, string whereString, out int count, string tablename)
		{
			return dal.Searchtopic1(pageSize, currentPage, fields, orderString, whereString, out count, tablename);
		}

		/// <summary>
		/// 计算有多少页(讨论区 index 页面)
		/// </summary>
		public string GetBBsPageStr(int count, int pagenum, int acinum)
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
			sbPager.Append("<UL class=paginator>");
			sbPager.Append("<a href='index.aspx?pgnum=1'><<</a>");
			for (int i = firstnum; i <= 11 + firstnum; i++)
			{
				if (i <= pagecount)
				{
					if (i == pagenum) sbPager.Append("<LI class=current><a href='index.aspx?pgnum=" + i + "'><font>" + i + "</font></a></li>");
					else sbPager.Append("<LI><a href='index.aspx?pgnum=" + i + "'>" + i + "</a></li>");
				}
			}
			sbPager.Append("<a href='index.aspx?pgnum=" + pagecount + "'>>></a>");
			sbPager.Append("</ul>");
			return sbPager.ToString();
		}

		/// <summary>
		/// 计算有多少页(话题 topic 页面的回复)
		/// </summary>
		public string GetBBsReplyPageStr(int count, int pagenum, int acinum, int id)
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
			sbPager.Append("<UL class=paginator>");
			sbPager.Append("<a href='topic.aspx?id=" + id + "&pgnum=1'><<</a>");
			for (int i = firstnum; i <= 11 + firstnum; i++)
			{
				if (i <= pagecount)
				{
					if (i == pagenum) sbPager.Append("<LI class=current><a href='topic.aspx?id=" + id + "&pgnum=" + i + "'><font>" + i + "</font></a></li>");
					else sbPager.Append("<LI><a href='topic.aspx?id=" + id + "&pgnum=" + i + "'>" + i + "</a></li>");
				}
			}
			sbPager.Append("<a href='topic.aspx?id=" + id + "&pgnum=" + pagecount + "'>>></a>");
			sbPager.Append("</ul>");
			return sbPager.ToString();
		}

		#endregion  ExtensionMethod
	}
}
