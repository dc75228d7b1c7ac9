/*
 * Declares the JSON node kinds and text layout modes, plus a static entry point that hands parsing
 * to ObvoLixJSONNode.Parse.
 */
using System;

namespace ObvoLix
{
	public enum ObvoLixJSONNodeType
	{
		Array = 1,
		Object = 2,
		String = 3,
		Number = 4,
		NullValue = 5,
		Boolean = 6,
		None = 7,
		/// <summary>
		/// Custom sits apart at 0xFF, outside the consecutive 1 to 7 range of the built-in kinds.
		/// </summary>
		Custom = 0xFF,
	}
	public enum ObvoLixJSONTextMode
	{
		Compact,
		Indent
	}

	public static class ObvoLixJSON
	{
		public static ObvoLixJSONNode Parse(string aJSON)
		{
			return ObvoLixJSONNode.Parse(aJSON);
		}
	}
}
