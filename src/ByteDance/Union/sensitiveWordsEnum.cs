namespace ByteDance.Union
{
    /// <summary>
    /// 错误码
    /// </summary>
    public enum SensitiveWordsEnum
    {
        /// <summary>
        /// 成功
        /// </summary>
        PASS = 1,
        /// <summary>
        /// 不通过
        /// </summary>
        REJIECT = 2,
        
        
        /// <summary>
        /// 未知
        /// </summary>
        UNKNOW = 3,
    }
}
