// Part of the Team Foundation stand-in: evaluates the WHERE clause of a WIQL query over the
// fields of a work item.
using System;
using System.Collections.Generic;

namespace Microsoft.TeamFoundation.WorkItemTracking.Common
{
    /// <summary>
    /// Supports [field] = 'text', [field] = number, [field] contains 'text', AND, OR and
    /// parentheses; '' in a literal stands for one quote. Comparisons ignore case.
    /// </summary>
    public class WiqlCondition
    {
        private List<string> m_tokens = new List<string>();
        private int m_pos;
        private Func<string, string> m_field;

        public WiqlCondition(string wiql)
        {
            Tokenize(wiql);
            // Everything before WHERE, the SELECT list and FROM, is skipped. An ORDER BY after the
            // condition is left over in Matches and throws FormatException, whereas WIQL on a Team
            // Foundation server accepts ORDER BY.
            m_pos = m_tokens.FindIndex(t => string.Equals(t, "where", StringComparison.OrdinalIgnoreCase)) + 1;
        }

        /// <summary>
        /// True when the item whose field values the function gives meets the condition; a query
        /// without WHERE matches every item.
        /// </summary>
        public bool Matches(Func<string, string> field)
        {
            if (m_pos == 0)
            {
                return true;
            }
            m_field = field;
            int start = m_pos;
            try
            {
                bool result = ParseOr();
                if (m_pos != m_tokens.Count)
                {
                    throw new FormatException("Unexpected '" + m_tokens[m_pos] + "' in the query.");
                }
                return result;
            }
            finally
            {
                m_pos = start;
            }
        }

        private bool ParseOr()
        {
            bool result = ParseAnd();
            while (Accept("or"))
            {
                result = ParseAnd() | result;
            }
            return result;
        }

        private bool ParseAnd()
        {
            bool result = ParseFactor();
            while (Accept("and"))
            {
                result = ParseFactor() & result;
            }
            return result;
        }

        private bool ParseFactor()
        {
            if (Accept("("))
            {
                bool inner = ParseOr();
                Expect(")");
                return inner;
            }
            string name = Next();
            if (!name.StartsWith("[") || !name.EndsWith("]"))
            {
                throw new FormatException("A field was expected in the query, not '" + name + "'.");
            }
            string value = m_field(name.Substring(1, name.Length - 2)) ?? "";
            string op = Next();
            string literal = Literal(Next());
            if (op == "=")
            {
                // Numbers are compared as text here, so [System.Id] = 07 misses item 7, since the
                // field gives "7" and the literal stays "07", while WIQL compares the numbers.
                return string.Equals(value, literal, StringComparison.OrdinalIgnoreCase);
            }
            if (string.Equals(op, "contains", StringComparison.OrdinalIgnoreCase))
            {
                return value.IndexOf(literal, StringComparison.OrdinalIgnoreCase) >= 0;
            }
            // Any other operator that WIQL supports, such as <>, <, >, IN or UNDER, throws here.
            throw new FormatException("The operator '" + op + "' is not supported.");
        }

        private static string Literal(string token)
        {
            if (token.StartsWith("'"))
            {
                return token.Substring(1, token.Length - 2).Replace("''", "'");
            }
            long number;
            if (!long.TryParse(token, out number))
            {
                throw new FormatException("A value was expected in the query, not '" + token + "'.");
            }
            return token;
        }

        private bool Accept(string token)
        {
            if (m_pos < m_tokens.Count && string.Equals(m_tokens[m_pos], token, StringComparison.OrdinalIgnoreCase))
            {
                m_pos++;
                return true;
            }
            return false;
        }

        private void Expect(string token)
        {
            if (!Accept(token))
            {
                throw new FormatException("'" + token + "' was expected in the query.");
            }
        }

        private string Next()
        {
            if (m_pos >= m_tokens.Count)
            {
                throw new FormatException("The query ends too soon.");
            }
            return m_tokens[m_pos++];
        }

        private void Tokenize(string wiql)
        {
            int i = 0;
            while (i < wiql.Length)
            {
                char c = wiql[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }
                if (c == '(' || c == ')' || c == '=')
                {
                    i++;
                }
                else if (c == '[')
                {
                    i = wiql.IndexOf(']', i);
                    if (i < 0)
                    {
                        throw new FormatException("A field name in the query is not closed.");
                    }
                    i++;
                }
                else if (c == '\'')
                {
                    i++;
                    while (true)
                    {
                        if (i >= wiql.Length)
                        {
                            throw new FormatException("A text in the query is not closed.");
                        }
                        if (wiql[i] == '\'' && (i + 1 >= wiql.Length || wiql[i + 1] != '\''))
                        {
                            break;
                        }
                        i += wiql[i] == '\'' ? 2 : 1;
                    }
                    i++;
                }
                else
                {
                    while (i < wiql.Length && !char.IsWhiteSpace(wiql[i]) && "()=['".IndexOf(wiql[i]) < 0)
                    {
                        i++;
                    }
                }
                m_tokens.Add(wiql.Substring(start, i - start));
            }
        }
    }
}
