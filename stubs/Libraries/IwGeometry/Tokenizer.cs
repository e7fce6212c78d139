// Stand-in for the vendor's number-box expression parser: tokenizes and evaluates what is typed into a number box (numbers, + - * / ^, brackets, functions, length units, degrees, percent), for real.
using System;
using System.Collections.Generic;
using System.Globalization;
using TeltaZo.IwGeometry;

namespace TeltaZo.ExpressionParser
{
    /// <summary>The kinds of token (flags, so that sets of them can be accepted or refused).</summary>
    [Flags]
    public enum Token
    {
        Number = 1 << 0,
        Plus = 1 << 1,
        Minus = 1 << 2,
        Mult = 1 << 3,
        Div = 1 << 4,
        Exp = 1 << 5,
        LParen = 1 << 6,
        RParen = 1 << 7,
        LBracket = 1 << 8,
        RBracket = 1 << 9,
        /// <summary>A name: a length unit (mm, cm, m, km, in, ft, yd, mi, um, nm, mil) or the constant pi.</summary>
        Identifier = 1 << 10,
        /// <summary>° or deg after a value.</summary>
        Degree = 1 << 11,
        /// <summary>% after a value.</summary>
        Percent_F = 1 << 12,
        /// <summary>sin, cos, tan, asin, acos, atan (in degrees).</summary>
        Trig = 1 << 13,
        /// <summary>sqrt, abs, ln, log, exp.</summary>
        ReservedFunction = 1 << 14,
        /// <summary>Text in double quotes.</summary>
        Text = 1 << 15,
        /// <summary>yes or true (1).</summary>
        Yes = 1 << 16,
        /// <summary>no or false (0).</summary>
        No = 1 << 17
    }

    /// <summary>
    /// Tokenizes the text given (LoadBuffer) and evaluates it. A value with a length unit is converted
    /// to the first unit of the expression ("1in + 25.4mm" is 2 in); functions take degrees. Tokens
    /// of a kind not in AcceptedTokens, unknown characters and misplaced tokens are errors
    /// (ErrorIndices, by token index; TokenRanges gives each token's characters).
    /// </summary>
    public class Tokenizer
    {
        private static readonly Dictionary<string, double> s_units = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase)
        {
            { "mm", 0.001 }, { "cm", 0.01 }, { "dm", 0.1 }, { "m", 1.0 }, { "km", 1000.0 },
            { "um", 1e-6 }, { "nm", 1e-9 }, { "in", 0.0254 }, { "inch", 0.0254 }, { "inches", 0.0254 },
            { "ft", 0.3048 }, { "feet", 0.3048 }, { "foot", 0.3048 }, { "yd", 0.9144 }, { "mi", 1609.344 }, { "mil", 2.54e-5 }
        };

        private static readonly HashSet<string> s_trig = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "sin", "cos", "tan", "asin", "acos", "atan" };
        private static readonly HashSet<string> s_functions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "sqrt", "abs", "ln", "log", "exp" };

        private readonly List<Token> m_types = new List<Token>();
        private readonly List<string> m_texts = new List<string>();
        private string m_buffer = "";
        private double m_lastValue;
        private string m_units = "";

        public Tokenizer()
        {
            AcceptedTokens = (Token)~0;
            ErrorIndices = new IwTArray<int>();
            TokenRanges = new IwTArray<IwExtent1d>();
            ParenIndices = new Dictionary<int, Token>();
        }

        /// <summary>The kinds of token allowed.</summary>
        public Token AcceptedTokens { get; set; }

        /// <summary>The indices of the tokens in error.</summary>
        public IwTArray<int> ErrorIndices { get; private set; }

        /// <summary>The character range of each token (Min: first character, Max: one past the last).</summary>
        public IwTArray<IwExtent1d> TokenRanges { get; private set; }

        /// <summary>The unmatched parentheses by token index: LParen for a "(" that needs a ")", RParen for a ")" that needs a "(".</summary>
        public Dictionary<int, Token> ParenIndices { get; private set; }

        /// <summary>Reads and tokenizes the text.</summary>
        public void LoadBuffer(string text)
        {
            m_buffer = text ?? "";
            m_types.Clear();
            m_texts.Clear();
            ErrorIndices.Clear();
            TokenRanges.Clear();
            ParenIndices.Clear();

            string s = m_buffer;
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }
                int start = i;
                Token type;
                if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.'))
                        i++;
                    if (i < s.Length && (s[i] == 'e' || s[i] == 'E'))
                    {
                        int j = i + 1;
                        if (j < s.Length && (s[j] == '+' || s[j] == '-'))
                            j++;
                        if (j < s.Length && char.IsDigit(s[j]))
                        {
                            i = j;
                            while (i < s.Length && char.IsDigit(s[i]))
                                i++;
                        }
                    }
                    type = Token.Number;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_'))
                        i++;
                    string word = s.Substring(start, i - start);
                    if (s_trig.Contains(word))
                        type = Token.Trig;
                    else if (s_functions.Contains(word))
                        type = Token.ReservedFunction;
                    else if (word.Equals("deg", StringComparison.OrdinalIgnoreCase))
                        type = Token.Degree;
                    else if (word.Equals("yes", StringComparison.OrdinalIgnoreCase) || word.Equals("true", StringComparison.OrdinalIgnoreCase))
                        type = Token.Yes;
                    else if (word.Equals("no", StringComparison.OrdinalIgnoreCase) || word.Equals("false", StringComparison.OrdinalIgnoreCase))
                        type = Token.No;
                    else
                        type = Token.Identifier;
                }
                else if (c == '"')
                {
                    i++;
                    while (i < s.Length && s[i] != '"')
                        i++;
                    if (i < s.Length)
                        i++;
                    type = Token.Text;
                }
                else
                {
                    i++;
                    switch (c)
                    {
                        case '+': type = Token.Plus; break;
                        case '-': type = Token.Minus; break;
                        case '*': type = Token.Mult; break;
                        case '/': type = Token.Div; break;
                        case '^': type = Token.Exp; break;
                        case '(': type = Token.LParen; break;
                        case ')': type = Token.RParen; break;
                        case '[': type = Token.LBracket; break;
                        case ']': type = Token.RBracket; break;
                        case '%': type = Token.Percent_F; break;
                        case '°': type = Token.Degree; break;
                        default: type = 0; break;
                    }
                }
                int index = m_types.Count;
                m_types.Add(type);
                m_texts.Add(s.Substring(start, i - start));
                TokenRanges.Add(new IwExtent1d(start, i));
                bool known = type != 0 && (type != Token.Identifier || IsKnownName(m_texts[index]));
                if (!known || (AcceptedTokens & type) == 0)
                    ErrorIndices.Add(index);
            }
            MatchParens();
        }

        private static bool IsKnownName(string word)
        {
            return s_units.ContainsKey(word) || word.Equals("pi", StringComparison.OrdinalIgnoreCase);
        }

        private void MatchParens()
        {
            Stack<int> open = new Stack<int>();
            for (int i = 0; i < m_types.Count; i++)
            {
                if (m_types[i] == Token.LParen)
                    open.Push(i);
                else if (m_types[i] == Token.RParen)
                {
                    if (open.Count > 0)
                        open.Pop();
                    else
                        ParenIndices[i] = Token.RParen;
                }
            }
            foreach (int i in open)
                ParenIndices[i] = Token.LParen;
        }

        /// <summary>True when the text has tokens, none in error, and evaluates to a number (which is kept).</summary>
        public bool IsValidExpression()
        {
            if (m_types.Count == 0 || ErrorIndices.Size > 0)
                return false;
            bool hasError;
            EvaluateExpression(out hasError, false);
            return !hasError;
        }

        /// <summary>
        /// Evaluates the text. The value is in the expression's first length unit (see
        /// GetExpressionUnits); with plainNumber the units are not kept for GetExpressionUnits.
        /// </summary>
        public double EvaluateExpression(out bool hasError, bool plainNumber)
        {
            Parser p = new Parser(this);
            double value;
            hasError = !p.Run(out value);
            if (hasError)
            {
                m_units = "";
                if (p.ErrorToken >= 0 && !ErrorIndices.Contains(p.ErrorToken))
                    ErrorIndices.Add(p.ErrorToken);
                return 0.0;
            }
            m_lastValue = value;
            m_units = plainNumber ? "" : p.FirstUnit ?? "";
            return value;
        }

        /// <summary>The length unit of the last evaluated expression as typed ("" when it has none).</summary>
        public string GetExpressionUnits()
        {
            return m_units;
        }

        /// <summary>The number the last evaluation gave.</summary>
        public double GetLastEvaluatedValueWithoutUnits()
        {
            return m_lastValue;
        }

        /// <summary>A recursive-descent evaluation of the tokens.</summary>
        private class Parser
        {
            private readonly Tokenizer m_t;
            private int m_pos;
            private double m_firstFactor;

            public Parser(Tokenizer t)
            {
                m_t = t;
                ErrorToken = -1;
            }

            public int ErrorToken { get; private set; }

            public string FirstUnit { get; private set; }

            private Token Peek
            {
                get { return m_pos < m_t.m_types.Count ? m_t.m_types[m_pos] : 0; }
            }

            private struct Q
            {
                public double V;
                public bool Unit;
            }

            public bool Run(out double value)
            {
                value = 0.0;
                try
                {
                    Q q = Expr();
                    if (m_pos < m_t.m_types.Count)
                        return Fail();
                    value = q.Unit && m_firstFactor != 0.0 ? q.V / m_firstFactor : q.V;
                    return !double.IsNaN(value) && !double.IsInfinity(value);
                }
                catch (FormatException)
                {
                    return Fail();
                }
            }

            private bool Fail()
            {
                ErrorToken = Math.Min(m_pos, m_t.m_types.Count - 1);
                return false;
            }

            private Q ToUnit(Q q)
            {
                if (!q.Unit && m_firstFactor != 0.0)
                    return new Q { V = q.V * m_firstFactor, Unit = true };
                return q;
            }

            private Q Expr()
            {
                Q left = Term();
                while (Peek == Token.Plus || Peek == Token.Minus)
                {
                    bool plus = Peek == Token.Plus;
                    m_pos++;
                    Q right = Term();
                    if (left.Unit || right.Unit)
                    {
                        left = ToUnit(left);
                        right = ToUnit(right);
                    }
                    left.V = plus ? left.V + right.V : left.V - right.V;
                }
                return left;
            }

            private Q Term()
            {
                Q left = Unary();
                while (Peek == Token.Mult || Peek == Token.Div)
                {
                    bool mult = Peek == Token.Mult;
                    m_pos++;
                    Q right = Unary();
                    left.V = mult ? left.V * right.V : left.V / right.V;
                    left.Unit = left.Unit || right.Unit;
                }
                return left;
            }

            private Q Unary()
            {
                if (Peek == Token.Minus)
                {
                    m_pos++;
                    Q q = Unary();
                    q.V = -q.V;
                    return q;
                }
                if (Peek == Token.Plus)
                {
                    m_pos++;
                    return Unary();
                }
                Q b = Postfix();
                if (Peek == Token.Exp)
                {
                    m_pos++;
                    Q e = Unary();
                    b.V = Math.Pow(b.V, e.V);
                }
                return b;
            }

            private Q Postfix()
            {
                Q q = Primary();
                while (true)
                {
                    Token t = Peek;
                    if (t == Token.Degree || t == Token.Percent_F)
                    {
                        m_pos++;
                    }
                    else if (t == Token.Identifier && s_units.ContainsKey(m_t.m_texts[m_pos]))
                    {
                        string unit = m_t.m_texts[m_pos];
                        double factor = s_units[unit];
                        if (FirstUnit == null)
                        {
                            FirstUnit = unit;
                            m_firstFactor = factor;
                        }
                        q = new Q { V = q.V * factor, Unit = true };
                        m_pos++;
                    }
                    else
                        return q;
                }
            }

            private Q Primary()
            {
                Token t = Peek;
                if (m_pos >= m_t.m_types.Count)
                    throw new FormatException();
                string text = m_t.m_texts[m_pos];
                switch (t)
                {
                    case Token.Number:
                        m_pos++;
                        return new Q { V = double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture) };
                    case Token.Yes:
                        m_pos++;
                        return new Q { V = 1.0 };
                    case Token.No:
                        m_pos++;
                        return new Q { V = 0.0 };
                    case Token.Identifier:
                        if (text.Equals("pi", StringComparison.OrdinalIgnoreCase))
                        {
                            m_pos++;
                            return new Q { V = Math.PI };
                        }
                        throw new FormatException();
                    case Token.LParen:
                    case Token.LBracket:
                        {
                            m_pos++;
                            Q inner = Expr();
                            Token close = t == Token.LParen ? Token.RParen : Token.RBracket;
                            if (Peek == close)
                                m_pos++;
                            else if (m_pos < m_t.m_types.Count)
                                throw new FormatException();
                            return inner;
                        }
                    case Token.Trig:
                    case Token.ReservedFunction:
                        {
                            m_pos++;
                            Q arg = Postfix2(Primary());
                            return new Q { V = Apply(text.ToLowerInvariant(), arg.V), Unit = arg.Unit };
                        }
                    default:
                        throw new FormatException();
                }
            }

            private Q Postfix2(Q q)
            {
                while (Peek == Token.Degree)
                    m_pos++;
                return q;
            }

            private static double Apply(string name, double x)
            {
                double rad = x * Math.PI / 180.0;
                switch (name)
                {
                    case "sin": return Math.Sin(rad);
                    case "cos": return Math.Cos(rad);
                    case "tan": return Math.Tan(rad);
                    case "asin": return Math.Asin(x) * 180.0 / Math.PI;
                    case "acos": return Math.Acos(x) * 180.0 / Math.PI;
                    case "atan": return Math.Atan(x) * 180.0 / Math.PI;
                    case "sqrt": return Math.Sqrt(x);
                    case "abs": return Math.Abs(x);
                    case "ln": return Math.Log(x);
                    case "log": return Math.Log10(x);
                    default: return Math.Exp(x);
                }
            }
        }
    }
}
