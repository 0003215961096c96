// Stand-in for DevExpress (not the real library): filter criteria objects and their text form.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DevExpress.Data.Filtering
{
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like, BitwiseAnd, BitwiseOr, BitwiseXor, Divide, Modulo, Multiply, Plus, Minus }

    public enum GroupOperatorType { And, Or }

    public enum UnaryOperatorType { BitwiseNot, Plus, Minus, Not, IsNull }

    /// <summary>
    /// This enum lists only some of the functions that DevExpress defines. Names the real
    /// FunctionOperatorType has, such as AddDays, are missing here, so Parse reads a call like
    /// AddDays([Date], 1) as a Custom function named AddDays, not as a built-in type. The numeric
    /// values of members also need not match the library's.
    /// </summary>
    public enum FunctionOperatorType
    {
        None, Custom, CustomNonDeterministic, Iif, IsNull, IsNullOrEmpty, Trim, Len, Substring, Upper, Lower, Concat, Ascii, Char, ToStr,
        Replace, Reverse, Insert, CharIndex, Remove, Abs, Sqrt, Random, Round, Floor, Ceiling, Now, Today, UtcNow,
        StartsWith, EndsWith, Contains, PadLeft, PadRight, GetDate, GetYear, GetMonth, GetDay, ToInt, ToLong, ToDouble, ToDecimal
    }

    /// <summary>
    /// A filter criterion. ToString gives the criteria language ("[Name] = 'x' And StartsWith([City], 'Lo')"),
    /// which <see cref="Parse(string, object[])"/> reads back.
    /// </summary>
    [Serializable]
    public abstract class CriteriaOperator
    {
        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            return string.IsNullOrWhiteSpace(criteria) ? null : new CriteriaParser(criteria, parameters).ParseAll();
        }

        public static CriteriaOperator TryParse(string criteria, params object[] parameters)
        {
            try
            {
                return Parse(criteria, parameters);
            }
            catch (CriteriaParserException)
            {
                return null;
            }
        }

        public static string ToString(CriteriaOperator criteria) => ReferenceEquals(criteria, null) ? string.Empty : criteria.ToString();

        public static CriteriaOperator And(params CriteriaOperator[] operands) => GroupOperator.Combine(GroupOperatorType.And, operands);
        public static CriteriaOperator And(IEnumerable<CriteriaOperator> operands) => GroupOperator.Combine(GroupOperatorType.And, operands);
        public static CriteriaOperator Or(params CriteriaOperator[] operands) => GroupOperator.Combine(GroupOperatorType.Or, operands);
        public static CriteriaOperator Or(IEnumerable<CriteriaOperator> operands) => GroupOperator.Combine(GroupOperatorType.Or, operands);

        public static bool CriterionEquals(CriteriaOperator a, CriteriaOperator b) => ToString(a) == ToString(b);

        public static CriteriaOperator operator &(CriteriaOperator left, CriteriaOperator right) => And(left, right);
        public static CriteriaOperator operator |(CriteriaOperator left, CriteriaOperator right) => Or(left, right);
        public static CriteriaOperator operator !(CriteriaOperator operand) => new UnaryOperator(UnaryOperatorType.Not, operand);

        /// <summary>Writes this criterion in the criteria language.</summary>
        public override string ToString()
        {
            var text = new StringBuilder();
            Write(text, CriteriaLanguage.Instance);
            return text.ToString();
        }

        public override bool Equals(object obj) => obj is CriteriaOperator other && other.GetType() == GetType() && other.ToString() == ToString();

        public override int GetHashCode() => ToString().GetHashCode();

        /// <summary>Writes this criterion with <paramref name="syntax"/> (the criteria language or a where clause).</summary>
        internal abstract void Write(StringBuilder text, CriteriaSyntax syntax);

        /// <summary>Priority used to decide on parentheses (higher binds tighter).</summary>
        internal virtual int Priority => 10;

        internal static void WriteOperand(StringBuilder text, CriteriaOperator operand, CriteriaSyntax syntax, int priority)
        {
            if (ReferenceEquals(operand, null))
            {
                syntax.WriteValue(text, null);
                return;
            }
            bool parens = operand.Priority < priority;
            if (parens) text.Append('(');
            operand.Write(text, syntax);
            if (parens) text.Append(')');
        }
    }

    /// <summary>A column (field) name.</summary>
    [Serializable]
    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty() { }

        public OperandProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; set; }

        internal override void Write(StringBuilder text, CriteriaSyntax syntax) { syntax.WriteProperty(text, PropertyName); }
    }

    /// <summary>A constant value.</summary>
    [Serializable]
    public class OperandValue : CriteriaOperator
    {
        public OperandValue() { }

        public OperandValue(object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        internal override void Write(StringBuilder text, CriteriaSyntax syntax) { syntax.WriteValue(text, Value); }
    }

    /// <summary>A value given later (a "?" in parsed text).</summary>
    [Serializable]
    public class OperandParameter : OperandValue
    {
        public OperandParameter() { }

        public OperandParameter(string parameterName, object value = null) : base(value)
        {
            ParameterName = parameterName;
        }

        public string ParameterName { get; set; }
    }

    /// <summary>Two operands joined by a comparison or arithmetic operator.</summary>
    [Serializable]
    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator() { }

        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type)
        {
            LeftOperand = leftOperand;
            RightOperand = rightOperand;
            OperatorType = type;
        }

        public BinaryOperator(string propertyName, object value, BinaryOperatorType type = BinaryOperatorType.Equal)
            : this(new OperandProperty(propertyName), new OperandValue(value), type) { }

        public BinaryOperator(string propertyName, object value) : this(propertyName, value, BinaryOperatorType.Equal) { }

        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }

        internal override int Priority
        {
            get
            {
                switch (OperatorType)
                {
                    case BinaryOperatorType.Multiply: case BinaryOperatorType.Divide: case BinaryOperatorType.Modulo: return 8;
                    case BinaryOperatorType.Plus: case BinaryOperatorType.Minus: return 7;
                    case BinaryOperatorType.BitwiseAnd: case BinaryOperatorType.BitwiseOr: case BinaryOperatorType.BitwiseXor: return 6;
                    default: return 5;
                }
            }
        }

        internal override void Write(StringBuilder text, CriteriaSyntax syntax)
        {
            WriteOperand(text, LeftOperand, syntax, Priority);
            text.Append(' ').Append(syntax.BinaryOperatorText(OperatorType)).Append(' ');
            WriteOperand(text, RightOperand, syntax, Priority + 1);
        }
    }

    /// <summary>Not, IsNull, unary minus and plus.</summary>
    [Serializable]
    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator() { }

        public UnaryOperator(UnaryOperatorType operatorType, CriteriaOperator operand)
        {
            OperatorType = operatorType;
            Operand = operand;
        }

        public UnaryOperator(UnaryOperatorType operatorType, string propertyName) : this(operatorType, new OperandProperty(propertyName)) { }

        public UnaryOperator(UnaryOperatorType operatorType, object value) : this(operatorType, new OperandValue(value)) { }

        public CriteriaOperator Operand { get; set; }
        public UnaryOperatorType OperatorType { get; set; }

        internal override int Priority => OperatorType == UnaryOperatorType.Not ? 3 : OperatorType == UnaryOperatorType.IsNull ? 5 : 9;

        internal override void Write(StringBuilder text, CriteriaSyntax syntax)
        {
            switch (OperatorType)
            {
                case UnaryOperatorType.IsNull:
                    WriteOperand(text, Operand, syntax, 6);
                    text.Append(" Is Null");
                    break;
                case UnaryOperatorType.Not:
                    if (Operand is UnaryOperator inner && inner.OperatorType == UnaryOperatorType.IsNull)
                    {
                        WriteOperand(text, inner.Operand, syntax, 6);
                        text.Append(" Is Not Null");
                        break;
                    }
                    text.Append("Not ");
                    text.Append('(');
                    WriteOperand(text, Operand, syntax, 0);
                    text.Append(')');
                    break;
                case UnaryOperatorType.Minus: text.Append('-'); WriteOperand(text, Operand, syntax, Priority); break;
                case UnaryOperatorType.Plus: text.Append('+'); WriteOperand(text, Operand, syntax, Priority); break;
                default: text.Append('~'); WriteOperand(text, Operand, syntax, Priority); break;
            }
        }
    }

    /// <summary>A test that a value is null (the older form of UnaryOperator IsNull).</summary>
    [Serializable]
    public class NullOperator : UnaryOperator
    {
        public NullOperator() : base(UnaryOperatorType.IsNull, (CriteriaOperator)null) { }
        public NullOperator(CriteriaOperator operand) : base(UnaryOperatorType.IsNull, operand) { }
        public NullOperator(string propertyName) : base(UnaryOperatorType.IsNull, new OperandProperty(propertyName)) { }
    }

    /// <summary>Operands joined with And or Or.</summary>
    [Serializable]
    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator() : this(GroupOperatorType.And) { }

        public GroupOperator(params CriteriaOperator[] operands) : this(GroupOperatorType.And, operands) { }

        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands) : this(type, (IEnumerable<CriteriaOperator>)operands) { }

        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type;
            Operands = new CriteriaOperatorCollection();
            if (operands != null)
            {
                Operands.AddRange(operands.Where(o => !ReferenceEquals(o, null)));
            }
        }

        public GroupOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; private set; }

        internal override int Priority => OperatorType == GroupOperatorType.And ? 2 : 1;

        /// <summary>Joins the non-null operands; a single operand stands alone, nested groups of the same kind are merged.</summary>
        public static CriteriaOperator Combine(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            var list = new List<CriteriaOperator>();
            foreach (var operand in operands ?? Enumerable.Empty<CriteriaOperator>())
            {
                if (ReferenceEquals(operand, null))
                {
                    continue;
                }
                if (operand is GroupOperator group && group.OperatorType == type)
                {
                    list.AddRange(group.Operands);
                }
                else
                {
                    list.Add(operand);
                }
            }
            return list.Count == 0 ? null : list.Count == 1 ? list[0] : new GroupOperator(type, list);
        }

        public static CriteriaOperator Combine(GroupOperatorType type, params CriteriaOperator[] operands) => Combine(type, (IEnumerable<CriteriaOperator>)operands);

        internal override void Write(StringBuilder text, CriteriaSyntax syntax) { syntax.WriteGroup(text, this); }
    }

    public class CriteriaOperatorCollection : List<CriteriaOperator>
    {
    }

    /// <summary>A test that a value is one of a list.</summary>
    [Serializable]
    public class InOperator : CriteriaOperator
    {
        public InOperator() { Operands = new CriteriaOperatorCollection(); }

        public InOperator(CriteriaOperator leftOperand, IEnumerable<CriteriaOperator> operands) : this()
        {
            LeftOperand = leftOperand;
            Operands.AddRange(operands);
        }

        public InOperator(CriteriaOperator leftOperand, params CriteriaOperator[] operands) : this(leftOperand, (IEnumerable<CriteriaOperator>)operands) { }

        public InOperator(string propertyName, System.Collections.IEnumerable values)
            : this(new OperandProperty(propertyName), values.Cast<object>().Select(v => (CriteriaOperator)new OperandValue(v))) { }

        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperatorCollection Operands { get; private set; }

        internal override int Priority => 5;

        internal override void Write(StringBuilder text, CriteriaSyntax syntax)
        {
            WriteOperand(text, LeftOperand, syntax, 6);
            text.Append(" In (");
            for (int i = 0; i < Operands.Count; i++)
            {
                if (i > 0) text.Append(", ");
                WriteOperand(text, Operands[i], syntax, 0);
            }
            text.Append(')');
        }
    }

    /// <summary>A test that a value lies between two bounds.</summary>
    [Serializable]
    public class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator() { }

        public BetweenOperator(CriteriaOperator testExpression, CriteriaOperator beginExpression, CriteriaOperator endExpression)
        {
            TestExpression = testExpression;
            BeginExpression = beginExpression;
            EndExpression = endExpression;
        }

        public BetweenOperator(string propertyName, object beginValue, object endValue)
            : this(new OperandProperty(propertyName), new OperandValue(beginValue), new OperandValue(endValue)) { }

        public CriteriaOperator TestExpression { get; set; }
        public CriteriaOperator BeginExpression { get; set; }
        public CriteriaOperator EndExpression { get; set; }

        internal override int Priority => 5;

        internal override void Write(StringBuilder text, CriteriaSyntax syntax)
        {
            WriteOperand(text, TestExpression, syntax, 6);
            text.Append(" Between(");
            WriteOperand(text, BeginExpression, syntax, 0);
            text.Append(", ");
            WriteOperand(text, EndExpression, syntax, 0);
            text.Append(')');
        }
    }

    /// <summary>A function call (StartsWith, Contains, IsNullOrEmpty, Upper, ...).</summary>
    [Serializable]
    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator() { Operands = new CriteriaOperatorCollection(); }

        public FunctionOperator(FunctionOperatorType type, IEnumerable<CriteriaOperator> operands) : this()
        {
            OperatorType = type;
            Operands.AddRange(operands);
        }

        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands) : this(type, (IEnumerable<CriteriaOperator>)operands) { }

        public FunctionOperator(string customFunctionName, params CriteriaOperator[] operands)
            : this(FunctionOperatorType.Custom, new CriteriaOperator[] { new OperandValue(customFunctionName) }.Concat(operands)) { }

        public FunctionOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; private set; }

        internal override void Write(StringBuilder text, CriteriaSyntax syntax) { syntax.WriteFunction(text, this); }
    }
}
