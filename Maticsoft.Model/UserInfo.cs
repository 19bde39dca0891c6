using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// UserInfo:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class UserInfo
	{
		public UserInfo()
		{}
		#region Model
		public string Address { set; get; }
		public string Auth { set; get; }
		public string Avatar { set; get; }
		public int City_id { set; get; }
		public DateTime Create_time { set; get; }
		public string Email { set; get; }
		public string Enable { set; get; }
		public string Gender { set; get; }
		public int Id { set; get; }
		public string IP { set; get; }
		public string IP_Address { set; get; }
		public string Manager { set; get; }
		public string Mobile { set; get; }
		public decimal Money { set; get; }
		public string Newbie { set; get; }
		public string Password { set; get; }
		public string Qq { set; get; }
		public string Realname { set; get; }
		public string Recode { set; get; }
		public int Score { set; get; }
		public string Secret { set; get; }
		public string Username { set; get; }
		public string Zipcode { set; get; }
		#endregion Model
		/// <summary>
		/// MSN (the admin order dialog shows it; no column or page stores it, so it stays empty)
		/// </summary>
		public string MSN { set; get; }
	}
}
