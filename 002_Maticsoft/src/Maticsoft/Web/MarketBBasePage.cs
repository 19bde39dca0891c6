using System;

namespace Maticsoft.Web
{
    /// <summary>
    /// 营销类后台页面的基类: 只有超级管理员可以进入
    /// </summary>
    public class MarketBBasePage : SystemBBasePage
    {
    }
}
