using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Invite:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Invite
	{
		public Invite()
		{}
		#region Model
		public int Admin_id { set; get; }
		public DateTime Buy_time { set; get; }
		public DateTime Create_time { set; get; }
		public int Credit { set; get; }
		public int Id { set; get; }
		public int Other_user_id { set; get; }
		public string Other_user_ip { set; get; }
		public string Pay { set; get; }
		public int Team_id { set; get; }
		public int User_id { set; get; }
		#endregion Model
	}
}
