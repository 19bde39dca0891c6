using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Feedback:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Feedback
	{
		public Feedback()
		{}
		#region Model
		public string Category { set; get; }
		public int City_id { set; get; }
		public string Contact { set; get; }
		public string Content { set; get; }
		public DateTime Create_time { set; get; }
		public int Id { set; get; }
		public string title { set; get; }
		public int User_id { set; get; }
		#endregion Model
	}
}
