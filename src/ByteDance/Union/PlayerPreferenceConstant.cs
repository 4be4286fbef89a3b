namespace ByteDance.Union
{
	//PlayerPreference存储的key值写在这里面
	public static class PlayerPreferenceConstant
	{
		/// <summary>
		/// 语言
		/// </summary>
		public const string KeyLanguage = "language_key";

		/// <summary>
		/// 用户唯一性标识
		/// </summary>
		public const string KeyOpenId = "key_open_id";
		
		/// <summary>
		/// 玩家领取邮件状态
		/// </summary>
		public const string KeyMailState  = "key_mail_state_";
	}
}
