using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// vote_question:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class vote_question
	{
		public vote_question()
		{}
		#region Model
		public int id { set; get; }
		public int is_show { set; get; }
		public int order { set; get; }
		public string Title { set; get; }
		public string Type { set; get; }
		#endregion Model
	}
}
