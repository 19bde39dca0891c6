using System;
namespace Maticsoft.Model
{
	/// <summary>
	/// System:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class System
	{
		public System()
		{}
		#region Model
		public string abbreviation { set; get; }
		public string alipayacc { set; get; }
		public string alipaymid { set; get; }
		public string Alipaysec { set; get; }
		public string billmid { set; get; }
		public string billsec { set; get; }
		public string bulletin { set; get; }
		public int Categoods { set; get; }
		public int Catepartner { set; get; }
		public int Cateseconds { set; get; }
		public int cateteam { set; get; }
		public string chinabankmid { set; get; }
		public string chinabanksec { set; get; }
		public int Citypartner { set; get; }
		public int conduser { set; get; }
		public string Couponname { set; get; }
		public int Creditseconds { set; get; }
		public string Currency { set; get; }
		public string Currencyname { set; get; }
		public string Description { set; get; }
		public int Displayfailure { set; get; }
		public string Emaillogo { set; get; }
		public int Emailverify { set; get; }
		public int encodeid { set; get; }
		public string Footlogo { set; get; }
		public string Gobalbulletin { set; get; }
		public int GouwuChe { set; get; }
		public int Guowushu { set; get; }
		public string headlogo { set; get; }
		public string Icp { set; get; }
		public int Id { set; get; }
		public decimal Invitecredit { set; get; }
		public string Jobtime { set; get; }
		public string Kefumsn { set; get; }
		public string kefuqq { set; get; }
		public string KeyWord { set; get; }
		public string mailfrom { set; get; }
		public string mailhost { set; get; }
		public int mailinterval { set; get; }
		public string mailpass { set; get; }
		public string mailport { set; get; }
		public string mailreply { set; get; }
		public bool MailSSL { set; get; }
		public string mailuser { set; get; }
		public int Moneysave { set; get; }
		public int navforum { set; get; }
		public int Navgoods { set; get; }
		public int Navpartner { set; get; }
		public int Navseconds { set; get; }
		public int Needmobile { set; get; }
		public int Needmoretuan { set; get; }
		public int partnerdown { set; get; }
		public string paypalmid { set; get; }
		public string paypalsec { set; get; }
		public string Printlogo { set; get; }
		public string Qqblog { set; get; }
		public int Sideteam { set; get; }
		public string Sinablog { set; get; }
		public string sitename { set; get; }
		public string sitetitle { set; get; }
		public decimal Siteversion { set; get; }
		public string skintheme { set; get; }
		public string smsinterval { set; get; }
		public string smspass { set; get; }
		public int Smssubscribe { set; get; }
		public string smsuser { set; get; }
		public string Statcode { set; get; }
		public string subscribehelpemail { set; get; }
		public string subscribehelpphone { set; get; }
		public int Teamask { set; get; }
		public int teamwhole { set; get; }
		public string tenpaymid { set; get; }
		public string tenpaysec { set; get; }
		public string Title { set; get; }
		public int Trsimple { set; get; }
		public string yeepaymid { set; get; }
		public string yeepaysec { set; get; }
		#endregion Model
	}
}
