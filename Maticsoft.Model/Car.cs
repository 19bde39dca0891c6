using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// 购物车中的一件商品(保存在 Cookie 中, 没有数据表)
	/// </summary>
	[Serializable]
	public partial class Car
	{
		public Car()
		{}
		#region Model
		public string Fee { set; get; }
		public decimal Price { set; get; }
		public string Qid { set; get; }
		public int Quantity { set; get; }
		#endregion Model
	}
}
