using System;
using System.Collections.Generic;
using System.Drawing;
using ELBETO.AsureID.Template.DataField;
using System.Xml.Serialization;
using ELBETO.AsureID.Printing;
using Orientation = System.Windows.Forms.Orientation;
using Properties = ELBETO.AsureID.Core.Properties;

namespace ELBETO.AsureID.Template.Objects
{
	/// <summary>
	/// Joins the draw strings of its child text objects into one text and draws runs in each
	/// child's own font; "add" and "subtract" operator entries combine their neighbours
	/// numerically.
	/// </summary>
	public class TemplateObjectCompoundField:TemplateObjectText
	{
        internal const uint INDIVIDUAL_FIELD_FONT_VERSION = 1;
        public event EventHandler<ObjectChangedEventArgs<TemplateCompoundFieldList>> CompoundFieldListChanged;
		#region Private Members
        /// <summary>
        /// Starts empty with capacity 1; the list holds child text objects, not strings, and
        /// Dispose sets it to null, so no member may be used after Dispose.
        /// </summary>
        private TemplateCompoundFieldList m_compoundFieldList = new TemplateCompoundFieldList(1); // 1 is the minimum viable size...
		#endregion

		#region Public Members
		public TemplateObjectCompoundField()
		{
			// Marks objects created by this class as using individual per-field fonts.
			Version=INDIVIDUAL_FIELD_FONT_VERSION;
		}
        [XmlIgnore]
		public override ELBETO.AsureID.Template.DataFieldManager DataFieldManager
		{
			get
			{
				return base.DataFieldManager;
			}
			set
			{
				// Children share the parent's manager; a child added after this setter runs keeps
				// whatever manager it had until the property is set again.
				base.DataFieldManager = value;
				foreach(TemplateObjectText templateObject in this.CompoundFieldList)
					templateObject.DataFieldManager = this.DataFieldManager;
			}
		}
		public override bool ChildBind
		{
			get
			{
				// True if any child is child-bound; with no children this returns false even if
				// the base field is bound.
				foreach(TemplateObjectText templateObject in this.CompoundFieldList)
                    if (templateObject.ChildBind)
						return true; // Return true if any compound fields have child bind
				return false; // if we get to this point, no compound fields have child bind.
			}
			set
			{
				// Sets only the children; the object's own field binding is left unchanged.
				foreach(TemplateObjectText templateObject in CompoundFieldList)
					templateObject.ChildBind=value;
			}
		}
		public override bool MasterBind
		{
			get
			{
				foreach(TemplateObjectText templateObject in this.CompoundFieldList)
					if (templateObject.MasterBind)
						return true; // Return true if any compound fields have master bind
				return false; // if we get to this point, no compound fields have master bind.
			}
			set
			{
				foreach(TemplateObjectText templateObject in CompoundFieldList)
					templateObject.MasterBind=value;
			}
		}
        public TemplateCompoundFieldList CompoundFieldList
		{
			get
			{
				return m_compoundFieldList;
			}
			set
			{
				// Reference comparison: assigning the same list instance raises no events, even if
				// its contents changed.
				if (m_compoundFieldList!=value)
				{
                    TemplateCompoundFieldList oldVal = this.m_compoundFieldList;
					m_compoundFieldList=value;
                    if (this.CompoundFieldListChanged != null)
                        this.CompoundFieldListChanged(this, new ObjectChangedEventArgs<TemplateCompoundFieldList>(oldVal, value));
					FirePropertiesChanged(false);
				}
			}
		}
		/// <summary>
		/// Always false, whatever the children are linked to.
		/// </summary>
		public override bool IsLiveLinkField
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Always false, so a compound field is never offered for cloning, even though Clone is
		/// overridden below.
		/// </summary>
		public override bool SupportsCloning
		{
			get
			{
				return false;
			}
		}
		public override bool UsesTemplateBindDataSource
		{
			get
			{
				foreach(TemplateObjectText templateObject in this.CompoundFieldList)
					if (templateObject.UsesTemplateBindDataSource)
						return true;
				return false;
			}
		}

        /// <summary>
        /// Matches only child field names, exactly and case-sensitively; the object's own FieldName
        /// is not checked, and a null child name throws.
        /// </summary>
        public override bool ContainsField(string fieldName)
        {
            foreach ( ITemplateDataContainer container in this.CompoundFieldList )
            {
                if (container.FieldName.Equals(fieldName))
                    return true;
            }

            return false;
        }
        
        #endregion

        #region ITemplateDataContainer Members

		public override string GetDrawString(CardMode displayMode)
        {
            switch ( displayMode )
            {
                case CardMode.DesignPreview :
                    // Falls back to the bracketed field name when no child yields preview text, so
                    // the designer never shows a blank object.
                    string str = GetDrawString(CardMode.Preview);

                        if (string.IsNullOrEmpty(str))
                            return GetDrawString(CardMode.Design);
                        else
                            return str;

                case CardMode.Design:
                    return GetFieldNameInBrackets();
                default:
                    // get all fields in correct order and return string
                    if (this.CompoundFieldList != null && this.CompoundFieldList.Count > 0)
                        {
                            string strTotal = "";
                            foreach(TemplateObjectText templateObject in this.CompoundFieldList)
                            {
                                // With n children this makes n intermediate strings; the children
                                // keep their list order, with no separators added.
                                strTotal += templateObject.GetDrawString(displayMode);
                            }
                            return strTotal;
                        }
                        else
                        {
                            return "";
                        }
            }
		}

        protected override string GetFieldNameInBrackets()
        {
            return "<<" + FieldName + ">>";
        }

		/// <summary>
		/// Draws the text of this object into the given rectangle,
		/// using the individual fonts of the compound fields where they differ.
		/// </summary>
		/// <param name="renderInfo">Render information of the card side.</param>
		/// <param name="drawRect">Rectangle to draw into.</param>
		public override void DrawText( CardSideRenderInfo renderInfo, Rectangle drawRect )
		{
            // NOTE: Multiple font drawing...
            // This code is used to draw text controls with MULTIPLE FONTS.
            // 
            // We use the single font rendering technique where only one text entry results, for speed, as the overwhelming majority of objects IS single font!
            //

            ICardSide templateToPaint = renderInfo.CardSide;
            List<TextInfo> textList = new List<TextInfo>();
            // A single run is enough in plain design mode or with no children; all other cases
            // build one run per child.
            if ((templateToPaint.DisplayMode == CardMode.Design && !renderInfo.ShowDataFieldsForCompoundFieldsInDesignMode) || this.CompoundFieldList.Count == 0)
            {
                // design mode without data fields shown, or no fields: a single string in the object's font.
                textList.Add(new TextInfo(this.GetDrawString(templateToPaint.DisplayMode), FontName, FontHeight * templateToPaint.ZoomFactor, this.FontStyle, TextColor));
            }
            else
            {
                List<TextInfo> newTextList = new List<TextInfo>(CompoundFieldList.Count);
                // A false result means a child could not supply DesignPreview data; only then is
                // design text tried instead.
                if (!GetTextInfoList(renderInfo, templateToPaint.DisplayMode, out newTextList))
                {
                    // This cards fields are bound to other cards.
                    // try the design mode.
                     if (templateToPaint.DisplayMode == CardMode.DesignPreview)
                         GetTextInfoList(renderInfo, CardMode.Design, out newTextList);
                }

                for (int newTextIndex = 0; newTextIndex < newTextList.Count; newTextIndex++)
                {
                    TextInfo ti = newTextList[newTextIndex];
                    if (newTextIndex > 0)
                    {
                        TextInfo endTextInfo = textList[textList.Count - 1];
                        // Runs are merged only when neither is a line break and the fonts match. A
                        // blank run is merged only if it is last or the next run has the same
                        // font; otherwise it is kept separate.
                        if (ti.Text != Environment.NewLine && endTextInfo.Text != Environment.NewLine &&
                            endTextInfo.SameFontProperties(ti) && ((ti.Text.Trim().Length > 0 || newTextIndex == newTextList.Count - 1) || ti.SameFontProperties(newTextList[newTextIndex + 1])))
                        {
                            // Changes the TextInfo already in textList, which is the same instance
                            // returned by GetTextInfoList, so the source list changes as well.
                            endTextInfo.Text = endTextInfo.Text + ti.Text;
                        }
                        else
                        {
                            textList.Add(ti); // add it.
                        }
                    }
                    else
                        textList.Add(ti); // add it.
                }
            }
            // A single entry is drawn with the object's text drawer, several entries
            // with the multi-font drawer, taking rotation, alignment and reduce-to-fit into account.
          
            if (textList.Count == 1)
            {
                // One run keeps the object's own text drawer, which is faster than the multi-font
                // path.
                m_drawText.UpdateFont(textList[0].FontName, textList[0].FontHeight, textList[0].FontStyle);
                m_drawText.DrawText(renderInfo.GraphicsContext, textList[0].Text, drawRect, m_brushText);
            }
            else
            {
                // Several runs go through a drawer that is created and disposed for each call.
                using (MultiFontTextDraw textDraw = new MultiFontTextDraw())
                {
                    textDraw.Angle = this.Rotation;
                    textDraw.ReduceToFit = this.ReduceToFit;
                    textDraw.AlignHorizontal = this.HorizontalAlignment;
                    textDraw.AlignVertical = this.VerticalAlignment;
                    textDraw.DrawText(renderInfo.GraphicsContext, textList, drawRect);
                }
            }
        }

        /// <summary>
        /// Builds one run per child, with font height converted to document units. It returns false
        /// as soon as a child in DesignPreview mode reports another mode.
        /// </summary>
        private bool GetTextInfoList(CardSideRenderInfo renderInfo, CardMode cardMode, out List<TextInfo> textInfoList)
        {
            textInfoList = new List<TextInfo>(CompoundFieldList.Count);
            for (int i = 0; i < CompoundFieldList.Count; i++)
            {
                TemplateObjectText textObject = CompoundFieldList[i];
                CardMode retrievedMode;
                string drawStr = textObject.GetDrawString(cardMode, out retrievedMode);
                if (cardMode == CardMode.DesignPreview && retrievedMode != CardMode.DesignPreview)
                    return false;
                Graphics g = renderInfo.GraphicsContext;
                // Example: FontHeight 10 with PageScale 1 in Point units converts to about 41.7
                // document units (1/300 inch).
                textInfoList.Add(new TextInfo(drawStr, textObject.FontName, UnitConverter.ConvertUnits(g, Orientation.Vertical, textObject.FontHeight * g.PageScale, g.PageUnit, GraphicsUnit.Document), textObject.FontStyle, textObject.FillColor));
            }


            string addIdentifier = string.Format("{0}{1}{2}", Properties.Resources.DataFieldOpenBracket, Properties.Resources.FieldPreFixOperatorAddText, Properties.Resources.DataFieldCloseBracket);
            string subIdentifier = string.Format("{0}{1}{2}", Properties.Resources.DataFieldOpenBracket, Properties.Resources.FieldPreFixOperatorSubText, Properties.Resources.DataFieldCloseBracket);
            //Loop through the controls contained in the textControl
            for (int i = 0; i < this.CompoundFieldList.Count; i++)
            {
                // an arithmetic operator may be in the compound field
                if ((string.Equals(this.CompoundFieldList[i].FieldName, addIdentifier)) ||
                    (string.Equals(this.CompoundFieldList[i].FieldName, subIdentifier)))
                {
                    // Rebuilds the whole list from scratch each time an operator is found. Its
                    // return value is ignored, so a false result from it still leads to true here.
                    PerformOperation(renderInfo, cardMode, out textInfoList);

                }

            }


            return true;
        }

        /// <summary>
        /// Reduces "value operator value" triples from left to right into one result run using the
        /// operator's font. After every reduction the scan restarts at 0.
        /// </summary>
        private bool PerformOperation(CardSideRenderInfo renderInfo, CardMode cardMode, out List<TextInfo> textInfoList)
        {
            textInfoList = new List<TextInfo>(CompoundFieldList.Count);

            CardMode retrievedMode;


            List<TextInfo> textInfoListSk = new List<TextInfo>(CompoundFieldList.Count);
            List<TextInfo> textInfoListTemp = new List<TextInfo>(CompoundFieldList.Count);

            string sAdd = string.Format("{0}{1}{2}", Properties.Resources.DataFieldOpenBracket, Properties.Resources.FieldPreFixOperatorAddText, Properties.Resources.DataFieldCloseBracket);
            string sSub = string.Format("{0}{1}{2}", Properties.Resources.DataFieldOpenBracket, Properties.Resources.FieldPreFixOperatorSubText, Properties.Resources.DataFieldCloseBracket);

            // Extract all the fields present in the compound field list
            // and store the result string in textInfoListSk

            //Loop through the controls contained in the textControl
            for (int iCtrlIndex = 0; iCtrlIndex < this.CompoundFieldList.Count; iCtrlIndex++)
            {
                if ((string.Equals(this.CompoundFieldList[iCtrlIndex].FieldName, sAdd)) ||
                    (string.Equals(this.CompoundFieldList[iCtrlIndex].FieldName, sSub)))
                {
                    TemplateObjectText textOpObj = this.CompoundFieldList[iCtrlIndex];
                    // Sets the operator child's label so its draw string becomes "+" or "-"; the
                    // later scan finds operators only by that text.
                    if (string.Equals(this.CompoundFieldList[iCtrlIndex].FieldName, sAdd))
                        textOpObj.LabelText = "+";
                    else
                        textOpObj.LabelText = "-";

                    string drawStr = textOpObj.GetDrawString(cardMode, out retrievedMode);

                    Graphics g = renderInfo.GraphicsContext;
                    textInfoListSk.Add(new TextInfo(drawStr, textOpObj.FontName, UnitConverter.ConvertUnits(g, Orientation.Vertical, textOpObj.FontHeight * g.PageScale, g.PageUnit, GraphicsUnit.Document), textOpObj.FontStyle, textOpObj.FillColor));

                }
                else
                {
                    TemplateObjectText textOpObj = this.CompoundFieldList[iCtrlIndex];
                    string drawStr = textOpObj.GetDrawString(cardMode, out retrievedMode);
                    if (cardMode == CardMode.DesignPreview && retrievedMode != CardMode.DesignPreview)
                        return false;
                    Graphics g = renderInfo.GraphicsContext;
                    textInfoListSk.Add(new TextInfo(drawStr, textOpObj.FontName, UnitConverter.ConvertUnits(g, Orientation.Vertical, textOpObj.FontHeight * g.PageScale, g.PageUnit, GraphicsUnit.Document), textOpObj.FontStyle, textOpObj.FillColor));

                }

            }

            // Update the information from textInfoListSk to textInfoListTemp with respect to the arithmetic operation
            textInfoListTemp = new List<TextInfo>();
            string sStrLhs, sStrRhs;
            int iLhsInt, iRhsInt;
            decimal dLhsDec, dRhsDec;
            // delete the operators from the list
            for (int i = 0; i < textInfoListSk.Count; i++)
            {
                string sResult = string.Empty;
                // Any child whose text is exactly "+" or "-" is treated as an operator, whether it
                // is an operator field or not. An operator at the very start or end has no side to
                // take and is copied as it is.
                if (string.Equals(textInfoListSk[i].Text, "+") && i > 0 && i < textInfoListSk.Count - 1)
                {
                    //perform calc here
                    sStrLhs = textInfoListSk[i - 1].Text;
                    sStrRhs = textInfoListSk[i + 1].Text;

                    // If both sides are empty, nothing is reduced and the operator is copied to the
                    // temp list as it is, so the temp list keeps step with textInfoListSk.
                    if (!string.IsNullOrEmpty(sStrLhs) || !string.IsNullOrEmpty(sStrRhs))
                    {
                        if (int.TryParse(sStrLhs, out iLhsInt))
                        {
                            // Example: "3" + "4.5" gives "7.5" and "3" + "abc" gives "3abc".
                            // Parsing uses the current culture, and int overflow is not checked.
                            if (int.TryParse(sStrRhs, out iRhsInt))//both int
                                sResult = (iLhsInt + iRhsInt).ToString();
                            else if (decimal.TryParse(sStrRhs, out dRhsDec))//LHS - int, RHS - dec
                                sResult = (iLhsInt + dRhsDec).ToString();
                            else//could be a string
                                sResult = iLhsInt.ToString() + sStrRhs;
                        }
                        else if (decimal.TryParse(sStrLhs, out dLhsDec))
                        {
                            if (decimal.TryParse(sStrRhs, out dRhsDec))//both dec
                            {
                                sResult = (dLhsDec + dRhsDec).ToString();

                            }
                            else if (int.TryParse(sStrRhs, out iRhsInt))//LHS - dec, RHS - int
                                sResult = (dLhsDec + iRhsInt).ToString();
                            else//could be a string
                                sResult = dLhsDec.ToString() + sStrRhs;
                        }
                        else
                        {
                            // Neither side is numeric, so the two texts are joined, for example
                            // "A" + "B" gives "AB".
                            sResult = sStrLhs + sStrRhs;

                        }

                        // remove all the 3 elements (LHS, + and RHS) and insert the result as a new textInfo
                        textInfoListTemp.RemoveAt(i - 1);
                        // The run keeps the operator's font height, which is already in document
                        // units.
                        textInfoListTemp.Add(new TextInfo(sResult, textInfoListSk[i].FontName, textInfoListSk[i].FontHeight, textInfoListSk[i].FontStyle, textInfoListSk[i].FontColor));

                        //i - 1 //i //skip i + 1
                        for (int j = i + 2; j < textInfoListSk.Count; j++)
                            textInfoListTemp.Add(textInfoListSk[j]);

                        textInfoListSk.Clear();
                        textInfoListSk = textInfoListTemp;
                        textInfoListTemp = new List<TextInfo>();
                        // Set to -1 so that the loop's i++ restarts the scan at 0 on the reduced
                        // list.
                        i = -1;
                    }
                    else
                        textInfoListTemp.Add(textInfoListSk[i]);


                }
                else if (string.Equals(textInfoListSk[i].Text, "-") && i > 0 && i < textInfoListSk.Count - 1)
                {

                    //perform calc here
                    sStrLhs = textInfoListSk[i - 1].Text;
                    sStrRhs = textInfoListSk[i + 1].Text;

                    // A subtraction with a non-numeric side leaves sResult empty and takes the
                    // else branch below.
                    if (!string.IsNullOrEmpty(sStrLhs) || !string.IsNullOrEmpty(sStrRhs))
                    {
                        if (int.TryParse(sStrLhs, out iLhsInt))
                        {
                            if (int.TryParse(sStrRhs, out iRhsInt))//both int
                                sResult = (iLhsInt - iRhsInt).ToString();
                            else if (decimal.TryParse(sStrRhs, out dRhsDec))//LHS - int, RHS - dec
                                sResult = (iLhsInt - dRhsDec).ToString();

                        }
                        else if (decimal.TryParse(sStrLhs, out dLhsDec))
                        {
                            if (decimal.TryParse(sStrRhs, out dRhsDec))//both dec
                            {
                                sResult = (dLhsDec - dRhsDec).ToString();

                            }
                            else if (int.TryParse(sStrRhs, out iRhsInt))//LHS - dec, RHS - int
                                sResult = (dLhsDec - iRhsInt).ToString();

                        }

                        if (!string.IsNullOrEmpty(sResult))
                        {
                            textInfoListTemp.RemoveAt(i - 1);
                            textInfoListTemp.Add(new TextInfo(sResult, textInfoListSk[i].FontName, textInfoListSk[i].FontHeight, textInfoListSk[i].FontStyle, textInfoListSk[i].FontColor));

                            //i - 1 //i //skip i + 1
                            for (int j = i + 2; j < textInfoListSk.Count; j++)
                                textInfoListTemp.Add(textInfoListSk[j]);

                            textInfoListSk.Clear();
                            textInfoListSk = textInfoListTemp;
                            textInfoListTemp = new List<TextInfo>();
                            i = -1;
                        }
                        else
                        {
                            // A failed subtraction replaces the operator with an empty run and
                            // keeps the right-hand side. Example: "A" - "B" becomes "A","","B".
                            textInfoListTemp.Add(new TextInfo(sResult, textInfoListSk[i].FontName, textInfoListSk[i].FontHeight, textInfoListSk[i].FontStyle, textInfoListSk[i].FontColor));

                            //i //i + 1
                            for (int j = i + 1; j < textInfoListSk.Count; j++)
                                textInfoListTemp.Add(textInfoListSk[j]);

                            textInfoListSk.Clear();
                            textInfoListSk = textInfoListTemp;
                            textInfoListTemp = new List<TextInfo>();
                            i = -1;
                        }


                    }
                    else
                        textInfoListTemp.Add(textInfoListSk[i]);

                }
                else
                {
                    textInfoListTemp.Add(new TextInfo(textInfoListSk[i].Text, textInfoListSk[i].FontName, textInfoListSk[i].FontHeight, textInfoListSk[i].FontStyle, textInfoListSk[i].FontColor));
                }
            }

            // Returns the reduced list, not textInfoListTemp, which holds only the partial copies
            // from the last pass.
            textInfoList = textInfoListSk;
            return true;
        }

		#endregion


        #region ICloneable Members

        public override object Clone()
        {
            // The base clone may already copy list entries; children are added here as deep
            // clones.
            TemplateObjectCompoundField cloned = (TemplateObjectCompoundField)base.Clone();
            foreach (TemplateObjectText clonedField in this.CompoundFieldList)
                cloned.CompoundFieldList.Add((TemplateObjectText)clonedField.Clone());
            return cloned;
        }

        #endregion

        #region IDisposable Implementation

        public override void Dispose( ICard card, bool disposeDataField )
        {
            foreach ( TemplateObjectText obj in this.CompoundFieldList )
            {
                obj.Dispose( card, disposeDataField );
            }

            // The children are disposed first, then the list is cleared and released, and only
            // then is the base field disposed.
            CompoundFieldList.Clear();
            CompoundFieldList = null;

            base.Dispose( card, disposeDataField );
        }

        #endregion
    }

    /// <summary>
    /// A wrapped type - this typed-list provides strongly typed template control for UI rendering.
    /// This is for the compound fields object.
    /// </summary>
    public class TemplateCompoundFieldList : List<TemplateObjectText>
    {
        #region Public Members

        /// <summary>
        /// Typed list kept so XML serialization and the UI see TemplateObjectText entries.
        /// </summary>
        public TemplateCompoundFieldList( int capacity ) : base( capacity ) { }

        #endregion
    }
}
