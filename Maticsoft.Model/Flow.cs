using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Flow:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Flow
	{
		public Flow()
		{}
		#region Model
		public string Action { set; get; }
		public int Admin_id { set; get; }
		public DateTime Create_time { set; get; }
		public string Detail { set; get; }
		public string Detail_id { set; get; }
		public string Direction { set; get; }
		public int Id { set; get; }
		public decimal Money { set; get; }
		public int User_id { set; get; }
		#endregion Model
	}
}
