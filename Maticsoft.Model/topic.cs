using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// topic:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class topic
	{
		public topic()
		{}
		#region Model
		public string Content { set; get; }
		public DateTime create_time { set; get; }
		public int Head { set; get; }
		public DateTime Last_time { set; get; }
		public int Parent_id { set; get; }
		public int Public_id { set; get; }
		public int Reply_number { set; get; }
		public string Title { set; get; }
		public int User_id { set; get; }
		public int View_number { set; get; }
		public int Id { set; get; }
		#endregion Model
	}
}
