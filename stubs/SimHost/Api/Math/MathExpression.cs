// Stand-in for the simulation host's numeric expression of an edit box: + - * / and brackets.
using System;
using System.Globalization;

namespace ABB.Robotics.Math
{
    public class MathExpression
    {
        private int _pos;

        public MathExpression(string expression)
        {
            ExpressionString = expression ?? string.Empty;
        }

        /// <summary>The value written with the given number of decimals.</summary>
        public MathExpression(double value, int decimals)
        {
            ExpressionString = value.ToString("F" + System.Math.Max(0, decimals), CultureInfo.CurrentCulture);
        }

        public string ExpressionString { get; }

        public bool IsValid
        {
            get
            {
                try
                {
                    Evaluate();
                    return true;
                }
                catch (FormatException)
                {
                    return false;
                }
            }
        }

        /// <summary>The value of the expression; FormatException when it is not one.</summary>
        public double Evaluate()
        {
            _pos = 0;
            double value = Sum();
            SkipSpaces();
            if (_pos != ExpressionString.Length)
            {
                throw new FormatException("Invalid expression: " + ExpressionString);
            }
            return value;
        }

        private double Sum()
        {
            double value = Product();
            for (SkipSpaces(); _pos < ExpressionString.Length && (Peek == '+' || Peek == '-'); SkipSpaces())
            {
                char op = ExpressionString[_pos++];
                double right = Product();
                value = op == '+' ? value + right : value - right;
            }
            return value;
        }

        private double Product()
        {
            double value = Factor();
            for (SkipSpaces(); _pos < ExpressionString.Length && (Peek == '*' || Peek == '/'); SkipSpaces())
            {
                char op = ExpressionString[_pos++];
                double right = Factor();
                value = op == '*' ? value * right : value / right;
            }
            return value;
        }

        private double Factor()
        {
            SkipSpaces();
            if (_pos >= ExpressionString.Length)
            {
                throw new FormatException("Invalid expression: " + ExpressionString);
            }
            if (Peek == '-' || Peek == '+')
            {
                char sign = ExpressionString[_pos++];
                double v = Factor();
                return sign == '-' ? -v : v;
            }
            if (Peek == '(')
            {
                _pos++;
                double v = Sum();
                SkipSpaces();
                if (_pos >= ExpressionString.Length || Peek != ')')
                {
                    throw new FormatException("Invalid expression: " + ExpressionString);
                }
                _pos++;
                return v;
            }
            string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            int start = _pos;
            while (_pos < ExpressionString.Length && (char.IsDigit(Peek) || Peek == '.' || sep.IndexOf(Peek) >= 0))
            {
                _pos++;
            }
            string number = ExpressionString.Substring(start, _pos - start).Replace(sep, ".");
            double result;
            if (!double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                throw new FormatException("Invalid expression: " + ExpressionString);
            }
            return result;
        }

        private char Peek
        {
            get { return ExpressionString[_pos]; }
        }

        private void SkipSpaces()
        {
            while (_pos < ExpressionString.Length && char.IsWhiteSpace(ExpressionString[_pos]))
            {
                _pos++;
            }
        }
    }
}
