namespace ILRuntimeDemo.Hotfix.Factory {
	/// <summary>
	/// 可被回收创建类型的创建对象
	/// </summary>
	public interface IRecyclableObject {
		/// <summary>
		/// 实体类型
		/// </summary>
		string entityType { get; set; }
		/// <summary>
		/// 回收类型
		/// </summary>
		/// <returns>返回回收类型</returns>
		string GetRecycleType ();

		/// <summary>
        /// 清理对象数据
        /// </summary>
        void Dispose();
	}
}
