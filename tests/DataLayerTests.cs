using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Maticsoft.DBUtility;
using Xunit;

namespace Maticsoft.Tests
{
    /// <summary>
    /// The project's own DbHelperSQL, DAL and BLL over SqlClient against the SQL Server stand-in, on a
    /// database made from db/db.sql the way install.aspx runs it.
    /// </summary>
    [Collection("site")]
    public class DataLayerTests
    {
        private static bool installed;

        public DataLayerTests(Site site)
        {
            lock (typeof(DataLayerTests))
            {
                if (installed) return;
                string sql = File.ReadAllText(Path.Combine(site.Root, "web/db/db.sql"));
                using (SqlConnection conn = new SqlConnection(DbHelperSQL.connectionString))
                {
                    conn.Open();
                    foreach (string statement in sql.Split(new[] { "\r\n;" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        new SqlCommand(statement, conn).ExecuteNonQuery();
                    }
                }
                installed = true;
            }
        }

        [Fact]
        public void SchemaHasEveryTableAndTheSettingsRow()
        {
            Assert.Equal(25, Convert.ToInt32(DbHelperSQL.GetSingle("select count(*) from sysobjects where xtype='U'")));
            Maticsoft.Model.System system = new Maticsoft.BLL.System().GetModel(1);
            Assert.True(system.Siteversion >= 1.0m);
        }

        [Fact]
        public void AddReturnsTheNewIdentity()
        {
            Maticsoft.BLL.Category bll = new Maticsoft.BLL.Category();
            int first = bll.Add(new Maticsoft.Model.Category { Zone = "city", Name = "北京", Ename = "beijing", Letter = "B", Display = "Y" });
            int second = bll.Add(new Maticsoft.Model.Category { Zone = "city", Name = "上海", Ename = "shanghai", Letter = "S", Display = "Y" });
            Assert.Equal(first + 1, second);
            Assert.Equal("上海", bll.GetModel(second).Name);
            Assert.Equal("北京", bll.Get_name("BEIJING"));
        }

        [Fact]
        public void PagesCountAndSliceTheRows()
        {
            Maticsoft.BLL.Mailer mailer = new Maticsoft.BLL.Mailer();
            for (int i = 1; i <= 25; i++) mailer.Add(new Maticsoft.Model.Mailer { City_id = 77, Email = "p" + i + "@x.test", Secret = "s" });
            Pagers pagers = DbHelperSQL.SelectByPager("*", "City_id=77", "Id desc", 3, 10, "Mailer", "", "");
            Assert.Equal(25, pagers.TotalRecords);
            Assert.Equal(5, pagers.MyData.Rows.Count);
            Assert.Equal("p5@x.test", pagers.MyData.Rows[0]["Email"]);
            int total = 0;
            DataSet ds = DbHelperSQL.Page(10, 1, "Mailer", "City_id=77", "order by Id", "Email", ref total);
            Assert.Equal(25, total);
            Assert.Equal("p1@x.test", ds.Tables[0].Rows[0]["Email"]);
        }

        [Fact]
        public void TopInsideASubSelectPagesTheAdminUserList()
        {
            Maticsoft.BLL.UserInfo bll = new Maticsoft.BLL.UserInfo();
            for (int i = 1; i <= 5; i++) bll.Add(new Maticsoft.Model.UserInfo { Username = "top" + i, Email = "top" + i + "@x.test", City_id = 0, Create_time = DateTime.Now });
            // as guanliyuanbiao.aspx.cs builds page 2 of 2 rows
            string sql = "Username like 'top%'";
            sql += " and  Id not in(select top 2 Id from [User] where " + sql + " order by Id desc) ";
            List<Maticsoft.Model.UserInfo> page = bll.GetList(2, 10, sql);
            Assert.Equal(new[] { "top3", "top2" }, page.ConvertAll(u => u.Username).ToArray());
        }

        [Fact]
        public void OrdersFilterByDayAndSumTheirMoney()
        {
            Maticsoft.BLL.Order bll = new Maticsoft.BLL.Order();
            DateTime day = new DateTime(2026, 1, 5, 9, 3, 0);
            bll.Add(new Maticsoft.Model.Order { User_id = 901, Team_id = 1, State = "pay", Origin = 19.9m, Quantity = 1, Create_time = day, Pay_time = day });
            bll.Add(new Maticsoft.Model.Order { User_id = 901, Team_id = 1, State = "pay", Origin = 0.15m, Quantity = 1, Create_time = day.AddHours(14), Pay_time = day });
            bll.Add(new Maticsoft.Model.Order { User_id = 901, Team_id = 1, State = "unpay", Origin = 5m, Quantity = 1, Create_time = day.AddDays(1) });
            // as the admin dashboard (Index.aspx.cs) builds one day's range
            string oneday = day.ToString("yyyy/M/d");
            string where = "User_id=901 and Create_time BETWEEN '" + oneday + " 00:00:00' and '" + oneday + " 23:59:59'";
            Assert.Equal("2", bll.GetCount("count(*)", where));
            Assert.Equal(20.05m, decimal.Parse(bll.GetCount("sum(Origin)", where)));
            Assert.Equal("0", bll.GetCount("sum(Origin)", "User_id=902"));
        }

        [Fact]
        public void ABadStatementRaisesSqlException()
        {
            SqlException e = Assert.Throws<SqlException>(() => DbHelperSQL.Query("select * from NoSuchTable"));
            Assert.Contains("NoSuchTable", e.Message);
        }
    }
}
