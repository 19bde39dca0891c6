using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Pay:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Pay
	{
		public Pay()
		{}
		#region Model
		public string Bank { set; get; }
		public DateTime Create_time { set; get; }
		public string Currency { set; get; }
		public string Id { set; get; }
		public decimal Money { set; get; }
		public int Order_id { set; get; }
		public string Service { set; get; }
		#endregion Model
	}
}
