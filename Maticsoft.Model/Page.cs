using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Page:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Page
	{
		public Page()
		{}
		#region Model
		public string Id { set; get; }
		public string Value { set; get; }
		#endregion Model
	}
}
