/*
 * LineData entry that also carries console foreground and background colours.
 */
using System;

namespace Formula
{
	public class KLineData : LineData
	{
		public ConsoleColor Foreground { get; set; }
		public ConsoleColor Background { get; set; }
	}
}
