using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// vote_options:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class vote_options
	{
		public vote_options()
		{}
		#region Model
		public int id { set; get; }
		public int is_br { set; get; }
		public int is_input { set; get; }
		public int is_show { set; get; }
		public string name { set; get; }
		public int order { set; get; }
		public int question_id { set; get; }
		#endregion Model
	}
}
