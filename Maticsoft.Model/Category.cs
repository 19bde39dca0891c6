using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Category:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Category
	{
		public Category()
		{}
		#region Model
		public string Czone { set; get; }
		public string Display { set; get; }
		public string Ename { set; get; }
		public int Id { set; get; }
		public string Letter { set; get; }
		public string Name { set; get; }
		public int Sort_order { set; get; }
		public string Zone { set; get; }
		#endregion Model
	}
}
