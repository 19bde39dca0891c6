using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// vote_feedback:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class vote_feedback
	{
		public vote_feedback()
		{}
		#region Model
		public DateTime Addtime { set; get; }
		public string Ip { set; get; }
		public int User_id { set; get; }
		public string Username { set; get; }
		public int Id { set; get; }
		#endregion Model
	}
}
