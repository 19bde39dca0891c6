using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Friendlink:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Friendlink
	{
		public Friendlink()
		{}
		#region Model
		public int Id { set; get; }
		public string Title { set; get; }
		public string url { set; get; }
		public string Logo { set; get; }
		public int Sort_order { set; get; }
		#endregion Model
	}
}
