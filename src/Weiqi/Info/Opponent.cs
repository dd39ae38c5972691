namespace Weiqi.Info
{
    /// <summary>
    /// 用户选择对手级别标记
    /// </summary>
    public enum Opponent : sbyte
    {
        /// <summary>
        /// 找比自己等级高的用户 
        /// </summary>
        up, 
        /// <summary>
        /// 找比自己等级低的用户 
        /// </summary>
        down, 
        /// <summary>
        /// 找和自己等级相同的用户
        /// </summary>
        same, 
        /// <summary>
        /// 选择任何人
        /// </summary>
        all 
    }
}
