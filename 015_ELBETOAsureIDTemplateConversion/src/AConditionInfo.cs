/*
 * Holds one field condition read from a template buffer and turns it into a
 * TemplateBooleanExpression for the new template model. FromBuffer fills in the action, the
 * operator, the index of the referenced field and the comparison text. The caller must then set
 * m_pField to the referenced field. Until it does, ToBooleanExpressionBase sets only the
 * DataFieldManager.
 */
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// AConditionInfo is used to store template related conditions for enabling/disabling fields.
    /// </summary>
    public class AConditionInfo
    {
        public enum Action
        {
            actNone,
            actPrint,
            actRequired
        }

        /// <summary>
        /// Each operator and its opposite share a magnitude with opposite signs, for example opGT 2
        /// and opLTE -2. This is why FromBuffer reads the operator as a signed byte.
        /// </summary>
        public enum Operator
        {
            opNone = 0,		// not yet defined
            opEqual = 1,
            opNotEqual = -1,
            opGT = 2,
            opLT = 3,
            opGTE = -3,
            opLTE = -2,
            opIsEmpty = -4,
            opNotEmpty = 4,
            opIsNull = -5,
            opNotNull = 5
        };

        /// <summary>
        /// Index of the referenced field as stored in the buffer. m_pField is the resolved field,
        /// and FromBuffer resets it to null.
        /// </summary>
        public int m_iField;
        public Action m_act;
        public Operator m_op;
        public AFieldDataInfo m_pField;
        public string m_Value;

        /// <summary>
        /// opNone is grouped with the negated operators, so it also flips the display type in
        /// ToBooleanExpressionBase.
        /// </summary>
        public static bool IsNotOperation(Operator op)
        {
            if (op == Operator.opNotEmpty || op == Operator.opNotEqual || op == Operator.opNotNull || op == Operator.opNone)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Negated operators map to their positive comparison, so opNotEqual gives Equal, and the
        /// display type carries the negation instead. opIsEmpty, opNotEmpty and unknown values fall
        /// through to Equal.
        /// </summary>
        public static CompareOperator CovertCompareOperator(Operator op)
        {
            switch (op)
            {
                case Operator.opEqual: return CompareOperator.Equal; 
                case Operator.opNotEqual: return CompareOperator.Equal;
                case Operator.opNone: return CompareOperator.Equal;
                case Operator.opGT: return CompareOperator.GreaterThan;
                case Operator.opGTE: return CompareOperator.GreaterThanEquals;
                case Operator.opLT: return CompareOperator.LessThan;
                case Operator.opLTE: return CompareOperator.LessThanEquals;
                case Operator.opIsNull: return CompareOperator.IsNull;
                case Operator.opNotNull: return CompareOperator.IsNotNull;
            }
            return CompareOperator.Equal;
        }


        /// <summary>
        /// The layout is one action byte, one signed operator byte, a four-byte field index and a
        /// length-prefixed string. Returns the offset just past the string.
        /// </summary>
        public int FromBuffer(byte[] inBuffer, int offset)
        {
            int localoffset = offset;
            m_pField = null;
            m_act = (Action)inBuffer[localoffset++];
            m_op =  (Operator)(sbyte)inBuffer[localoffset++];

            m_iField = ACardDefs.GetBufferData<int>(inBuffer, localoffset);
            localoffset += 4;
            m_Value = ACardDefs.GetWangString(inBuffer, ref localoffset);
            return localoffset;
        }

        public BooleanExpressionBase ToBooleanExpressionBase(DataFieldManager dfm)
        {
            TemplateBooleanExpression booleanExpression = new TemplateBooleanExpression();

            booleanExpression.DataFieldManager = dfm;

            if (m_pField != null)
            {
                booleanExpression.FieldName1 = m_pField.Name;

                // An XOR of "no action" with "negated operator" picks the display type. actPrint
                // with opEqual gives DoNotDisplay. actPrint with opNotEqual gives DoNotPrint, and
                // so does actNone with opEqual.
                if (m_act == Action.actNone ^ IsNotOperation(m_op))
                    booleanExpression.ConditionDisplayType = ConditionDisplayType.DoNotPrint;
                else
                    booleanExpression.ConditionDisplayType = ConditionDisplayType.DoNotDisplay;

                booleanExpression.Operator = CovertCompareOperator(m_op);
                booleanExpression.Field2StaticText = m_Value;
            }
            return booleanExpression;
        }
    }
}
