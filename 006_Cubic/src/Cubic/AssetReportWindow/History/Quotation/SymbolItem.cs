/*
 * Symbol entry cached by SymbolItemCenter. Exchange id, code and their joined ServerCode are fixed
 * after construction, while Name and AbbrNames can be replaced when the name changes.
 */
using Cubic.Quotation;
using System.Collections.Generic;
namespace Cubic.AssetReportWindow.History.Quotation
{
	public sealed class SymbolItem
	{
		internal static SymbolItem Empty = new SymbolItem('\0', "", "", 0.0, null, null);
		public char ExchID
		{
			get;
			private set;
		}
		public string Code
		{
			get;
			private set;
		}
		public string Name
		{
			get;
			internal set;
		}
		public string ServerCode
		{
			get;
			private set;
		}
		public double ClosePrice
		{
			get;
			private set;
		}
		public SymbolBase Symbol
		{
			get;
			set;
		}
		public List<string> AbbrNames
		{
			get;
			internal set;
		}
		internal SymbolItem(char exchid, string code, string name, double closePrice, SymbolBase symbol, List<string> abbrNames)
		{
			this.ExchID = exchid;
			this.Code = code;
			this.Name = name;
			// A char plus a string concatenates, so exchid 'X' and code "123" give "X123", which
			// is the cache key.
			this.ServerCode = exchid + code;
			this.ClosePrice = closePrice;
			this.Symbol = symbol;
			this.AbbrNames = abbrNames;
		}
	}
}
