using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Card:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Card
	{
		public Card()
		{}
		#region Model
		public DateTime Begin_time { set; get; }
		public string consume { set; get; }
		public decimal Credit { set; get; }
		public DateTime End_time { set; get; }
		public int Order_id { set; get; }
		public int Partner_id { set; get; }
		public int Team_id { set; get; }
		public string Id { set; get; }
		public string Code { set; get; }
		#endregion Model
	}
}
