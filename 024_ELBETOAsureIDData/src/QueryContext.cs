using System;
using System.Collections.Generic;
using System.Text;

namespace ELBETO.AsureID.Data
{
    /// <summary>
    /// The order of a sort. The adapters write Direction.ToString() into ORDER BY, so a sort
    /// criteria always holds ASC or DESC; Ascending and Descending are taken as those.
    /// </summary>
    public enum SortDirection
    {
        ASC,
        DESC,
        Ascending,
        Descending
    }

    public class SortCriteria
    {
        private string m_field;
        private SortDirection m_direction;

        public SortCriteria(string field, SortDirection direction)
        {
            m_field = field;
            Direction = direction;
        }

        /// <summary>
        /// The record set column sorted on.
        /// </summary>
        public string Field
        {
            get { return m_field; }
            set { m_field = value; }
        }

        public SortDirection Direction
        {
            get { return m_direction; }
            set { m_direction = value == SortDirection.Ascending ? SortDirection.ASC : value == SortDirection.Descending ? SortDirection.DESC : value; }
        }

        public override string ToString()
        {
            return m_field + " " + m_direction;
        }
    }

    /// <summary>
    /// One condition of a query: a record set column, an operator and a value.
    /// </summary>
    public class Filter
    {
        public enum Operator
        {
            Equal,
            Is = Equal,
            NotEqual,
            LessThan,
            LessThanOrEqual,
            GreaterThan,
            GreaterThanOrEqual,
            Like,
            IsNull,
            IsNotNull
        }

        private string m_operand;
        private Operator m_operator;
        private object m_value;

        public Filter(string operand, Operator filterOperator, object value)
        {
            m_operand = operand;
            m_operator = filterOperator;
            m_value = value;
        }

        public string Operand
        {
            get { return m_operand; }
            set { m_operand = value; }
        }

        public Operator FilterOperator
        {
            get { return m_operator; }
            set { m_operator = value; }
        }

        public object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// The SQL text of the operator; the value follows it as a parameter except for the null
        /// tests.
        /// </summary>
        public string FilterOperatorStr
        {
            get
            {
                switch (m_operator)
                {
                    case Operator.NotEqual: return "<>";
                    case Operator.LessThan: return "<";
                    case Operator.LessThanOrEqual: return "<=";
                    case Operator.GreaterThan: return ">";
                    case Operator.GreaterThanOrEqual: return ">=";
                    case Operator.Like: return "LIKE";
                    case Operator.IsNull: return "IS NULL";
                    case Operator.IsNotNull: return "IS NOT NULL";
                    default: return "=";
                }
            }
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2}", m_operand, FilterOperatorStr, m_value);
        }
    }

    /// <summary>
    /// The conditions of a query, joined with AND, or with OR when FilterType is Any.
    /// </summary>
    public class FilterCollection : List<Filter>
    {
        public enum FilterCriteriaType
        {
            AND,
            Any,
            Or = Any
        }

        private FilterCriteriaType m_filterType = FilterCriteriaType.AND;

        public FilterCriteriaType FilterType
        {
            get { return m_filterType; }
            set { m_filterType = value; }
        }
    }

    /// <summary>
    /// What a query asks for: filters, sorting and grouping, and the SQL clauses an adapter built
    /// from them. A clause counts as changed until it is rebuilt from the current items.
    /// </summary>
    public class QueryContext
    {
        private FilterCollection m_filterItems = new FilterCollection();
        private List<SortCriteria> m_sortingItems = new List<SortCriteria>();
        private List<string> m_groupingItems = new List<string>();
        private string m_filterBy = string.Empty;
        private string m_sortBy = string.Empty;
        private string m_groupBy = string.Empty;
        private string m_filterBuiltFrom;
        private string m_sortBuiltFrom;
        private string m_groupBuiltFrom;

        public FilterCollection FilterItems
        {
            get { return m_filterItems; }
            set { m_filterItems = value; }
        }

        public List<SortCriteria> SortingItems
        {
            get { return m_sortingItems; }
            set { m_sortingItems = value; }
        }

        public List<string> GroupingItems
        {
            get { return m_groupingItems; }
            set { m_groupingItems = value; }
        }

        public string FilterBy
        {
            get { return m_filterBy; }
            set { m_filterBy = value; m_filterBuiltFrom = FilterKey(); }
        }

        public string SortBy
        {
            get { return m_sortBy; }
            set { m_sortBy = value; m_sortBuiltFrom = SortKey(); }
        }

        public string GroupBy
        {
            get { return m_groupBy; }
            set { m_groupBy = value; m_groupBuiltFrom = string.Join(",", m_groupingItems); }
        }

        public bool FilterHasChanged
        {
            get { return FilterKey() != m_filterBuiltFrom; }
        }

        public bool SortingHasChanged
        {
            get { return SortKey() != m_sortBuiltFrom; }
        }

        public bool GroupingHasChanged
        {
            get { return string.Join(",", m_groupingItems) != m_groupBuiltFrom; }
        }

        /// <summary>
        /// Lets a provider rewrite a hand-written FilterBy into its own SQL dialect; the base
        /// leaves it as it is.
        /// </summary>
        public virtual void FixFilterValues()
        {
        }

        private string FilterKey()
        {
            StringBuilder key = new StringBuilder(m_filterItems.FilterType.ToString());
            foreach (Filter filter in m_filterItems)
                key.Append('|').Append(filter.Operand).Append(' ').Append(filter.FilterOperatorStr);
            return key.ToString();
        }

        private string SortKey()
        {
            StringBuilder key = new StringBuilder();
            foreach (SortCriteria sort in m_sortingItems)
                key.Append('|').Append(sort);
            return key.ToString();
        }
    }
}
