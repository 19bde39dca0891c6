using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Order:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Order
	{
		public Order()
		{}
		#region Model
		public string Address { set; get; }
		public int Admin_id { set; get; }
		public decimal Card { set; get; }
		public string Card_id { set; get; }
		public int City_id { set; get; }
		public DateTime Create_time { set; get; }
		public decimal Credit { set; get; }
		public string Express { set; get; }
		public int Express_id { set; get; }
		public string Express_no { set; get; }
		public string Express_xx { set; get; }
		public decimal Fare { set; get; }
		public int Id { set; get; }
		public string Ip_Address { set; get; }
		public string Mobile { set; get; }
		public decimal Money { set; get; }
		public decimal Origin { set; get; }
		public string Pay_id { set; get; }
		public DateTime? Pay_time { set; get; }
		public decimal Price { set; get; }
		public int Quantity { set; get; }
		public string Realname { set; get; }
		public int Refundtype { set; get; }
		public string Remark { set; get; }
		public string Result { set; get; }
		public string Service { set; get; }
		public string State { set; get; }
		public int Team_id { set; get; }
		public int User_id { set; get; }
		public string Zipcode { set; get; }
		#endregion Model
	}
}
