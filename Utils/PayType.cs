namespace Utils
{
	/// <summary>
	/// 支付方式(与订单 Service 字段的取值同名)
	/// </summary>
	public enum PayType
	{
		other = 0,
		alipay,
		tenpay,
		yeepay,
		chinabank,
		credit,
		cash,
		chinamobilepay
	}
}
