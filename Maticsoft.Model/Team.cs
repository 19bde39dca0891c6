using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Team:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Team
	{
		public Team()
		{}
		#region Model
		public string Address { set; get; }
		public DateTime Begin_time { set; get; }
		public int Bonus { set; get; }
		public string Buyonce { set; get; }
		public int Card { set; get; }
		public int City_id { set; get; }
		public DateTime? Close_time { set; get; }
		public string Conduser { set; get; }
		public int Credit { set; get; }
		public string Delivery { set; get; }
		public string Detail { set; get; }
		public DateTime End_time { set; get; }
		public DateTime Expire_time { set; get; }
		public string Express { set; get; }
		public int Fare { set; get; }
		public int Farefree { set; get; }
		public string Flv { set; get; }
		public int Group_id { set; get; }
		public int Id { set; get; }
		public string Image { set; get; }
		public string Image1 { set; get; }
		public string Image2 { set; get; }
		public int Manualupdate { set; get; }
		public decimal Market_price { set; get; }
		public int Max_number { set; get; }
		public int Min_number { set; get; }
		public string Mobile { set; get; }
		public string Notice { set; get; }
		public int Now_number { set; get; }
		public int Partner_id { set; get; }
		public int Per_number { set; get; }
		public string Product { set; get; }
		public DateTime? Reach_time { set; get; }
		public int Sort_order { set; get; }
		public string State { set; get; }
		public string Summary { set; get; }
		public string System { set; get; }
		public string Systemreview { set; get; }
		public decimal Team_price { set; get; }
		public string Team_type { set; get; }
		public string Title { set; get; }
		public int User_id { set; get; }
		public string Userreview { set; get; }
		#endregion Model
	}
}
