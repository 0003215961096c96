// Stand-in for DevExpress (not the real library): writing criteria as criteria text or as a data set / SQL where clause.
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DevExpress.Data.Filtering
{
    /// <summary>How criteria are written: names, values, operators, groups and functions.</summary>
    internal abstract class CriteriaSyntax
    {
        public virtual void WriteProperty(StringBuilder text, string name)
        {
            text.Append('[').Append(name).Append(']');
        }

        public virtual void WriteValue(StringBuilder text, object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    text.Append("null");
                    break;
                case string s:
                    text.Append('\'').Append(s.Replace("'", "''")).Append('\'');
                    break;
                case char c:
                    text.Append('\'').Append(c == '\'' ? "''" : c.ToString()).Append('\'');
                    break;
                case bool b:
                    text.Append(b ? "True" : "False");
                    break;
                case DateTime d:
                    text.Append('#').Append(FormatDate(d)).Append('#');
                    break;
                case Guid g:
                    text.Append('{').Append(g.ToString()).Append('}');
                    break;
                case Enum e:
                    text.Append(Convert.ToInt64(e, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                    break;
                case IFormattable f:
                    text.Append(f.ToString(null, CultureInfo.InvariantCulture));
                    break;
                default:
                    text.Append('\'').Append(value.ToString().Replace("'", "''")).Append('\'');
                    break;
            }
        }

        protected abstract string FormatDate(DateTime date);

        public virtual string BinaryOperatorText(BinaryOperatorType type)
        {
            switch (type)
            {
                case BinaryOperatorType.Equal: return "=";
                case BinaryOperatorType.NotEqual: return "<>";
                case BinaryOperatorType.Greater: return ">";
                case BinaryOperatorType.Less: return "<";
                case BinaryOperatorType.LessOrEqual: return "<=";
                case BinaryOperatorType.GreaterOrEqual: return ">=";
                case BinaryOperatorType.Like: return "Like";
                case BinaryOperatorType.BitwiseAnd: return "&";
                case BinaryOperatorType.BitwiseOr: return "|";
                case BinaryOperatorType.BitwiseXor: return "^";
                case BinaryOperatorType.Divide: return "/";
                case BinaryOperatorType.Modulo: return "%";
                case BinaryOperatorType.Multiply: return "*";
                case BinaryOperatorType.Plus: return "+";
                default: return "-";
            }
        }

        public abstract void WriteGroup(StringBuilder text, GroupOperator group);

        public abstract void WriteFunction(StringBuilder text, FunctionOperator function);

        protected static string FunctionName(FunctionOperator function) => function.OperatorType.ToString();

        protected void WriteCall(StringBuilder text, string name, System.Collections.Generic.IEnumerable<CriteriaOperator> operands)
        {
            text.Append(name).Append('(');
            bool first = true;
            foreach (var operand in operands)
            {
                if (!first) text.Append(", ");
                CriteriaOperator.WriteOperand(text, operand, this, 0);
                first = false;
            }
            text.Append(')');
        }
    }

    /// <summary>The criteria language read by CriteriaOperator.Parse.</summary>
    internal sealed class CriteriaLanguage : CriteriaSyntax
    {
        public static readonly CriteriaLanguage Instance = new CriteriaLanguage();

        protected override string FormatDate(DateTime date)
        {
            return date.TimeOfDay == TimeSpan.Zero ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public override void WriteGroup(StringBuilder text, GroupOperator group)
        {
            string separator = group.OperatorType == GroupOperatorType.And ? " And " : " Or ";
            for (int i = 0; i < group.Operands.Count; i++)
            {
                if (i > 0) text.Append(separator);
                CriteriaOperator.WriteOperand(text, group.Operands[i], this, group.Priority + 1);
            }
        }

        public override void WriteFunction(StringBuilder text, FunctionOperator function)
        {
            if (function.OperatorType == FunctionOperatorType.Custom && function.Operands.FirstOrDefault() is OperandValue name)
            {
                WriteCall(text, Convert.ToString(name.Value), function.Operands.Skip(1));
                return;
            }
            WriteCall(text, FunctionName(function), function.Operands);
        }
    }

    /// <summary>
    /// A where clause for a DataView filter or a SQL query: "[Name] = 'x'", "[Name] like 'x%'", "[A] Is Null",
    /// groups as "((a) And (b))", dates as #MM/dd/yyyy#.
    /// </summary>
    internal sealed class DataSetWhereSyntax : CriteriaSyntax
    {
        public static readonly DataSetWhereSyntax Instance = new DataSetWhereSyntax();

        public override void WriteValue(StringBuilder text, object value)
        {
            if (value == null || value is DBNull)
            {
                text.Append("NULL");
                return;
            }
            base.WriteValue(text, value);
        }

        protected override string FormatDate(DateTime date)
        {
            return date.TimeOfDay == TimeSpan.Zero ? date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) : date.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public override string BinaryOperatorText(BinaryOperatorType type) => type == BinaryOperatorType.Like ? "like" : base.BinaryOperatorText(type);

        public override void WriteGroup(StringBuilder text, GroupOperator group)
        {
            string separator = group.OperatorType == GroupOperatorType.And ? " And " : " Or ";
            text.Append('(');
            for (int i = 0; i < group.Operands.Count; i++)
            {
                if (i > 0) text.Append(separator);
                text.Append('(');
                CriteriaOperator.WriteOperand(text, group.Operands[i], this, 0);
                text.Append(')');
            }
            text.Append(')');
        }

        public override void WriteFunction(StringBuilder text, FunctionOperator function)
        {
            var operands = function.Operands;
            switch (function.OperatorType)
            {
                case FunctionOperatorType.StartsWith:
                case FunctionOperatorType.EndsWith:
                case FunctionOperatorType.Contains:
                    CriteriaOperator.WriteOperand(text, operands[0], this, 6);
                    text.Append(" like ");
                    if (operands[1] is OperandValue value && !(value is OperandParameter))
                    {
                        string pattern = Convert.ToString(value.Value, CultureInfo.InvariantCulture);
                        pattern = function.OperatorType == FunctionOperatorType.StartsWith ? pattern + "%"
                            : function.OperatorType == FunctionOperatorType.EndsWith ? "%" + pattern : "%" + pattern + "%";
                        WriteValue(text, pattern);
                    }
                    else
                    {
                        CriteriaOperator.WriteOperand(text, operands[1], this, 6);
                    }
                    break;
                case FunctionOperatorType.IsNullOrEmpty:
                    text.Append('(');
                    CriteriaOperator.WriteOperand(text, operands[0], this, 6);
                    text.Append(" Is Null Or ");
                    CriteriaOperator.WriteOperand(text, operands[0], this, 6);
                    text.Append(" = '')");
                    break;
                case FunctionOperatorType.IsNull when operands.Count == 1:
                    CriteriaOperator.WriteOperand(text, operands[0], this, 6);
                    text.Append(" Is Null");
                    break;
                case FunctionOperatorType.Custom when operands.FirstOrDefault() is OperandValue name:
                    WriteCall(text, Convert.ToString(name.Value), operands.Skip(1));
                    break;
                default:
                    WriteCall(text, FunctionName(function), operands);
                    break;
            }
        }
    }

    /// <summary>Turns criteria into where clauses.</summary>
    public static class CriteriaToWhereClauseHelper
    {
        /// <summary>The where clause of a DataView filter (also read by SQL back ends): field names in [brackets].</summary>
        public static string GetDataSetWhere(CriteriaOperator criteria)
        {
            if (ReferenceEquals(criteria, null))
            {
                return string.Empty;
            }
            var text = new StringBuilder();
            criteria.Write(text, DataSetWhereSyntax.Instance);
            return text.ToString();
        }
    }
}
