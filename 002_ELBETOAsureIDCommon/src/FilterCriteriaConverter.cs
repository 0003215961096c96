using System;
using System.Collections.Generic;
using System.Linq;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.CardData;
using DevExpress.Data.Filtering;

namespace ELBETO.AsureID.Common
{
    /// <summary>
    /// Converts a grid filter into the FilterBy text of a QueryContext, written in the syntax of
    /// the data source that owns the key field.
    /// </summary>
    public static class FilterCriteriaConverter
    {
        private static string JET_IS_NULL_STRING = "is null";
        private static string STANDARD_IS_NULL_STRING = "Is Null";

        private static string JET_IS_NOT_NULL_STRING = "is not null";
        private static string STANDARD_IS_NOT_NULL_STRING = "Is Not Null";

        /// <summary>
        /// Returns a QueryContext with FilterBy never assigned in these cases: the criteria are
        /// null, a matching field is the template-name field, a matching field comes from a
        /// different data source or table than the key field, or a matching field is a FieldList.
        /// If no field name occurs in the filter at all, FilterBy is set to an empty string. An
        /// ArgumentException passes through unchanged. Any other exception is wrapped in an
        /// ArgumentException that carries the resource message.
        /// </summary>
        public static QueryContext FilterCriteriaToQueryContext(CriteriaOperator criteriaOperator,
                                                                DataFieldManager dataFieldManager)
        {
            var qc = new QueryContext();
            try
            {
                if (criteriaOperator == null)
                    return qc;


                // The replacements below expect each field name in this text to be enclosed in
                // square brackets, as "[Name]".
                string filterBy = CriteriaToWhereClauseHelper.GetDataSetWhere(criteriaOperator);


                bool bindingListContainsFields = false;

                //this flag is a work around to handle the issue resulting when using fields 
                //from a data source of type Active Directory;
                //Active Directory uses an LDAP query which doesn't use
                //the same field names specified in the Asure ID field info
                //(i.e. use "g.name" instead of "name")
                bool applyActiveDirectoryFilterFix = false;
                foreach (ITemplateField fld in dataFieldManager)
                {

                    // A field counts as present only when its name appears enclosed in square
                    // brackets, as "[Name]".
                    if (!filterBy.Contains(String.Format("[{0}]", fld.Name)))
                        continue;
                    //field will either have been specified as
                    //the change user profile field or as a field
                    //used in the current template
                    bindingListContainsFields = true;

                    //filtering against change user query profile
                    if (fld.DBName == "#TEMPLATE#NAME#")
                        return qc;

                    //ignore fields not matching current table
                    if (!fld.DataSource.Equals(dataFieldManager.KeyField.DataSource) ||
                        (fld.TableName != dataFieldManager.KeyField.TableName))
                        return qc;

                    // A FieldList field ends the conversion for the whole filter, not only for
                    // this field.
                    if (fld is FieldList)
                    {
                        return qc;
                    }

                    //replace names enclosed in '[]' with db names enclosed in the same
                    filterBy = filterBy.Replace(String.Format("[{0}]", fld.Name), String.Format("[{0}]", fld.DBName));

                    // For LDAP and Active Directory the bracketed name becomes "name=", so "[cn]"
                    // turns into "cn=". The LDAP clean-up itself runs once, after all fields are
                    // processed.
                    if ((fld.DataSource.ProviderType == DataSource.ProviderTypeEnum.LDAP) ||
                        (fld.DataSource.ProviderType == DataSource.ProviderTypeEnum.ACTIVE_DIRECTORY))
                    {

                        //create a flag to indicate this sources uses LDAP syntax,
                        //which we'll use to apply a fix to the filter string
                        //specified by the users
                        //NOTE: Active Directory query uses LDAP, however Asure ID has
                        //no Active Directory-specific fields
                        applyActiveDirectoryFilterFix = true;


                        //the filter must be converted to an LDAP query
                        //which uses non-standard fields
                        filterBy = filterBy.Replace(String.Format("[{0}]", fld.DBName), String.Format("{0}=", fld.DBName));
                        
                        //strip away the percent signs
                        //NOTE: this is specific to AND or OR operation;
                        //depending on the operation, it must be
                        //handled differently
                        if (fld.DBName.ToUpper() == "DISTINGUISHEDNAME")
                        {
                            // Snapshot taken so the string can be restored if the percent removal
                            // below throws.
                            String copyFilterBy = String.Copy(filterBy);
                            try
                            {
                                // Removes the first two '%' after "distinguishedName=", so Like
                                // '%OU=Staff%' becomes Like 'OU=Staff'. If that text or either
                                // percent sign is missing, IndexOf returns -1 and Remove throws.
                                // The catch then restores the string unchanged, including the
                                // first removal.
                                int indexOfIsOperatorStart = filterBy.IndexOf(String.Format("{0}=", fld.DBName));
                                int firstPercentIndex = filterBy.IndexOf("%", indexOfIsOperatorStart);
                                //find the second index  - we+ expect the index of the first percent sign
                                //to come before the first character in the search string
                                int secondPercentIndex = filterBy.IndexOf(@"%", firstPercentIndex + 1);
                                filterBy = filterBy.Remove(firstPercentIndex, 1); //remote first percent
                                // secondPercentIndex was measured before the first removal, so it
                                // is one position too far. With "'%ab%'", the indexes are 1 and 4
                                // and the second removal happens at 3.
                                filterBy = filterBy.Remove(secondPercentIndex - 1, 1); //minus one accounts for the previous removal
                            }
                            catch (Exception)
                            {
                                filterBy = copyFilterBy;
                            }


                        }
                    }
                    else
                    {
                        // A boolean is filtered by its displayed text ('Yes', 'True' and so on per
                        // fld.Format), but the database stores a key value. Only the top-level
                        // operator is examined here.
                        if (fld.FieldType == DataFieldType.BOOLEAN)
                        {
                            if (criteriaOperator is BinaryOperator)
                            {
                                var op = criteriaOperator as BinaryOperator;
                                string booleanTrueString =  FieldBool.GetBooleanString(true, fld.Format);
                                string trueValueString = String.Format("'{0}'", booleanTrueString);
                                string booleanFalseString =  FieldBool.GetBooleanString(false, fld.Format);
                                string falseValueString = String.Format("'{0}'", booleanFalseString);

                                // This comparison is case-sensitive. Replace rewrites every
                                // occurrence of the quoted text in the whole filter, not just this
                                // operand.
                                if (op.RightOperand.ToString().Equals(trueValueString))
                                    filterBy = filterBy.Replace(trueValueString,
                                                                fld.GetKeyValueFromDisplayedValue(booleanTrueString).
                                                                    ToString());
                                else if (op.RightOperand.ToString().Equals(falseValueString))
                                    filterBy = filterBy.Replace(falseValueString,
                                                                fld.GetKeyValueFromDisplayedValue(booleanFalseString).
                                                                    ToString());

                            }

                            if (criteriaOperator is FunctionOperator)
                            {
                                var op = criteriaOperator as FunctionOperator;
                                // Operands[1] holds the typed search text. Its quotes are trimmed
                                // so it can be compared with the display strings.
                                string rightSide = op.Operands[1].ToString();
                                rightSide = rightSide.Trim(new char[] { '\'' });
                                string booleanTrueString =  FieldBool.GetBooleanString(true, fld.Format);
                                string trueValueString = String.Format("'{0}'", booleanTrueString);
                                string booleanFalseString =  FieldBool.GetBooleanString(false, fld.Format);
                                string falseValueString = String.Format("'{0}'", booleanFalseString);

                                //Access Jet
                                if (fld.DataSource.ProviderType == DataSource.ProviderTypeEnum.JET)
                                {
                                    if (FunctionOperatorType.StartsWith == op.OperatorType)
                                    {
                                        // StartsWith is rendered as a LIKE pattern, so typing Y
                                        // against a true string of "Yes" turns 'Y%' into the key
                                        // value for true. Text that is not a prefix of the true
                                        // string always maps to the false key value, even when it
                                        // matches neither string.
                                        var searchVal = String.Format("'{0}{1}'", rightSide, "%");
                                        //we want to convert the search value to a numeric value we can search
                                        //against the database for
                                        if (booleanTrueString.StartsWith(rightSide,
                                                                         StringComparison.CurrentCultureIgnoreCase))
                                            filterBy =
                                                filterBy.Replace(searchVal,
                                                                 fld.GetKeyValueFromDisplayedValue(booleanTrueString).ToString());
                                        else
                                            filterBy =
                                                filterBy.Replace(searchVal,
                                                                 fld.GetKeyValueFromDisplayedValue(booleanFalseString).
                                                                     ToString());
                                    }
                                    else if (FunctionOperatorType.EndsWith == op.OperatorType)
                                    {
                                        var searchVal = String.Format("'{0}{1}'", "%", rightSide);

                                        //we want to convert the search value to a numeric value we can search
                                        //against the database for
                                        if (booleanTrueString.EndsWith(rightSide,
                                                                       StringComparison.CurrentCultureIgnoreCase))
                                            filterBy =
                                                filterBy.Replace(searchVal,
                                                                 fld.GetKeyValueFromDisplayedValue(booleanTrueString).ToString());
                                        else
                                            filterBy =
                                                filterBy.Replace(searchVal,
                                                                 fld.GetKeyValueFromDisplayedValue(booleanFalseString).
                                                                     ToString());
                                    }
                                }
                                    //Access ODBC
                                else if (fld.DataSource.ProviderType == DataSource.ProviderTypeEnum.ODBC)
                                {
                                    // ODBC and Oracle compare against the literal 1 and 0 rather
                                    // than the field's own key values.
                                    const string trueValueStr = "1";
                                    const string falseValueStr = "0";

                                    if (FunctionOperatorType.StartsWith == op.OperatorType)
                                    {
                                        var searchVal = String.Format("'{0}{1}'", rightSide, "%");
                                        //we want to convert the search value to a numeric value we can search
                                        //against the database for
                                        if (booleanTrueString.StartsWith(rightSide,
                                                                         StringComparison.CurrentCultureIgnoreCase))
                                            filterBy = filterBy.Replace(searchVal, trueValueStr);
                                        else
                                            filterBy = filterBy.Replace(searchVal, falseValueStr);
                                    }
                                    else if (FunctionOperatorType.EndsWith == op.OperatorType)
                                    {
                                        // Unlike the StartsWith case, this pattern is matched
                                        // without its quotes, so the quotes around it remain. For
                                        // example, '%es' becomes '1'.
                                        var searchVal = String.Format("{0}{1}", "%", rightSide);

                                        //we want to convert the search value to a numeric value we can search
                                        //against the database for
                                        if (booleanTrueString.EndsWith(rightSide,
                                                                         StringComparison.CurrentCultureIgnoreCase))
                                            filterBy = filterBy.Replace(searchVal, trueValueStr);
                                        else
                                            filterBy = filterBy.Replace(searchVal, falseValueStr);
                                    }
                                }
                                    //oracle native NOT oracle oledb
                                else if (fld.DataSource.ProviderType == DataSource.ProviderTypeEnum.ORACLE)
                                {
                                    const string trueValueStr = "1";
                                    const string falseValueStr = "0";

                                    if (FunctionOperatorType.StartsWith == op.OperatorType)
                                    {
                                        var searchVal = String.Format("'{0}{1}'", rightSide, "%");
                                        //we want to convert the search value to a numeric value we can search
                                        //against the database for
                                        if (booleanTrueString.StartsWith(rightSide,
                                                                         StringComparison.CurrentCultureIgnoreCase))
                                            filterBy = filterBy.Replace(searchVal, trueValueStr);
                                        else
                                            filterBy = filterBy.Replace(searchVal, falseValueStr);
                                    }
                                    else if (FunctionOperatorType.EndsWith == op.OperatorType)
                                    {
                                        //oracle native does not need '' around the % when the '%' 
                                        //is at the start of the string
                                        //-- the other databases do this because the sql statement
                                        //is handled in a different manner, probably with a
                                        //sql string builder object
                                        var searchVal = String.Format("{0}{1}", "%", rightSide);

                                        //we want to convert the search value to a numeric value we can search
                                        //against the database for
                                        if (booleanTrueString.EndsWith(rightSide,
                                                                         StringComparison.CurrentCultureIgnoreCase))
                                            filterBy = filterBy.Replace(searchVal, trueValueStr);
                                        else
                                            filterBy = filterBy.Replace(searchVal, falseValueStr);
                                    }
                                }
                            }

                            // Only direct BinaryOperator children of the group are converted.
                            // Nested groups and function operators inside a group are left as they
                            // are.
                            if (criteriaOperator is GroupOperator)
                            {
                                var oGroupOp = criteriaOperator as GroupOperator;

                                foreach (var op in oGroupOp.Operands)
                                {
                                    if (op is BinaryOperator)
                                    {
                                        string booleanTrueString =  FieldBool.GetBooleanString(true, fld.Format);
                                        string trueValueString = String.Format("'{0}'", booleanTrueString);
                                        string booleanFalseString =  FieldBool.GetBooleanString(false, fld.Format);
                                        string falseValueString = String.Format("'{0}'", booleanFalseString);
                                        var boolOp = op as BinaryOperator;

                                        // The match ignores case. The first Replace turns text
                                        // such as 'yes' into the canonical quoted string, so that
                                        // the second Replace can find it and swap in the key
                                        // value.
                                        if (boolOp.RightOperand.ToString().Equals(trueValueString, StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            filterBy = filterBy.Replace(boolOp.RightOperand.ToString(), trueValueString);
                                            filterBy = filterBy.Replace(trueValueString,
                                                                        fld.GetKeyValueFromDisplayedValue(booleanTrueString).
                                                                            ToString());
                                        }
                                        else if (boolOp.RightOperand.ToString().Equals(falseValueString, StringComparison.InvariantCultureIgnoreCase))
                                        {

                                            filterBy = filterBy.Replace(boolOp.RightOperand.ToString(), falseValueString);
                                            filterBy = filterBy.Replace(falseValueString,
                                                                        fld.GetKeyValueFromDisplayedValue(booleanFalseString).
                                                                            ToString());
                                        }
                                    }
                                }
                            }
                            //remove single quotes from Is Null comparison 
                            //on boolean fields
                            const string isNullString = @"= ''";
                            // An empty comparison such as "[Active] = ''" becomes "[Active] Is
                            // Null". The Jet step below may then lower-case it.
                            if (filterBy.Contains(isNullString))
                                filterBy = filterBy.Replace(isNullString, STANDARD_IS_NULL_STRING);
                        }


                        // The '#' date delimiters are turned into single quotes for every provider
                        // except Jet, FoxPro and Oracle ODBC. This replaces every '#' in the whole
                        // filter, including any inside text values.
                        if ((fld.FieldType == DataFieldType.DATE_TIME))
                        {
                            //add quotes
                            if (fld.DataSource.ProviderType != DataSource.ProviderTypeEnum.JET &&
                                fld.DataSource.ProviderType != DataSource.ProviderTypeEnum.FOXPRO &&
                                fld.DataSource.ProviderType != DataSource.ProviderTypeEnum.ORACLEODBC)
                            {
                                filterBy = filterBy.Replace('#', '\'');
                            }


                            //Oracle Native dates work with to_date function.
                            if ((fld.FieldType == DataFieldType.DATE_TIME) &&
                                fld.DataSource.ProviderType == DataSource.ProviderTypeEnum.ORACLE)
                            {
                                // This depends on the quotes added just above. It expects a fixed
                                // layout: ">= " or "< " followed by a quoted MM-DD-YYYY value,
                                // which is 12 characters including its quotes. If fewer than 12
                                // characters follow, Substring throws and the outer catch wraps
                                // the error.
                                if (filterBy.Contains(">=") && filterBy.Contains("<"))
                                {
                                    string dateStr1;
                                    string dateStr2;

                                    dateStr1 = filterBy.Substring(filterBy.IndexOf(">=") + 3, 12);
                                    dateStr2 = filterBy.Substring(filterBy.IndexOf("<") + 2, 12);

                                    var toDateStr1 = String.Format("to_date({0}, 'MM-DD-YYYY')", dateStr1);
                                    var toDateStr2 = String.Format("to_date({0}, 'MM-DD-YYYY')", dateStr2);

                                    filterBy = filterBy.Replace(dateStr1, toDateStr1);
                                    filterBy = filterBy.Replace(dateStr2, toDateStr2);
                                }

                                else if (filterBy.Contains("="))
                                {
                                    string dateStr1;


                                    // The offset of 2 skips "= " to reach the opening quote of the
                                    // 12-character date.
                                    dateStr1 = filterBy.Substring(filterBy.IndexOf("=") + 2, 12);


                                    string toDateStr1 = String.Format("to_date({0}, 'MM-DD-YYYY')", dateStr1);


                                    filterBy = filterBy.Replace(dateStr1, toDateStr1);
                                }
                            }
                        }

                        //adjust is null comparison for streams
                        if (fld.FieldType == DataFieldType.STREAM)
                        {        
                            // These texts cover only the spacing shown. A comparison written any
                            // other way is left as it is.
                            const string isNullString = @"= ''";
                            const string isNotNullString = @"<> ''";
                            //we need to remove single quotes from the comparison
                            //- OleDb doesn't support is normally don't work with
                            //OLE type fields, therefore we us Is Null and Is Not Null
                            //from Visual Basic
                            if (filterBy.Contains(isNullString))
                                filterBy = filterBy.Replace(isNullString, STANDARD_IS_NULL_STRING);
                            if (filterBy.Contains(isNotNullString))
                                filterBy = filterBy.Replace(isNotNullString, STANDARD_IS_NOT_NULL_STRING);
                        }

                        //Access/Jet requires the OLE style 'is null' comparison,
                        //but the Visual Basic style (i.e. Is Null) is the most widely accepted,
                        //so when we clearly have a Jet provider type we change the is null/is not null
                        if (fld.DataSource.ProviderType == DataSource.ProviderTypeEnum.JET)
                        {
                            // This must run after the boolean and stream rewrites, because they
                            // emit the standard spelling. "Is Not Null" does not contain "Is
                            // Null", so the two replacements never overlap. Replace is
                            // case-sensitive, so only the exact standard spelling is changed.
                            if (filterBy.Contains(STANDARD_IS_NULL_STRING))
                                filterBy = filterBy.Replace(STANDARD_IS_NULL_STRING, JET_IS_NULL_STRING);
                            if (filterBy.Contains(STANDARD_IS_NOT_NULL_STRING))
                                filterBy = filterBy.Replace(STANDARD_IS_NOT_NULL_STRING, JET_IS_NOT_NULL_STRING);
                        }
                    }

                }

                //no relevent datafields, don't perform the query
                if (!bindingListContainsFields)
                {
                    // This is distinct from the early returns above, which leave FilterBy
                    // unassigned.
                    filterBy = string.Empty;
                }

                // Applies to every provider. "[Age] Between(18, 65)" becomes "[Age] Between 18 AND
                // 65", with a double space because the second bound keeps its leading space.
                while (filterBy.ToUpper().Contains("BETWEEN("))
                {
                    int indexOfBetween = filterBy.ToUpper().IndexOf("BETWEEN");
                    //this will now be at the opening paren of BETWEEN
                    int indexBetweenStart = filterBy.IndexOf('(', indexOfBetween + 7);
                    //now find the matching closing paren
                    int indexMatchBetweenEnd = filterBy.IndexOf(')', indexBetweenStart);
                    //now get the contents of the parens
                    string betweenParamString = filterBy.Substring(indexBetweenStart + 1, indexMatchBetweenEnd - indexBetweenStart - 1);
                    // Only the first two comma-separated parts are used. A single part makes
                    // bounds[1] throw, and the outer catch wraps that error.
                    string[] bounds = betweenParamString.Split(',');
                    //gather the boundaries of the search
                    //as well as the field that was searched
                    string replaceParamString = String.Format(" {0} AND {1}",
                                                              bounds[0],
                                                              bounds[1]);
                    //now replace all the search parameters with those generated using AND
                    filterBy = filterBy.Remove(indexBetweenStart, indexMatchBetweenEnd - indexBetweenStart + 1)
                        .Insert(indexBetweenStart, replaceParamString);
                }


                // Runs once, after every field has been renamed. The "like '" removal is
                // case-sensitive. "((a=x) And (b=y))" becomes "(&(a=x)(b=y))". If both And and Or
                // appear, only the And form is converted, and "((" is rewritten everywhere, so
                // every group gets the same operator.
                if (applyActiveDirectoryFilterFix)
                {
                    filterBy = filterBy.Replace('%', '*');
                    filterBy = filterBy.Replace("like '", String.Empty);
                    filterBy = filterBy.Replace("*'", "*");
                    filterBy = filterBy.Replace("= =", "=");
                    filterBy = filterBy.Replace("')", ")");
                    if (filterBy.Contains(") And ("))
                    {
                        filterBy = filterBy.Replace(") And (", ")(");
                        filterBy = filterBy.Replace("((", "(&(");
                    }
                    else if (filterBy.Contains(") Or ("))
                    {
                        filterBy = filterBy.Replace(") Or (", ")(");
                        filterBy = filterBy.Replace("((", "(|(");
                    }
                }
                qc.FilterBy = filterBy;
            }
            catch (ArgumentException ae)
            {
                throw ae;
            } catch (Exception e) {
                throw new ArgumentException(String.Format("{0}", TemplateResources.FilterConverterError2), e);
            }
            return qc;
        }
    }
}
