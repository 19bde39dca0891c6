using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// Partner:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Partner
	{
		public Partner()
		{}
		#region Model
		public string Address { set; get; }
		public string Bank_name { set; get; }
		public string Bank_no { set; get; }
		public string Bank_user { set; get; }
		public int City_id { set; get; }
		public string Contact { set; get; }
		public int Group_id { set; get; }
		public int Head { set; get; }
		public string Homepage { set; get; }
		public int Id { set; get; }
		public string Image { set; get; }
		public string Image1 { set; get; }
		public string Image2 { set; get; }
		public string Location { set; get; }
		public string Mobile { set; get; }
		public string Open { set; get; }
		public string Other { set; get; }
		public string Password { set; get; }
		public string Phone { set; get; }
		public string Title { set; get; }
		public int User_id { set; get; }
		public string Username { set; get; }
		public DateTime Create_time { set; get; }
		#endregion Model
	}
}
