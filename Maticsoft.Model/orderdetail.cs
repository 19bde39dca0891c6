using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// orderdetail:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class orderdetail
	{
		public orderdetail()
		{}
		#region Model
		public int Num { set; get; }
		public int Order_id { set; get; }
		public string Result { set; get; }
		public int Teamid { set; get; }
		public decimal Teamprice { set; get; }
		public int Id { set; get; }
		#endregion Model
	}
}
