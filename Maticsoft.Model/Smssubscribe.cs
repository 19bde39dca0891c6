using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Smssubscribe:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Smssubscribe
	{
		public Smssubscribe()
		{}
		#region Model
		public int City_id { set; get; }
		public string Enable { set; get; }
		public int Id { set; get; }
		public string Mobile { set; get; }
		public string Secret { set; get; }
		#endregion Model
	}
}
