using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Coupon:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Coupon
	{
		public Coupon()
		{}
		#region Model
		public string Consume { set; get; }
		public DateTime Create_time { set; get; }
		public int Credit { set; get; }
		public DateTime Expire_time { set; get; }
		public string Id { set; get; }
		public int Order_id { set; get; }
		public int Partner_id { set; get; }
		public string Secret { set; get; }
		public int Sms { set; get; }
		public DateTime Sms_time { set; get; }
		public int Team_id { set; get; }
		public string Type { set; get; }
		public int User_id { set; get; }
		public DateTime? Consume_time { set; get; }
		public DateTime? start_time { set; get; }
		#endregion Model
	}
}
