namespace Maticsoft.Web
{
    /// <summary>
    /// Values are distinct powers of two so they can be OR-ed; none (0) means all.
    /// </summary>
    public enum TeamState
    {
        none = 0,//所有
        begin = 1,//进行中
        successbuy = 2,//成功已购
        successnobuy = 4,//成功未购
        successtimeover = 8,//成功售完
        fail = 16,//失败
    }
}
