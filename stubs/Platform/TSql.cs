// Part of the data-gateway stand-in: adapts the T-SQL forms the project's statements use to PostgreSQL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace kCura.Data.RowDataGateway
{
	/// <summary>
	/// A text adaptation of just the T-SQL forms found in the project's statements (not a translator of T-SQL):
	/// [x] names (to lower-case "x"), with(nolock), N'..', isnull (keeps its first argument's type: a number as the
	/// second argument goes in as text), CONVERT(type, x) (text '' to a number gives 0), CHARINDEX, + next to a
	/// string literal (||), LIKE (case-insensitive, no escape character), COUNT (int), SUM (bigint), datetime/bit
	/// in casts, and WITH .. UPDATE alias SET .. FROM table alias JOIN ...
	/// </summary>
	public static class TSql
	{
		private const char Mark = '\u0001';
		private static readonly Regex Literal = new Regex(Mark + @"(\d+)" + Mark);
		private static readonly Regex Call = new Regex(@"\b(convert|charindex|isnull|count|sum)\s*\(", RegexOptions.IgnoreCase);

		public static string Adapt(string sql)
		{
			var literals = new List<string>();
			string code = Tokenize(sql, literals);
			code = Regex.Replace(code, @"\bwith\s*\(\s*nolock\s*\)", " ", RegexOptions.IgnoreCase);
			code = Calls(code);
			code = Regex.Replace(code, @"\bas\s+datetime\b", "as timestamp", RegexOptions.IgnoreCase);
			code = Regex.Replace(code, @"\blike(\s+" + Mark + @"\d+" + Mark + ")", "ilike$1 escape ''", RegexOptions.IgnoreCase);
			code = Regex.Replace(code, "(" + Mark + @"\d+" + Mark + @")\s*\+", "$1 ||");
			code = Regex.Replace(code, @"\+(\s*" + Mark + @"\d+" + Mark + ")", "||$1");
			code = UpdateFromJoin(code);
			return Literal.Replace(code, m => literals[int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)]);
		}

		/// <summary>A procedure name: [x] parts to lower-case "x".</summary>
		public static string AdaptName(string name)
		{
			return Tokenize(name, new List<string>());
		}

		/// <summary>Takes string literals out (into marks), drops comments and N before literals, turns [x] into "x" in lower case.</summary>
		private static string Tokenize(string sql, List<string> literals)
		{
			var code = new StringBuilder();
			for (int i = 0; i < sql.Length; i++)
			{
				char c = sql[i];
				if (c == '\'')
				{
					int end = i + 1;
					while (end < sql.Length && (sql[end] != '\'' || (end + 1 < sql.Length && sql[end + 1] == '\'')))
					{
						end += sql[end] == '\'' ? 2 : 1;
					}
					if (code.Length > 0 && (code[code.Length - 1] == 'N' || code[code.Length - 1] == 'n') && (code.Length == 1 || !IsWordChar(code[code.Length - 2])))
					{
						code.Length--;
					}
					code.Append(Mark).Append(literals.Count).Append(Mark);
					literals.Add(sql.Substring(i, Math.Min(end + 1, sql.Length) - i));
					i = end;
				}
				else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
				{
					while (i < sql.Length && sql[i] != '\n')
					{
						i++;
					}
					code.Append('\n');
				}
				else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
				{
					int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
					i = end < 0 ? sql.Length : end + 1;
					code.Append(' ');
				}
				else if (c == '[')
				{
					int end = sql.IndexOf(']', i + 1);
					code.Append('"').Append(sql.Substring(i + 1, end - i - 1).ToLowerInvariant()).Append('"');
					i = end;
				}
				else
				{
					code.Append(c);
				}
			}
			return code.ToString();
		}

		private static bool IsWordChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '"';
		}

		/// <summary>Rewrites the calls of CONVERT, CHARINDEX, isnull, COUNT and SUM, inner calls included.</summary>
		private static string Calls(string code)
		{
			var result = new StringBuilder();
			int position = 0;
			for (Match match = Call.Match(code); match.Success; match = Call.Match(code, position))
			{
				int open = match.Index + match.Length - 1;
				int close = Close(code, open);
				var args = Split(code.Substring(open + 1, close - open - 1)).Select(Calls).ToList();
				result.Append(code, position, match.Index - position);
				result.Append(Rewrite(match.Groups[1].Value.ToLowerInvariant(), args));
				position = close + 1;
			}
			return result.Append(code, position, code.Length - position).ToString();
		}

		private static string Rewrite(string function, List<string> args)
		{
			switch (function)
			{
				case "convert":
					string type = args[0].Trim().ToLowerInvariant();
					string value = args[1].Trim();
					if (type == "bigint")
					{
						string text = "trim(cast(" + value + " as text))";
						return "cast(case when " + text + " = '' then '0' else " + text + " end as bigint)";
					}
					return "cast(" + value + " as " + type + ")";
				case "charindex":
					return "strpos(" + args[1] + "," + args[0] + ")";
				case "isnull":
					string fallback = args[1].Trim();
					return "coalesce(" + args[0] + "," + (Regex.IsMatch(fallback, @"^-?\d+(\.\d+)?$") ? "'" + fallback + "'" : args[1]) + ")";
				case "count":
					return "cast(count(" + string.Join(",", args) + ") as int)";
				default:
					return "cast(sum(" + string.Join(",", args) + ") as bigint)";
			}
		}

		private static int Close(string code, int open)
		{
			int depth = 0;
			for (int i = open; i < code.Length; i++)
			{
				if (code[i] == '(')
				{
					depth++;
				}
				else if (code[i] == ')' && --depth == 0)
				{
					return i;
				}
			}
			throw new ArgumentException("Unbalanced parentheses in statement: " + code);
		}

		/// <summary>Splits at the commas outside parentheses.</summary>
		private static List<string> Split(string text)
		{
			var parts = new List<string>();
			int depth = 0, start = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '(')
				{
					depth++;
				}
				else if (text[i] == ')')
				{
					depth--;
				}
				else if (text[i] == ',' && depth == 0)
				{
					parts.Add(text.Substring(start, i - start));
					start = i + 1;
				}
			}
			parts.Add(text.Substring(start));
			return parts;
		}

		private static readonly Regex UpdateAlias = new Regex(
			@"\bupdate\s+(?<alias>\w+)\s+set\s+(?<sets>.*?)\s+from\s+(?<table>[\w\.""]+)\s+(?:as\s+)?\k<alias>\b(?<rest>.*)$",
			RegexOptions.IgnoreCase | RegexOptions.Singleline);

		/// <summary>
		/// UPDATE alias SET alias.c = .. FROM table alias [LEFT] JOIN .. becomes UPDATE table alias_ SET c = .. FROM table alias
		/// [LEFT] JOIN .. WHERE alias.ctid = alias_.ctid, so rows without a match in a left join are updated too, as in SQL Server.
		/// </summary>
		private static string UpdateFromJoin(string code)
		{
			Match match = UpdateAlias.Match(code);
			if (!match.Success)
			{
				return code;
			}
			string alias = match.Groups["alias"].Value;
			string sets = string.Join(",", Split(match.Groups["sets"].Value)
				.Select(s => Regex.Replace(s, @"^\s*" + alias + @"\s*\.\s*", " ", RegexOptions.IgnoreCase)));
			string rest = match.Groups["rest"].Value;
			string same = alias + ".ctid = " + alias + "_.ctid";
			rest = Regex.IsMatch(rest, @"\bwhere\b", RegexOptions.IgnoreCase)
				? new Regex(@"\bwhere\b", RegexOptions.IgnoreCase).Replace(rest, "where " + same + " and (", 1) + ")"
				: rest + " where " + same;
			return code.Substring(0, match.Index) + "update " + match.Groups["table"].Value + " " + alias + "_ set" + sets +
				" from " + match.Groups["table"].Value + " " + alias + rest;
		}
	}
}
