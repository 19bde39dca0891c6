namespace Utils
{
	/// <summary>
	/// 退款方式
	/// </summary>
	public enum RefundType
	{
		/// <summary>请选择退款方式</summary>
		None = 0,
		/// <summary>退款到账户余额</summary>
		Balance = 1
	}
}
