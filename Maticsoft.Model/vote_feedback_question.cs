using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// vote_feedback_question:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class vote_feedback_question
	{
		public vote_feedback_question()
		{}
		#region Model
		public int feedback_id { set; get; }
		public int options_id { set; get; }
		public int question_id { set; get; }
		public int Id { set; get; }
		#endregion Model
	}
}
