/*
 * Evaluates a display condition. A first data field is compared with either a second data field or
 * fixed text, and ConditionDisplayType can invert the result. Both fields are held in wrappers,
 * and the DataFieldManager set on the expression is handed to both of them. Their values are read
 * fresh on each Evaluate call, so the result follows the current data. Clone builds a copy through
 * the full constructor and then swaps in clones of the wrappers.
 */
using System;
using System.Xml.Serialization;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.Template
{
	public class TemplateBooleanExpression : BooleanExpressionBase, ICloneable
	{
		/// <summary>
		/// Without a first field name, Evaluate returns false and skips the inversion.
		/// </summary>
		public bool IsValidExpression
		{
			get
			{
				return FieldName1 != null && FieldName1.Length > 0;
			}
		}
		
		private TemplateDataFieldWrapper m_dynamicField1 = new TemplateDataFieldWrapper();
        /// <summary>
        /// Private, so XML serialization carries field one only through FieldName1, while
        /// DynamicField2 is public and written whole.
        /// </summary>
        private TemplateDataFieldWrapper DynamicField1
		{
			get { return m_dynamicField1; }
			set { m_dynamicField1 = value; }
		}

		private TemplateDataFieldWrapper m_dynamicField2 = new TemplateDataFieldWrapper();
		public TemplateDataFieldWrapper DynamicField2
		{
			get { return m_dynamicField2; }
			set { m_dynamicField2 = value; }
		}
		
		private bool m_field2IsDataFieldName = false;
		private ConditionDisplayType m_conditionDisplayType = ConditionDisplayType.DisplayIfConditionTrue;
		public ConditionDisplayType ConditionDisplayType
		{
			get { return m_conditionDisplayType; }
			set { m_conditionDisplayType = value; }
		}

		
		/// <summary>
		/// A null display value becomes an empty string, so the comparisons in Evaluate never see
		/// null.
		/// </summary>
		public string DynamicCompareValue1
		{
            get
            {
                object value = DynamicField1.DisplayValue;
				return value == null ? string.Empty : value.ToString();
            }
		}
		
		public string DynamicCompareValue2
		{
			get
			{
				// The flag picks the source of the second value: the second field's display value,
				// or the static text.
				if (Field2IsDataFieldName)
                {
                    object value = DynamicField2.DisplayValue;
					return value == null ? string.Empty : value.ToString();
                }  
                else
					return Field2StaticText;
			}
		}
		
		public bool Field2IsDataFieldName
		{
			get { return m_field2IsDataFieldName; }
			set { m_field2IsDataFieldName = value; }
		}

		private CompareOperator m_op = CompareOperator.Equal;

		public CompareOperator Operator
		{
			get { return m_op; }
			set { m_op = value; }
		}

        public string FieldName1
		{
			get { return DynamicField1.Name; }
			set { DynamicField1.Name = value; }
		}

		public string FieldName2
		{
			get { return DynamicField2.Name; }
			set { DynamicField2.Name = value; }
		}

		private string m_field2StaticText = String.Empty;

		public string Field2StaticText
		{
			get { return m_field2StaticText; }
			set { m_field2StaticText = value; }
		}

		public TemplateBooleanExpression()
		{
		}

        /// <summary>
        /// Only one of FieldName2 and Field2StaticText receives field2String, chosen by
        /// field2IsDataFieldName.
        /// </summary>
        public TemplateBooleanExpression(string fieldName1, CompareOperator op, ConditionDisplayType displayType, bool field2IsDataFieldName, string field2String, DataFieldManager dataFieldManager)
		{
		    this.DataFieldManager = dataFieldManager;
			FieldName1 = fieldName1;
			Operator = op;
			ConditionDisplayType = displayType;
			Field2IsDataFieldName = field2IsDataFieldName;
			if (Field2IsDataFieldName)
            {
				FieldName2 = field2String;
            }
			else
            {
				Field2StaticText = field2String;
            }
		}

		public override bool Evaluate()
		{
			bool returnValue = false;
			
			if (IsValidExpression)
			{
				switch (Operator)
				{
					case CompareOperator.Equal:
						// Ordinal, case-sensitive comparison of the display strings. Field one
						// showing "Active" against static text "Active" gives true; against
						// "active" it gives false.
						returnValue = DynamicCompareValue2.Equals(DynamicCompareValue1);
						break;
					case CompareOperator.NotEqual:
						returnValue = DynamicCompareValue2.Equals(DynamicCompareValue1) == false;
						break;
					case CompareOperator.IsNull:
						// Counts as null when the field's Value is null. For an image field it
						// also counts as null when the raw value equals the database's NullImage;
						// for any other field, when its display string is empty.
						returnValue = (DynamicField1.Value == null) || ((DynamicField1.InternalDataField as FieldImage) != null && (DynamicField1.InternalDataField as FieldImage).GetRawValue(this.DataFieldManager) == CardData.CardDatabase.NullImage) || ((DynamicField1.InternalDataField as FieldImage) == null && DynamicCompareValue1.Equals(String.Empty));
						break;
					case CompareOperator.IsNotNull:
						// For an image field this needs a non-null Value and a raw value other
						// than NullImage. For any other field, only a non-empty display string
						// counts.
						returnValue = (DynamicField1.Value != null && (DynamicField1.InternalDataField as FieldImage) != null && (DynamicField1.InternalDataField as FieldImage).GetRawValue(this.DataFieldManager) != CardData.CardDatabase.NullImage) || ((DynamicField1.InternalDataField as FieldImage) == null && DynamicCompareValue1.Equals(String.Empty) == false);
						break;
				}

				// Any display type other than DisplayIfConditionTrue inverts the result, so Equal
				// being true under DisplayIfConditionFalse returns false. An operator outside the
				// four cases leaves false, which the inversion turns into true.
				return ConditionDisplayType == ConditionDisplayType.DisplayIfConditionTrue ? returnValue : returnValue == false;
			}
			return returnValue;
		}

        [XmlIgnore]
        public override DataFieldManager DataFieldManager
        {
            // The getter reads field one only, while the setter gives both wrappers the same
            // manager.
            get { return this.DynamicField1.DataFieldManager; }
			set { DynamicField2.DataFieldManager = DynamicField1.DataFieldManager = value; }
        }

		public object Clone()
		{
			// The constructor restores names, operator and display type. The wrappers it creates
			// are then replaced by clones of this expression's wrappers.
			TemplateBooleanExpression newExp = new TemplateBooleanExpression(FieldName1, Operator, ConditionDisplayType, Field2IsDataFieldName, Field2IsDataFieldName ? FieldName2 : Field2StaticText, this.DataFieldManager);
			newExp.DynamicField1 = (TemplateDataFieldWrapper)DynamicField1.Clone();
			newExp.DynamicField2 = (TemplateDataFieldWrapper)DynamicField2.Clone();
			return newExp;
		}
	}


}
