using Xunit;

namespace Maticsoft.Tests
{
    /// <summary>
    /// Business rules that need no database.
    /// </summary>
    public class BllRulesTests
    {
        [Fact]
        public void BalanceCoversPaymentOnlyWhenItIsEnough()
        {
            Assert.True(Maticsoft.BLL.Order.isjudge(10m, 10m));
            Assert.False(Maticsoft.BLL.Order.isjudge(9.99m, 10m));
        }

        [Fact]
        public void DealIsReachedAtItsMinimum()
        {
            Assert.True(Maticsoft.BLL.Team.istuan(5, 5));
            Assert.False(Maticsoft.BLL.Team.istuan(4, 5));
        }

        [Fact]
        public void BulletinLosesItsJsonMarks()
        {
            Assert.Equal("a,b", Maticsoft.BLL.Order.Getbulletin("[{a|b}]"));
            Assert.Equal("", Maticsoft.BLL.Order.Getbulletin(""));
        }

        [Fact]
        public void FlowActionsHaveLabelsAndUnknownOnesNone()
        {
            Assert.Equal("退款", Maticsoft.BLL.Flow.GetAction("refund"));
            Assert.Equal("", Maticsoft.BLL.Flow.GetAction("other"));
        }

        [Fact]
        public void CartOrderNumberCarriesTheUser()
        {
            Assert.Matches(@"^0as42as0as" + System.DateTime.Now.ToString("yyyyMMdd") + @"\d{6}$", Maticsoft.BLL.Order.orderid("42"));
        }
    }
}
