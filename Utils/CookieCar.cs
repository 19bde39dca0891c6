using System;
using System.Collections.Generic;
using System.Globalization;

namespace Utils
{
	/// <summary>
	/// 保存在 Cookie 中的购物车.
	/// 每件商品一条记录, 记录间以 | 分隔, 字段以 , 分隔(字段已转义):
	/// 项目id,数量,名称,单价,图片,限购数量,免运费件数,运费
	/// </summary>
	public class CookieCar
	{
		private const string CookieName = "car";

		/// <summary>
		/// 加入购物车; 已有该商品时数量累加
		/// </summary>
		public static void AddProductToCar(string id, string quantity, string name, decimal price, string image, string perNumber, string farefree, string fee)
		{
			List<string[]> items = Load();
			string[] item = items.Find(x => x[0] == id);
			int num = Helper.GetInt(quantity, 1);
			if (item != null) num += Helper.GetInt(item[1], 0);
			Put(items, id, num, name, price, image, perNumber, farefree, fee);
		}
		/// <summary>
		/// 修改商品数量; 没有该商品时加入
		/// </summary>
		public static void UpdateQuantity(string id, int quantity, string name, decimal price, string image, string perNumber, string farefree, string fee)
		{
			Put(Load(), id, quantity, name, price, image, perNumber, farefree, fee);
		}
		/// <summary>
		/// 删除商品
		/// </summary>
		public static void DeleteProduct(string id)
		{
			List<string[]> items = Load();
			items.RemoveAll(x => x[0] == id);
			Save(items);
		}
		/// <summary>
		/// 清空购物车
		/// </summary>
		public static void ClearCar()
		{
			CookieHelper.SetCookie(CookieName, string.Empty, DateTime.Now.AddDays(-1));
		}
		/// <summary>
		/// 商品记录(逗号分隔, 字段顺序同 AddProductToCar 的参数, [1] 为数量); 没有该商品时返回空串
		/// </summary>
		public static string GetProductInfo(string id)
		{
			string[] item = Load().Find(x => x[0] == id);
			return item == null ? string.Empty : string.Join(",", Array.ConvertAll(item, Uri.EscapeDataString));
		}
		/// <summary>
		/// 运费为 fee 的(第一件)商品的免运费件数; 没有时返回 "0"
		/// </summary>
		public static string GetProid(string fee)
		{
			decimal f = Helper.GetDecimal(fee, -1);
			string[] item = Load().Find(x => Helper.GetDecimal(x[7], -2) == f);
			return item == null ? "0" : Helper.GetInt(item[6], 0).ToString();
		}
		/// <summary>
		/// 购物车中的全部商品
		/// </summary>
		public static List<Maticsoft.Model.Car> GetCarData()
		{
			List<Maticsoft.Model.Car> list = new List<Maticsoft.Model.Car>();
			foreach (string[] item in Load())
			{
				Maticsoft.Model.Car car = new Maticsoft.Model.Car();
				car.Qid = item[0];
				car.Quantity = Helper.GetInt(item[1], 0);
				car.Price = Helper.GetDecimal(item[3], 0);
				car.Fee = item[7];
				list.Add(car);
			}
			return list;
		}

		private static void Put(List<string[]> items, string id, int quantity, string name, decimal price, string image, string perNumber, string farefree, string fee)
		{
			string[] item = new string[] { id, quantity.ToString(), name ?? "", price.ToString(CultureInfo.InvariantCulture), image ?? "", perNumber ?? "", farefree ?? "", fee ?? "" };
			int i = items.FindIndex(x => x[0] == id);
			if (i >= 0) items[i] = item;
			else items.Add(item);
			Save(items);
		}
		private static List<string[]> Load()
		{
			List<string[]> items = new List<string[]>();
			foreach (string record in CookieHelper.GetCookieValue(CookieName).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] f = record.Split(',');
				if (f.Length != 8) continue;
				items.Add(Array.ConvertAll(f, Uri.UnescapeDataString));
			}
			return items;
		}
		private static void Save(List<string[]> items)
		{
			List<string> records = new List<string>();
			foreach (string[] item in items)
			{
				records.Add(string.Join(",", Array.ConvertAll(item, Uri.EscapeDataString)));
			}
			CookieHelper.SetCookie(CookieName, string.Join("|", records.ToArray()), DateTime.Now.AddDays(7));
		}
	}
}
