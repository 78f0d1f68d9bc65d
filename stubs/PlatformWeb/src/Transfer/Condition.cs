// Stands in for the platform's query conditions of its REST services: 'Field' == value, 'Field' IN [values], AND and brackets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace PlatformWeb.Transfer
{
    /// <summary>Tests rows (field name → value) against a condition; text compares without case, an empty condition takes every row.</summary>
    public class Condition
    {
        readonly List<string> tokens;
        int at;

        Condition(string text)
        {
            tokens = Regex.Matches(text, @"'(?:[^']|'')*'|==|[\[\](),]|[^\s\[\](),']+").Cast<Match>().Select(m => m.Value).ToList();
        }

        public static Func<IDictionary<string, object>, bool> Parse(string text)
        {
            text = (text ?? "").Trim();
            if (text.Length > 1 && text[0] == '"' && text[text.Length - 1] == '"')
                text = text.Substring(1, text.Length - 2).Trim();
            if (text.Length == 0)
                return row => true;
            var parser = new Condition(text);
            var test = parser.And();
            if (parser.at != parser.tokens.Count)
                throw new FormatException("Unexpected '" + parser.tokens[parser.at] + "' in the condition " + text);
            return test;
        }

        Func<IDictionary<string, object>, bool> And()
        {
            var left = Term();
            while (Take("AND"))
            {
                var l = left; var r = Term();
                left = row => l(row) && r(row);
            }
            return left;
        }

        Func<IDictionary<string, object>, bool> Term()
        {
            if (Take("("))
            {
                var inner = And();
                Expect(")");
                return inner;
            }
            string field = Unquote(Next());
            // Only == and IN, joined by AND and grouped in brackets, are read here, and any other
            // operator throws FormatException in this stub, whereas the platform's condition
            // syntax also accepts further operators such as LIKE and OR.
            string op = Next().ToUpperInvariant();
            List<string> values = new List<string>();
            if (op == "IN")
            {
                Expect("[");
                do values.Add(Unquote(Next())); while (Take(","));
                Expect("]");
            }
            else if (op == "==")
                values.Add(Unquote(Next()));
            else
                throw new FormatException("Unsupported operator " + op);
            return row => values.Any(v => string.Equals(Text(row, field), v, StringComparison.OrdinalIgnoreCase));
        }

        static string Text(IDictionary<string, object> row, string field)
        {
            object value = row.FirstOrDefault(p => string.Equals(p.Key, field, StringComparison.OrdinalIgnoreCase)).Value;
            return value == null || value is DBNull ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        static string Unquote(string token) =>
            token.Length > 1 && token[0] == '\'' ? token.Substring(1, token.Length - 2).Replace("''", "'") : token;

        string Next() => at < tokens.Count ? tokens[at++] : throw new FormatException("The condition ends too soon");

        bool Take(string token)
        {
            if (at < tokens.Count && string.Equals(tokens[at], token, StringComparison.OrdinalIgnoreCase))
            {
                at++;
                return true;
            }
            return false;
        }

        void Expect(string token)
        {
            if (!Take(token))
                throw new FormatException("Expected " + token + " in the condition");
        }
    }
}
