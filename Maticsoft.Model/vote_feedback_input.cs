using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// vote_feedback_input:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class vote_feedback_input
	{
		public vote_feedback_input()
		{}
		#region Model
		public int feedback_id { set; get; }
		public int options_id { set; get; }
		public string value { set; get; }
		public int Id { set; get; }
		#endregion Model
	}
}
