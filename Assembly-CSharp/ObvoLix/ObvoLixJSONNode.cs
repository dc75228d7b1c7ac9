/*
 * Parses JSON text into a tree of ObvoLixJSONNode values by recursive descent over a shared index
 * i, which every helper advances past what it consumed. Parse starts ParseValue at 0, and
 * ParseValue picks the kind of value from the first non-space character, recursing for object
 * members. Lookups never return null: a missing key yields a fresh node of type None whose Value
 * is "", so callers can read N["a"].Value without a null check.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ObvoLix
{
	/// <summary>
	/// One value of a JSON text: an object, array, string, number, boolean or null. A missing key
	/// gives a node of type None, whose Value is "".
	/// </summary>
	public class ObvoLixJSONNode
	{
		/// <summary>
		/// Kind of value; stays None for nodes the indexer creates for missing keys.
		/// </summary>
		public ObvoLixJSONNodeType Tag = ObvoLixJSONNodeType.None;
		/// <summary>
		/// Text of a string, number, true, false or null; stays "" for objects and arrays.
		/// </summary>
		private string value = "";
		/// <summary>
		/// Only object nodes fill this; a repeated key keeps the last value parsed.
		/// </summary>
		private readonly Dictionary<string, ObvoLixJSONNode> children = new Dictionary<string, ObvoLixJSONNode>();

		public string Value
		{
			get { return value; }
		}

		public ObvoLixJSONNode this[string aKey]
		{
			get
			{
				ObvoLixJSONNode node;
				return children.TryGetValue(aKey, out node) ? node : new ObvoLixJSONNode();
			}
		}

		public static ObvoLixJSONNode Parse(string aJSON)
		{
			int i = 0;
			ObvoLixJSONNode node = ParseValue(aJSON, ref i);
			SkipSpace(aJSON, ref i);
			// Text after the first value throws. For example, "{}x" fails at index 2.
			if (i != aJSON.Length)
				throw new FormatException("JSON: unexpected text at " + i);
			return node;
		}

		private static void SkipSpace(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i]))
				i++;
		}

		private static void Expect(string s, ref int i, char c)
		{
			SkipSpace(s, ref i);
			if (i >= s.Length || s[i] != c)
				throw new FormatException("JSON: expected '" + c + "' at " + i);
			i++;
		}

		private static ObvoLixJSONNode ParseValue(string s, ref int i)
		{
			SkipSpace(s, ref i);
			if (i >= s.Length)
				throw new FormatException("JSON: unexpected end");
			ObvoLixJSONNode node = new ObvoLixJSONNode();
			char c = s[i];
			if (c == '{')
			{
				node.Tag = ObvoLixJSONNodeType.Object;
				i++;
				SkipSpace(s, ref i);
				// Handles "{}" before the member loop, because the loop requires a quoted key.
				if (i < s.Length && s[i] == '}') { i++; return node; }
				while (true)
				{
					SkipSpace(s, ref i);
					string key = ParseString(s, ref i);
					Expect(s, ref i, ':');
					node.children[key] = ParseValue(s, ref i);
					SkipSpace(s, ref i);
					if (i < s.Length && s[i] == ',') { i++; continue; }
					Expect(s, ref i, '}');
					return node;
				}
			}
			if (c == '[')
			{
				node.Tag = ObvoLixJSONNodeType.Array;
				i++;
				SkipSpace(s, ref i);
				if (i < s.Length && s[i] == ']') { i++; return node; }
				while (true)
				{
					// Array elements are parsed only to move i past them and the node keeps none
					// of them, so indexing an array yields None nodes.
					ParseValue(s, ref i);
					SkipSpace(s, ref i);
					if (i < s.Length && s[i] == ',') { i++; continue; }
					Expect(s, ref i, ']');
					return node;
				}
			}
			if (c == '"')
			{
				node.Tag = ObvoLixJSONNodeType.String;
				node.value = ParseString(s, ref i);
				return node;
			}
			foreach (string word in new[] { "true", "false", "null" })
			{
				// Checks the three literal words at i. The node keeps the word itself, so true
				// gives Value "true".
				if (string.CompareOrdinal(s, i, word, 0, word.Length) == 0)
				{
					node.Tag = word == "null" ? ObvoLixJSONNodeType.NullValue : ObvoLixJSONNodeType.Boolean;
					node.value = word;
					i += word.Length;
					return node;
				}
			}
			int start = i;
			// Collects a run of number characters and checks that it parses as a double under the
			// invariant culture. The original text is kept, so "1.50" stays "1.50" for callers
			// that int.TryParse the Value.
			while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0)
				i++;
			double number;
			if (i == start || !double.TryParse(s.Substring(start, i - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
				throw new FormatException("JSON: unexpected character at " + start);
			node.Tag = ObvoLixJSONNodeType.Number;
			node.value = s.Substring(start, i - start);
			return node;
		}

		private static string ParseString(string s, ref int i)
		{
			Expect(s, ref i, '"');
			StringBuilder sb = new StringBuilder();
			while (i < s.Length && s[i] != '"')
			{
				char c = s[i++];
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				// A backslash at the very end stops the loop, and the closing Expect then throws.
				if (i >= s.Length)
					break;
				char e = s[i++];
				switch (e)
				{
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u':
						sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber));
						i += 4;
						break;
					// Any other escaped character is kept as it is, which covers \", \\ and \/.
					default: sb.Append(e); break;
				}
			}
			Expect(s, ref i, '"');
			return sb.ToString();
		}
	}
}
