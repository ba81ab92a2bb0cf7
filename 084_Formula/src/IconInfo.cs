using System;

namespace Formula
{
	/// <summary>
	/// Icon marker placed at a bar position.
	/// </summary>
	public class IconInfo
	{
		/// <summary>
		/// 位置k线序号
		/// </summary>
		public double Position { get; set; }

		/// <summary>
		/// 图形文件名
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		/// 图形源
		/// </summary>
		public object Source { get; set; }

		/// <summary>
		/// 提示内容
		/// </summary>
		public Object Tooltip { get; set; }
	}
}
