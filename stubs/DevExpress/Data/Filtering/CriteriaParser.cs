// Stand-in for DevExpress (not the real library): reads the criteria language back into criteria objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// This exception carries only a message and sits in DevExpress.Data.Filtering. DevExpress
    /// declares it in DevExpress.Data.Filtering.Exceptions and gives it Line and Column properties,
    /// so code that reads those or imports that namespace will not build against this class.
    /// </summary>
    public class CriteriaParserException : Exception
    {
        public CriteriaParserException(string message) : base(message) { }
    }

    /// <summary>
    /// A recursive-descent reader of criteria text: [names], 'strings', numbers, #dates#, True/False/null, "?" parameters,
    /// = &lt;&gt; != &lt; &gt; &lt;= &gt;= Like, + - * / %, And Or Not, Is [Not] Null, Between(a, b), In (...), and function calls.
    /// </summary>
    internal sealed class CriteriaParser
    {
        private readonly string text;
        private readonly object[] parameters;
        private int pos;
        private int parameterIndex;

        public CriteriaParser(string text, object[] parameters)
        {
            this.text = text;
            this.parameters = parameters ?? new object[0];
        }

        public CriteriaOperator ParseAll()
        {
            var result = ParseOr();
            SkipSpace();
            if (pos < text.Length)
            {
                throw Error("unexpected text");
            }
            return result;
        }

        private CriteriaOperator ParseOr()
        {
            var operands = new List<CriteriaOperator> { ParseAnd() };
            while (TakeWord("Or") || Take("||"))
            {
                operands.Add(ParseAnd());
            }
            return operands.Count == 1 ? operands[0] : GroupOperator.Combine(GroupOperatorType.Or, operands);
        }

        private CriteriaOperator ParseAnd()
        {
            var operands = new List<CriteriaOperator> { ParseNot() };
            while (TakeWord("And") || Take("&&"))
            {
                operands.Add(ParseNot());
            }
            return operands.Count == 1 ? operands[0] : GroupOperator.Combine(GroupOperatorType.And, operands);
        }

        private CriteriaOperator ParseNot()
        {
            if (TakeWord("Not") || (Peek("!") && !Peek("!=") && Take("!")))
            {
                return new UnaryOperator(UnaryOperatorType.Not, ParseNot());
            }
            return ParseComparison();
        }

        private CriteriaOperator ParseComparison()
        {
            var left = ParseAdditive();
            bool negate = false;
            int mark = pos;
            if (TakeWord("Not"))
            {
                negate = true;
            }
            CriteriaOperator result = null;
            if (TakeWord("Like"))
            {
                result = new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.Like);
            }
            else if (TakeWord("Between"))
            {
                Expect("(");
                var begin = ParseOr();
                Expect(",");
                var end = ParseOr();
                Expect(")");
                result = new BetweenOperator(left, begin, end);
            }
            else if (TakeWord("In"))
            {
                Expect("(");
                var list = new List<CriteriaOperator>();
                if (!Take(")"))
                {
                    do
                    {
                        list.Add(ParseOr());
                    }
                    while (Take(","));
                    Expect(")");
                }
                result = new InOperator(left, list);
            }
            else if (negate)
            {
                pos = mark;
                return left;
            }
            if (result != null)
            {
                return negate ? new UnaryOperator(UnaryOperatorType.Not, result) : result;
            }
            if (TakeWord("Is"))
            {
                bool not = TakeWord("Not");
                if (!TakeWord("Null"))
                {
                    throw Error("Null expected");
                }
                CriteriaOperator isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                return not ? new UnaryOperator(UnaryOperatorType.Not, isNull) : isNull;
            }
            foreach (var op in new[] { ("<>", BinaryOperatorType.NotEqual), ("!=", BinaryOperatorType.NotEqual), ("<=", BinaryOperatorType.LessOrEqual),
                                       (">=", BinaryOperatorType.GreaterOrEqual), ("==", BinaryOperatorType.Equal), ("=", BinaryOperatorType.Equal),
                                       ("<", BinaryOperatorType.Less), (">", BinaryOperatorType.Greater) })
            {
                if (Take(op.Item1))
                {
                    return new BinaryOperator(left, ParseAdditive(), op.Item2);
                }
            }
            return left;
        }

        private CriteriaOperator ParseAdditive()
        {
            var left = ParseMultiplicative();
            while (true)
            {
                if (Take("+")) left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.Plus);
                else if (Take("-")) left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.Minus);
                else return left;
            }
        }

        private CriteriaOperator ParseMultiplicative()
        {
            var left = ParseUnary();
            while (true)
            {
                if (Take("*")) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Multiply);
                else if (Take("/")) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Divide);
                else if (Take("%")) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Modulo);
                else return left;
            }
        }

        private CriteriaOperator ParseUnary()
        {
            SkipSpace();
            if (pos < text.Length && text[pos] == '-' && !(pos + 1 < text.Length && char.IsDigit(text[pos + 1])))
            {
                pos++;
                return new UnaryOperator(UnaryOperatorType.Minus, ParseUnary());
            }
            if (Take("~"))
            {
                return new UnaryOperator(UnaryOperatorType.BitwiseNot, ParseUnary());
            }
            return ParsePrimary();
        }

        private CriteriaOperator ParsePrimary()
        {
            SkipSpace();
            if (pos >= text.Length)
            {
                throw Error("operand expected");
            }
            char c = text[pos];
            if (c == '(')
            {
                pos++;
                var inner = ParseOr();
                Expect(")");
                return inner;
            }
            if (c == '[')
            {
                int end = text.IndexOf(']', pos + 1);
                if (end < 0) throw Error("] expected");
                string name = text.Substring(pos + 1, end - pos - 1);
                pos = end + 1;
                return new OperandProperty(name);
            }
            if (c == '\'')
            {
                return new OperandValue(ReadString());
            }
            if (c == '#')
            {
                int end = text.IndexOf('#', pos + 1);
                if (end < 0) throw Error("# expected");
                string date = text.Substring(pos + 1, end - pos - 1);
                pos = end + 1;
                return new OperandValue(DateTime.Parse(date, CultureInfo.InvariantCulture));
            }
            if (c == '?')
            {
                pos++;
                return new OperandParameter(null, parameterIndex < parameters.Length ? parameters[parameterIndex++] : null);
            }
            if (c == '{')
            {
                int end = text.IndexOf('}', pos + 1);
                if (end < 0) throw Error("} expected");
                var guid = Guid.Parse(text.Substring(pos + 1, end - pos - 1));
                pos = end + 1;
                return new OperandValue(guid);
            }
            if (char.IsDigit(c) || c == '-' || c == '.')
            {
                return new OperandValue(ReadNumber());
            }
            if (char.IsLetter(c) || c == '_')
            {
                string word = ReadWord();
                if (word.Equals("True", StringComparison.OrdinalIgnoreCase)) return new OperandValue(true);
                if (word.Equals("False", StringComparison.OrdinalIgnoreCase)) return new OperandValue(false);
                if (word.Equals("null", StringComparison.OrdinalIgnoreCase)) return new OperandValue(null);
                SkipSpace();
                if (pos < text.Length && text[pos] == '(')
                {
                    pos++;
                    var args = new List<CriteriaOperator>();
                    if (!Take(")"))
                    {
                        do
                        {
                            args.Add(ParseOr());
                        }
                        while (Take(","));
                        Expect(")");
                    }
                    if (Enum.TryParse(word, true, out FunctionOperatorType type) && type != FunctionOperatorType.None && type != FunctionOperatorType.Custom)
                    {
                        if (type == FunctionOperatorType.IsNull && args.Count == 1)
                        {
                            return new UnaryOperator(UnaryOperatorType.IsNull, args[0]);
                        }
                        return new FunctionOperator(type, args);
                    }
                    return new FunctionOperator(word, args.ToArray());
                }
                return new OperandProperty(word);
            }
            throw Error("unexpected character '" + c + "'");
        }

        private string ReadString()
        {
            var value = new StringBuilder();
            pos++;
            while (pos < text.Length)
            {
                char c = text[pos++];
                if (c == '\'')
                {
                    if (pos < text.Length && text[pos] == '\'')
                    {
                        value.Append('\'');
                        pos++;
                        continue;
                    }
                    return value.ToString();
                }
                value.Append(c);
            }
            throw Error("' expected");
        }

        private object ReadNumber()
        {
            int start = pos;
            if (text[pos] == '-') pos++;
            while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.' || text[pos] == 'e' || text[pos] == 'E'))
            {
                pos++;
            }
            string number = text.Substring(start, pos - start);
            char suffix = pos < text.Length ? char.ToLowerInvariant(text[pos]) : '\0';
            if ("mdfl".IndexOf(suffix) >= 0 && suffix != '\0')
            {
                pos++;
                switch (suffix)
                {
                    case 'm': return decimal.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
                    case 'f': return float.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
                    case 'l': return long.Parse(number, CultureInfo.InvariantCulture);
                    default: return double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
                }
            }
            if (number.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0)
            {
                return double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            if (int.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out int small))
            {
                return small;
            }
            return long.Parse(number, CultureInfo.InvariantCulture);
        }

        private string ReadWord()
        {
            int start = pos;
            while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '.'))
            {
                pos++;
            }
            return text.Substring(start, pos - start);
        }

        private void SkipSpace()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
            {
                pos++;
            }
        }

        private bool Peek(string token)
        {
            SkipSpace();
            return string.CompareOrdinal(text, pos, token, 0, token.Length) == 0;
        }

        private bool Take(string token)
        {
            if (!Peek(token))
            {
                return false;
            }
            pos += token.Length;
            return true;
        }

        private bool TakeWord(string word)
        {
            SkipSpace();
            if (pos + word.Length > text.Length || string.Compare(text, pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }
            int after = pos + word.Length;
            if (after < text.Length && (char.IsLetterOrDigit(text[after]) || text[after] == '_'))
            {
                return false;
            }
            pos = after;
            return true;
        }

        private void Expect(string token)
        {
            if (!Take(token))
            {
                throw Error("'" + token + "' expected");
            }
        }

        private CriteriaParserException Error(string message)
        {
            return new CriteriaParserException(string.Format(CultureInfo.InvariantCulture, "{0} at position {1} in \"{2}\"", message, pos, text));
        }
    }
}
