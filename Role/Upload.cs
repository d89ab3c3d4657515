namespace ZenviVia.Role
{
	/// <summary>
	/// 图片上传类
	/// </summary>
	internal class Upload
	{
		/// <summary>
		/// Internal, so only code in this assembly can create it.
		/// </summary>
		public Upload()
		{
		}
	}
}
