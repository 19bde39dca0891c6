using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Mailer:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Mailer
	{
		public Mailer()
		{}
		#region Model
		public int City_id { set; get; }
		public string Email { set; get; }
		public string Secret { set; get; }
		public int Id { set; get; }
		#endregion Model
	}
}
