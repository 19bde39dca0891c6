using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;//Please add references
namespace Maticsoft.DAL
{
	/// <summary>
	/// 数据访问类:System
	/// </summary>
	public partial class System
	{
		public System()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		return DbHelperSQL.GetMaxID("Id", "[system]");
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from [system]");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)
			};
			parameters[0].Value = Id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Maticsoft.Model.System model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [system](");
			strSql.Append("Id,sitename,sitetitle,abbreviation,Couponname,Currency,Currencyname,Invitecredit,");
			strSql.Append("Sideteam,headlogo,Footlogo,Emaillogo,Printlogo,conduser,partnerdown,kefuqq,");
			strSql.Append("Kefumsn,Icp,Statcode,Navpartner,Navseconds,Navgoods,navforum,Displayfailure,");
			strSql.Append("Teamask,Creditseconds,Smssubscribe,Trsimple,Moneysave,teamwhole,encodeid,cateteam,");
			strSql.Append("Catepartner,Citypartner,Cateseconds,Categoods,Emailverify,Needmobile,Gobalbulletin,bulletin,");
			strSql.Append("alipaymid,Alipaysec,alipayacc,yeepaymid,yeepaysec,chinabankmid,chinabanksec,tenpaymid,");
			strSql.Append("tenpaysec,billmid,billsec,paypalmid,paypalsec,mailhost,mailport,mailuser,");
			strSql.Append("mailpass,mailfrom,mailreply,mailinterval,subscribehelpphone,subscribehelpemail,smsuser,smspass,");
			strSql.Append("smsinterval,skintheme,Siteversion,sinablog,qqblog,mailssl,jobtime,title,");
			strSql.Append("keyword,description,gouwuche,needmoretuan,guowushu)");
			strSql.Append(" values (");
			strSql.Append("@Id,@sitename,@sitetitle,@abbreviation,@Couponname,@Currency,@Currencyname,@Invitecredit,");
			strSql.Append("@Sideteam,@headlogo,@Footlogo,@Emaillogo,@Printlogo,@conduser,@partnerdown,@kefuqq,");
			strSql.Append("@Kefumsn,@Icp,@Statcode,@Navpartner,@Navseconds,@Navgoods,@navforum,@Displayfailure,");
			strSql.Append("@Teamask,@Creditseconds,@Smssubscribe,@Trsimple,@Moneysave,@teamwhole,@encodeid,@cateteam,");
			strSql.Append("@Catepartner,@Citypartner,@Cateseconds,@Categoods,@Emailverify,@Needmobile,@Gobalbulletin,@bulletin,");
			strSql.Append("@alipaymid,@Alipaysec,@alipayacc,@yeepaymid,@yeepaysec,@chinabankmid,@chinabanksec,@tenpaymid,");
			strSql.Append("@tenpaysec,@billmid,@billsec,@paypalmid,@paypalsec,@mailhost,@mailport,@mailuser,");
			strSql.Append("@mailpass,@mailfrom,@mailreply,@mailinterval,@subscribehelpphone,@subscribehelpemail,@smsuser,@smspass,");
			strSql.Append("@smsinterval,@skintheme,@Siteversion,@sinablog,@qqblog,@mailssl,@jobtime,@title,");
			strSql.Append("@keyword,@description,@gouwuche,@needmoretuan,@guowushu)");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4),
					new SqlParameter("@sitename", SqlDbType.NVarChar,255),
					new SqlParameter("@sitetitle", SqlDbType.NVarChar,255),
					new SqlParameter("@abbreviation", SqlDbType.NVarChar,255),
					new SqlParameter("@Couponname", SqlDbType.NVarChar,50),
					new SqlParameter("@Currency", SqlDbType.NVarChar,50),
					new SqlParameter("@Currencyname", SqlDbType.NVarChar,50),
					new SqlParameter("@Invitecredit", SqlDbType.Decimal,9),
					new SqlParameter("@Sideteam", SqlDbType.Int,4),
					new SqlParameter("@headlogo", SqlDbType.NVarChar,255),
					new SqlParameter("@Footlogo", SqlDbType.NVarChar,255),
					new SqlParameter("@Emaillogo", SqlDbType.NVarChar,255),
					new SqlParameter("@Printlogo", SqlDbType.NVarChar,255),
					new SqlParameter("@conduser", SqlDbType.Int,4),
					new SqlParameter("@partnerdown", SqlDbType.Int,4),
					new SqlParameter("@kefuqq", SqlDbType.NVarChar,50),
					new SqlParameter("@Kefumsn", SqlDbType.NVarChar,255),
					new SqlParameter("@Icp", SqlDbType.NVarChar,255),
					new SqlParameter("@Statcode", SqlDbType.NText),
					new SqlParameter("@Navpartner", SqlDbType.Int,4),
					new SqlParameter("@Navseconds", SqlDbType.Int,4),
					new SqlParameter("@Navgoods", SqlDbType.Int,4),
					new SqlParameter("@navforum", SqlDbType.Int,4),
					new SqlParameter("@Displayfailure", SqlDbType.Int,4),
					new SqlParameter("@Teamask", SqlDbType.Int,4),
					new SqlParameter("@Creditseconds", SqlDbType.Int,4),
					new SqlParameter("@Smssubscribe", SqlDbType.Int,4),
					new SqlParameter("@Trsimple", SqlDbType.Int,4),
					new SqlParameter("@Moneysave", SqlDbType.Int,4),
					new SqlParameter("@teamwhole", SqlDbType.Int,4),
					new SqlParameter("@encodeid", SqlDbType.Int,4),
					new SqlParameter("@cateteam", SqlDbType.Int,4),
					new SqlParameter("@Catepartner", SqlDbType.Int,4),
					new SqlParameter("@Citypartner", SqlDbType.Int,4),
					new SqlParameter("@Cateseconds", SqlDbType.Int,4),
					new SqlParameter("@Categoods", SqlDbType.Int,4),
					new SqlParameter("@Emailverify", SqlDbType.Int,4),
					new SqlParameter("@Needmobile", SqlDbType.Int,4),
					new SqlParameter("@Gobalbulletin", SqlDbType.NText),
					new SqlParameter("@bulletin", SqlDbType.NText),
					new SqlParameter("@alipaymid", SqlDbType.NVarChar,255),
					new SqlParameter("@Alipaysec", SqlDbType.NVarChar,255),
					new SqlParameter("@alipayacc", SqlDbType.NVarChar,255),
					new SqlParameter("@yeepaymid", SqlDbType.NVarChar,255),
					new SqlParameter("@yeepaysec", SqlDbType.NVarChar,255),
					new SqlParameter("@chinabankmid", SqlDbType.NVarChar,255),
					new SqlParameter("@chinabanksec", SqlDbType.NVarChar,255),
					new SqlParameter("@tenpaymid", SqlDbType.NVarChar,255),
					new SqlParameter("@tenpaysec", SqlDbType.NVarChar,255),
					new SqlParameter("@billmid", SqlDbType.NVarChar,255),
					new SqlParameter("@billsec", SqlDbType.NVarChar,255),
					new SqlParameter("@paypalmid", SqlDbType.NVarChar,255),
					new SqlParameter("@paypalsec", SqlDbType.NVarChar,255),
					new SqlParameter("@mailhost", SqlDbType.NVarChar,255),
					new SqlParameter("@mailport", SqlDbType.NVarChar,50),
					new SqlParameter("@mailuser", SqlDbType.NVarChar,255),
					new SqlParameter("@mailpass", SqlDbType.NVarChar,255),
					new SqlParameter("@mailfrom", SqlDbType.NVarChar,255),
					new SqlParameter("@mailreply", SqlDbType.NVarChar,255),
					new SqlParameter("@mailinterval", SqlDbType.Int,4),
					new SqlParameter("@subscribehelpphone", SqlDbType.NVarChar,255),
					new SqlParameter("@subscribehelpemail", SqlDbType.NVarChar,255),
					new SqlParameter("@smsuser", SqlDbType.NVarChar,255),
					new SqlParameter("@smspass", SqlDbType.NVarChar,255),
					new SqlParameter("@smsinterval", SqlDbType.NVarChar,50),
					new SqlParameter("@skintheme", SqlDbType.NVarChar,255),
					new SqlParameter("@Siteversion", SqlDbType.Decimal,9),
					new SqlParameter("@sinablog", SqlDbType.NVarChar,255),
					new SqlParameter("@qqblog", SqlDbType.NVarChar,255),
					new SqlParameter("@mailssl", SqlDbType.Bit,1),
					new SqlParameter("@jobtime", SqlDbType.NVarChar,255),
					new SqlParameter("@title", SqlDbType.NVarChar,255),
					new SqlParameter("@keyword", SqlDbType.NText),
					new SqlParameter("@description", SqlDbType.NText),
					new SqlParameter("@gouwuche", SqlDbType.Int,4),
					new SqlParameter("@needmoretuan", SqlDbType.Int,4),
					new SqlParameter("@guowushu", SqlDbType.Int,4)};
			parameters[0].Value = model.Id;
			parameters[1].Value = model.sitename;
			parameters[2].Value = model.sitetitle;
			parameters[3].Value = model.abbreviation;
			parameters[4].Value = model.Couponname;
			parameters[5].Value = model.Currency;
			parameters[6].Value = model.Currencyname;
			parameters[7].Value = model.Invitecredit;
			parameters[8].Value = model.Sideteam;
			parameters[9].Value = model.headlogo;
			parameters[10].Value = model.Footlogo;
			parameters[11].Value = model.Emaillogo;
			parameters[12].Value = model.Printlogo;
			parameters[13].Value = model.conduser;
			parameters[14].Value = model.partnerdown;
			parameters[15].Value = model.kefuqq;
			parameters[16].Value = model.Kefumsn;
			parameters[17].Value = model.Icp;
			parameters[18].Value = model.Statcode;
			parameters[19].Value = model.Navpartner;
			parameters[20].Value = model.Navseconds;
			parameters[21].Value = model.Navgoods;
			parameters[22].Value = model.navforum;
			parameters[23].Value = model.Displayfailure;
			parameters[24].Value = model.Teamask;
			parameters[25].Value = model.Creditseconds;
			parameters[26].Value = model.Smssubscribe;
			parameters[27].Value = model.Trsimple;
			parameters[28].Value = model.Moneysave;
			parameters[29].Value = model.teamwhole;
			parameters[30].Value = model.encodeid;
			parameters[31].Value = model.cateteam;
			parameters[32].Value = model.Catepartner;
			parameters[33].Value = model.Citypartner;
			parameters[34].Value = model.Cateseconds;
			parameters[35].Value = model.Categoods;
			parameters[36].Value = model.Emailverify;
			parameters[37].Value = model.Needmobile;
			parameters[38].Value = model.Gobalbulletin;
			parameters[39].Value = model.bulletin;
			parameters[40].Value = model.alipaymid;
			parameters[41].Value = model.Alipaysec;
			parameters[42].Value = model.alipayacc;
			parameters[43].Value = model.yeepaymid;
			parameters[44].Value = model.yeepaysec;
			parameters[45].Value = model.chinabankmid;
			parameters[46].Value = model.chinabanksec;
			parameters[47].Value = model.tenpaymid;
			parameters[48].Value = model.tenpaysec;
			parameters[49].Value = model.billmid;
			parameters[50].Value = model.billsec;
			parameters[51].Value = model.paypalmid;
			parameters[52].Value = model.paypalsec;
			parameters[53].Value = model.mailhost;
			parameters[54].Value = model.mailport;
			parameters[55].Value = model.mailuser;
			parameters[56].Value = model.mailpass;
			parameters[57].Value = model.mailfrom;
			parameters[58].Value = model.mailreply;
			parameters[59].Value = model.mailinterval;
			parameters[60].Value = model.subscribehelpphone;
			parameters[61].Value = model.subscribehelpemail;
			parameters[62].Value = model.smsuser;
			parameters[63].Value = model.smspass;
			parameters[64].Value = model.smsinterval;
			parameters[65].Value = model.skintheme;
			parameters[66].Value = model.Siteversion;
			parameters[67].Value = model.Sinablog;
			parameters[68].Value = model.Qqblog;
			parameters[69].Value = model.MailSSL;
			parameters[70].Value = model.Jobtime;
			parameters[71].Value = model.Title;
			parameters[72].Value = model.KeyWord;
			parameters[73].Value = model.Description;
			parameters[74].Value = model.GouwuChe;
			parameters[75].Value = model.Needmoretuan;
			parameters[76].Value = model.Guowushu;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Maticsoft.Model.System model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [system] set ");
			strSql.Append("sitename=@sitename,");
			strSql.Append("sitetitle=@sitetitle,");
			strSql.Append("abbreviation=@abbreviation,");
			strSql.Append("Couponname=@Couponname,");
			strSql.Append("Currency=@Currency,");
			strSql.Append("Currencyname=@Currencyname,");
			strSql.Append("Invitecredit=@Invitecredit,");
			strSql.Append("Sideteam=@Sideteam,");
			strSql.Append("headlogo=@headlogo,");
			strSql.Append("Footlogo=@Footlogo,");
			strSql.Append("Emaillogo=@Emaillogo,");
			strSql.Append("Printlogo=@Printlogo,");
			strSql.Append("conduser=@conduser,");
			strSql.Append("partnerdown=@partnerdown,");
			strSql.Append("kefuqq=@kefuqq,");
			strSql.Append("Kefumsn=@Kefumsn,");
			strSql.Append("Icp=@Icp,");
			strSql.Append("Statcode=@Statcode,");
			strSql.Append("Navpartner=@Navpartner,");
			strSql.Append("Navseconds=@Navseconds,");
			strSql.Append("Navgoods=@Navgoods,");
			strSql.Append("navforum=@navforum,");
			strSql.Append("Displayfailure=@Displayfailure,");
			strSql.Append("Teamask=@Teamask,");
			strSql.Append("Creditseconds=@Creditseconds,");
			strSql.Append("Smssubscribe=@Smssubscribe,");
			strSql.Append("Trsimple=@Trsimple,");
			strSql.Append("Moneysave=@Moneysave,");
			strSql.Append("teamwhole=@teamwhole,");
			strSql.Append("encodeid=@encodeid,");
			strSql.Append("cateteam=@cateteam,");
			strSql.Append("Catepartner=@Catepartner,");
			strSql.Append("Citypartner=@Citypartner,");
			strSql.Append("Cateseconds=@Cateseconds,");
			strSql.Append("Categoods=@Categoods,");
			strSql.Append("Emailverify=@Emailverify,");
			strSql.Append("Needmobile=@Needmobile,");
			strSql.Append("Gobalbulletin=@Gobalbulletin,");
			strSql.Append("bulletin=@bulletin,");
			strSql.Append("alipaymid=@alipaymid,");
			strSql.Append("Alipaysec=@Alipaysec,");
			strSql.Append("alipayacc=@alipayacc,");
			strSql.Append("yeepaymid=@yeepaymid,");
			strSql.Append("yeepaysec=@yeepaysec,");
			strSql.Append("chinabankmid=@chinabankmid,");
			strSql.Append("chinabanksec=@chinabanksec,");
			strSql.Append("tenpaymid=@tenpaymid,");
			strSql.Append("tenpaysec=@tenpaysec,");
			strSql.Append("billmid=@billmid,");
			strSql.Append("billsec=@billsec,");
			strSql.Append("paypalmid=@paypalmid,");
			strSql.Append("paypalsec=@paypalsec,");
			strSql.Append("mailhost=@mailhost,");
			strSql.Append("mailport=@mailport,");
			strSql.Append("mailuser=@mailuser,");
			strSql.Append("mailpass=@mailpass,");
			strSql.Append("mailfrom=@mailfrom,");
			strSql.Append("mailreply=@mailreply,");
			strSql.Append("mailinterval=@mailinterval,");
			strSql.Append("subscribehelpphone=@subscribehelpphone,");
			strSql.Append("subscribehelpemail=@subscribehelpemail,");
			strSql.Append("smsuser=@smsuser,");
			strSql.Append("smspass=@smspass,");
			strSql.Append("smsinterval=@smsinterval,");
			strSql.Append("skintheme=@skintheme,");
			strSql.Append("Siteversion=@Siteversion,");
			strSql.Append("sinablog=@sinablog,");
			strSql.Append("qqblog=@qqblog,");
			strSql.Append("mailssl=@mailssl,");
			strSql.Append("jobtime=@jobtime,");
			strSql.Append("title=@title,");
			strSql.Append("keyword=@keyword,");
			strSql.Append("description=@description,");
			strSql.Append("gouwuche=@gouwuche,");
			strSql.Append("needmoretuan=@needmoretuan,");
			strSql.Append("guowushu=@guowushu");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@sitename", SqlDbType.NVarChar,255),
					new SqlParameter("@sitetitle", SqlDbType.NVarChar,255),
					new SqlParameter("@abbreviation", SqlDbType.NVarChar,255),
					new SqlParameter("@Couponname", SqlDbType.NVarChar,50),
					new SqlParameter("@Currency", SqlDbType.NVarChar,50),
					new SqlParameter("@Currencyname", SqlDbType.NVarChar,50),
					new SqlParameter("@Invitecredit", SqlDbType.Decimal,9),
					new SqlParameter("@Sideteam", SqlDbType.Int,4),
					new SqlParameter("@headlogo", SqlDbType.NVarChar,255),
					new SqlParameter("@Footlogo", SqlDbType.NVarChar,255),
					new SqlParameter("@Emaillogo", SqlDbType.NVarChar,255),
					new SqlParameter("@Printlogo", SqlDbType.NVarChar,255),
					new SqlParameter("@conduser", SqlDbType.Int,4),
					new SqlParameter("@partnerdown", SqlDbType.Int,4),
					new SqlParameter("@kefuqq", SqlDbType.NVarChar,50),
					new SqlParameter("@Kefumsn", SqlDbType.NVarChar,255),
					new SqlParameter("@Icp", SqlDbType.NVarChar,255),
					new SqlParameter("@Statcode", SqlDbType.NText),
					new SqlParameter("@Navpartner", SqlDbType.Int,4),
					new SqlParameter("@Navseconds", SqlDbType.Int,4),
					new SqlParameter("@Navgoods", SqlDbType.Int,4),
					new SqlParameter("@navforum", SqlDbType.Int,4),
					new SqlParameter("@Displayfailure", SqlDbType.Int,4),
					new SqlParameter("@Teamask", SqlDbType.Int,4),
					new SqlParameter("@Creditseconds", SqlDbType.Int,4),
					new SqlParameter("@Smssubscribe", SqlDbType.Int,4),
					new SqlParameter("@Trsimple", SqlDbType.Int,4),
					new SqlParameter("@Moneysave", SqlDbType.Int,4),
					new SqlParameter("@teamwhole", SqlDbType.Int,4),
					new SqlParameter("@encodeid", SqlDbType.Int,4),
					new SqlParameter("@cateteam", SqlDbType.Int,4),
					new SqlParameter("@Catepartner", SqlDbType.Int,4),
					new SqlParameter("@Citypartner", SqlDbType.Int,4),
					new SqlParameter("@Cateseconds", SqlDbType.Int,4),
					new SqlParameter("@Categoods", SqlDbType.Int,4),
					new SqlParameter("@Emailverify", SqlDbType.Int,4),
					new SqlParameter("@Needmobile", SqlDbType.Int,4),
					new SqlParameter("@Gobalbulletin", SqlDbType.NText),
					new SqlParameter("@bulletin", SqlDbType.NText),
					new SqlParameter("@alipaymid", SqlDbType.NVarChar,255),
					new SqlParameter("@Alipaysec", SqlDbType.NVarChar,255),
					new SqlParameter("@alipayacc", SqlDbType.NVarChar,255),
					new SqlParameter("@yeepaymid", SqlDbType.NVarChar,255),
					new SqlParameter("@yeepaysec", SqlDbType.NVarChar,255),
					new SqlParameter("@chinabankmid", SqlDbType.NVarChar,255),
					new SqlParameter("@chinabanksec", SqlDbType.NVarChar,255),
					new SqlParameter("@tenpaymid", SqlDbType.NVarChar,255),
					new SqlParameter("@tenpaysec", SqlDbType.NVarChar,255),
					new SqlParameter("@billmid", SqlDbType.NVarChar,255),
					new SqlParameter("@billsec", SqlDbType.NVarChar,255),
					new SqlParameter("@paypalmid", SqlDbType.NVarChar,255),
					new SqlParameter("@paypalsec", SqlDbType.NVarChar,255),
					new SqlParameter("@mailhost", SqlDbType.NVarChar,255),
					new SqlParameter("@mailport", SqlDbType.NVarChar,50),
					new SqlParameter("@mailuser", SqlDbType.NVarChar,255),
					new SqlParameter("@mailpass", SqlDbType.NVarChar,255),
					new SqlParameter("@mailfrom", SqlDbType.NVarChar,255),
					new SqlParameter("@mailreply", SqlDbType.NVarChar,255),
					new SqlParameter("@mailinterval", SqlDbType.Int,4),
					new SqlParameter("@subscribehelpphone", SqlDbType.NVarChar,255),
					new SqlParameter("@subscribehelpemail", SqlDbType.NVarChar,255),
					new SqlParameter("@smsuser", SqlDbType.NVarChar,255),
					new SqlParameter("@smspass", SqlDbType.NVarChar,255),
					new SqlParameter("@smsinterval", SqlDbType.NVarChar,50),
					new SqlParameter("@skintheme", SqlDbType.NVarChar,255),
					new SqlParameter("@Siteversion", SqlDbType.Decimal,9),
					new SqlParameter("@sinablog", SqlDbType.NVarChar,255),
					new SqlParameter("@qqblog", SqlDbType.NVarChar,255),
					new SqlParameter("@mailssl", SqlDbType.Bit,1),
					new SqlParameter("@jobtime", SqlDbType.NVarChar,255),
					new SqlParameter("@title", SqlDbType.NVarChar,255),
					new SqlParameter("@keyword", SqlDbType.NText),
					new SqlParameter("@description", SqlDbType.NText),
					new SqlParameter("@gouwuche", SqlDbType.Int,4),
					new SqlParameter("@needmoretuan", SqlDbType.Int,4),
					new SqlParameter("@guowushu", SqlDbType.Int,4),
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = model.sitename;
			parameters[1].Value = model.sitetitle;
			parameters[2].Value = model.abbreviation;
			parameters[3].Value = model.Couponname;
			parameters[4].Value = model.Currency;
			parameters[5].Value = model.Currencyname;
			parameters[6].Value = model.Invitecredit;
			parameters[7].Value = model.Sideteam;
			parameters[8].Value = model.headlogo;
			parameters[9].Value = model.Footlogo;
			parameters[10].Value = model.Emaillogo;
			parameters[11].Value = model.Printlogo;
			parameters[12].Value = model.conduser;
			parameters[13].Value = model.partnerdown;
			parameters[14].Value = model.kefuqq;
			parameters[15].Value = model.Kefumsn;
			parameters[16].Value = model.Icp;
			parameters[17].Value = model.Statcode;
			parameters[18].Value = model.Navpartner;
			parameters[19].Value = model.Navseconds;
			parameters[20].Value = model.Navgoods;
			parameters[21].Value = model.navforum;
			parameters[22].Value = model.Displayfailure;
			parameters[23].Value = model.Teamask;
			parameters[24].Value = model.Creditseconds;
			parameters[25].Value = model.Smssubscribe;
			parameters[26].Value = model.Trsimple;
			parameters[27].Value = model.Moneysave;
			parameters[28].Value = model.teamwhole;
			parameters[29].Value = model.encodeid;
			parameters[30].Value = model.cateteam;
			parameters[31].Value = model.Catepartner;
			parameters[32].Value = model.Citypartner;
			parameters[33].Value = model.Cateseconds;
			parameters[34].Value = model.Categoods;
			parameters[35].Value = model.Emailverify;
			parameters[36].Value = model.Needmobile;
			parameters[37].Value = model.Gobalbulletin;
			parameters[38].Value = model.bulletin;
			parameters[39].Value = model.alipaymid;
			parameters[40].Value = model.Alipaysec;
			parameters[41].Value = model.alipayacc;
			parameters[42].Value = model.yeepaymid;
			parameters[43].Value = model.yeepaysec;
			parameters[44].Value = model.chinabankmid;
			parameters[45].Value = model.chinabanksec;
			parameters[46].Value = model.tenpaymid;
			parameters[47].Value = model.tenpaysec;
			parameters[48].Value = model.billmid;
			parameters[49].Value = model.billsec;
			parameters[50].Value = model.paypalmid;
			parameters[51].Value = model.paypalsec;
			parameters[52].Value = model.mailhost;
			parameters[53].Value = model.mailport;
			parameters[54].Value = model.mailuser;
			parameters[55].Value = model.mailpass;
			parameters[56].Value = model.mailfrom;
			parameters[57].Value = model.mailreply;
			parameters[58].Value = model.mailinterval;
			parameters[59].Value = model.subscribehelpphone;
			parameters[60].Value = model.subscribehelpemail;
			parameters[61].Value = model.smsuser;
			parameters[62].Value = model.smspass;
			parameters[63].Value = model.smsinterval;
			parameters[64].Value = model.skintheme;
			parameters[65].Value = model.Siteversion;
			parameters[66].Value = model.Sinablog;
			parameters[67].Value = model.Qqblog;
			parameters[68].Value = model.MailSSL;
			parameters[69].Value = model.Jobtime;
			parameters[70].Value = model.Title;
			parameters[71].Value = model.KeyWord;
			parameters[72].Value = model.Description;
			parameters[73].Value = model.GouwuChe;
			parameters[74].Value = model.Needmoretuan;
			parameters[75].Value = model.Guowushu;
			parameters[76].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from [system] ");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)
			};
			parameters[0].Value = Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters) > 0;
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.System GetModel(int Id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from [system] ");
			strSql.Append(" where Id=@Id");
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)
			};
			parameters[0].Value = Id;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataRowToModel(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Maticsoft.Model.System DataRowToModel(DataRow row)
		{
			Maticsoft.Model.System model=new Maticsoft.Model.System();
			if (row != null)
			{
				if(row["Id"].ToString()!="")
				{
					model.Id=int.Parse(row["Id"].ToString());
				}
				model.sitename=row["sitename"].ToString();
				model.sitetitle=row["sitetitle"].ToString();
				model.abbreviation=row["abbreviation"].ToString();
				model.Couponname=row["Couponname"].ToString();
				model.Currency=row["Currency"].ToString();
				model.Currencyname=row["Currencyname"].ToString();
				if(row["Invitecredit"].ToString()!="")
				{
					model.Invitecredit=decimal.Parse(row["Invitecredit"].ToString());
				}
				if(row["Sideteam"].ToString()!="")
				{
					model.Sideteam=int.Parse(row["Sideteam"].ToString());
				}
				model.headlogo=row["headlogo"].ToString();
				model.Footlogo=row["Footlogo"].ToString();
				model.Emaillogo=row["Emaillogo"].ToString();
				model.Printlogo=row["Printlogo"].ToString();
				if(row["conduser"].ToString()!="")
				{
					model.conduser=int.Parse(row["conduser"].ToString());
				}
				if(row["partnerdown"].ToString()!="")
				{
					model.partnerdown=int.Parse(row["partnerdown"].ToString());
				}
				model.kefuqq=row["kefuqq"].ToString();
				model.Kefumsn=row["Kefumsn"].ToString();
				model.Icp=row["Icp"].ToString();
				model.Statcode=row["Statcode"].ToString();
				if(row["Navpartner"].ToString()!="")
				{
					model.Navpartner=int.Parse(row["Navpartner"].ToString());
				}
				if(row["Navseconds"].ToString()!="")
				{
					model.Navseconds=int.Parse(row["Navseconds"].ToString());
				}
				if(row["Navgoods"].ToString()!="")
				{
					model.Navgoods=int.Parse(row["Navgoods"].ToString());
				}
				if(row["navforum"].ToString()!="")
				{
					model.navforum=int.Parse(row["navforum"].ToString());
				}
				if(row["Displayfailure"].ToString()!="")
				{
					model.Displayfailure=int.Parse(row["Displayfailure"].ToString());
				}
				if(row["Teamask"].ToString()!="")
				{
					model.Teamask=int.Parse(row["Teamask"].ToString());
				}
				if(row["Creditseconds"].ToString()!="")
				{
					model.Creditseconds=int.Parse(row["Creditseconds"].ToString());
				}
				if(row["Smssubscribe"].ToString()!="")
				{
					model.Smssubscribe=int.Parse(row["Smssubscribe"].ToString());
				}
				if(row["Trsimple"].ToString()!="")
				{
					model.Trsimple=int.Parse(row["Trsimple"].ToString());
				}
				if(row["Moneysave"].ToString()!="")
				{
					model.Moneysave=int.Parse(row["Moneysave"].ToString());
				}
				if(row["teamwhole"].ToString()!="")
				{
					model.teamwhole=int.Parse(row["teamwhole"].ToString());
				}
				if(row["encodeid"].ToString()!="")
				{
					model.encodeid=int.Parse(row["encodeid"].ToString());
				}
				if(row["cateteam"].ToString()!="")
				{
					model.cateteam=int.Parse(row["cateteam"].ToString());
				}
				if(row["Catepartner"].ToString()!="")
				{
					model.Catepartner=int.Parse(row["Catepartner"].ToString());
				}
				if(row["Citypartner"].ToString()!="")
				{
					model.Citypartner=int.Parse(row["Citypartner"].ToString());
				}
				if(row["Cateseconds"].ToString()!="")
				{
					model.Cateseconds=int.Parse(row["Cateseconds"].ToString());
				}
				if(row["Categoods"].ToString()!="")
				{
					model.Categoods=int.Parse(row["Categoods"].ToString());
				}
				if(row["Emailverify"].ToString()!="")
				{
					model.Emailverify=int.Parse(row["Emailverify"].ToString());
				}
				if(row["Needmobile"].ToString()!="")
				{
					model.Needmobile=int.Parse(row["Needmobile"].ToString());
				}
				model.Gobalbulletin=row["Gobalbulletin"].ToString();
				model.bulletin=row["bulletin"].ToString();
				model.alipaymid=row["alipaymid"].ToString();
				model.Alipaysec=row["Alipaysec"].ToString();
				model.alipayacc=row["alipayacc"].ToString();
				model.yeepaymid=row["yeepaymid"].ToString();
				model.yeepaysec=row["yeepaysec"].ToString();
				model.chinabankmid=row["chinabankmid"].ToString();
				model.chinabanksec=row["chinabanksec"].ToString();
				model.tenpaymid=row["tenpaymid"].ToString();
				model.tenpaysec=row["tenpaysec"].ToString();
				model.billmid=row["billmid"].ToString();
				model.billsec=row["billsec"].ToString();
				model.paypalmid=row["paypalmid"].ToString();
				model.paypalsec=row["paypalsec"].ToString();
				model.mailhost=row["mailhost"].ToString();
				model.mailport=row["mailport"].ToString();
				model.mailuser=row["mailuser"].ToString();
				model.mailpass=row["mailpass"].ToString();
				model.mailfrom=row["mailfrom"].ToString();
				model.mailreply=row["mailreply"].ToString();
				if(row["mailinterval"].ToString()!="")
				{
					model.mailinterval=int.Parse(row["mailinterval"].ToString());
				}
				model.subscribehelpphone=row["subscribehelpphone"].ToString();
				model.subscribehelpemail=row["subscribehelpemail"].ToString();
				model.smsuser=row["smsuser"].ToString();
				model.smspass=row["smspass"].ToString();
				model.smsinterval=row["smsinterval"].ToString();
				model.skintheme=row["skintheme"].ToString();
				if(row["Siteversion"].ToString()!="")
				{
					model.Siteversion=decimal.Parse(row["Siteversion"].ToString());
				}
				model.Sinablog=row["sinablog"].ToString();
				model.Qqblog=row["qqblog"].ToString();
				if(row["mailssl"].ToString()!="")
				{
					if((row["mailssl"].ToString()=="1")||(row["mailssl"].ToString().ToLower()=="true"))
					{
						model.MailSSL=true;
					}
					else
					{
						model.MailSSL=false;
					}
				}
				model.Jobtime=row["jobtime"].ToString();
				model.Title=row["title"].ToString();
				model.KeyWord=row["keyword"].ToString();
				model.Description=row["description"].ToString();
				if(row["gouwuche"].ToString()!="")
				{
					model.GouwuChe=int.Parse(row["gouwuche"].ToString());
				}
				if(row["needmoretuan"].ToString()!="")
				{
					model.Needmoretuan=int.Parse(row["needmoretuan"].ToString());
				}
				if(row["guowushu"].ToString()!="")
				{
					model.Guowushu=int.Parse(row["guowushu"].ToString());
				}
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表 (strWhere 原样接在 where 之后, 可以带 order by)
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM [system] ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * FROM [system] ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere)
		{
			return DbHelperSQL.Page(PageSize, PageIndex, "[system]", strWhere, "Id desc", "*", out int total);
		}

		#endregion  BasicMethod
	}
}
