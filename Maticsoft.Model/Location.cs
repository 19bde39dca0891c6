using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Location:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Location
	{
		public Location()
		{}
		#region Model
		public DateTime Begintime { set; get; }
		public DateTime createdate { set; get; }
		public DateTime Endtime { set; get; }
		public string height { set; get; }
		public int id { set; get; }
		public string image { set; get; }
		public int location { set; get; }
		public string locationname { set; get; }
		public string pageurl { set; get; }
		public int type { set; get; }
		public int visibility { set; get; }
		public string width { set; get; }
		public string decpriction { set; get; }
		#endregion Model
	}
}
