using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Ask:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Ask
	{
		public Ask()
		{}
		#region Model
		public int City_id { set; get; }
		public string Comment { set; get; }
		public string Content { set; get; }
		public DateTime Create_time { set; get; }
		public int Id { set; get; }
		public int Team_id { set; get; }
		public int User_id { set; get; }
		#endregion Model
	}
}
