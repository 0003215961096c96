/*
 * Checks the conversion from CriteriaOperator to a where clause in two ways: by the exact text
 * produced, and by running the clause as a DataView RowFilter over a four-row table and comparing
 * the names it selects. The table holds a name with an apostrophe, a zero and a null count, and
 * rows at different times of one day. FilterCriteriaConverter must also map display names to DB
 * column names, and a criteria string must parse back to the same text. The last two tests cover
 * wizard page stepping with redirect and cancel, and editors whose value change can be cancelled
 * or clamped.
 */
using System;
using System.Data;
using System.Linq;
using DevExpress.Data.Filtering;
using DataSource = ELBETO.AsureID.CardData.DataSource;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>
    /// The criteria-to-where-clause conversion that FilterCriteriaConverter (002) rests on: the data entry filter builds
    /// criteria, the where clause must select the right rows and keep the forms the converter rewrites. Also the
    /// wizard's page stepping and the editors' cancellable value change, which the wizards and forms rest on.
    /// </summary>
    public class FilterCriteriaConverterTests
    {
        private static DataTable Cards()
        {
            // The rows cover each case tested: a count of 0, a null count, a name with an
            // apostrophe, two times on the same day, and a later day.
            var table = new DataTable("Cards");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Print Count", typeof(int));
            table.Columns.Add("Issued", typeof(DateTime));
            table.Rows.Add("Smith", 0, new DateTime(2024, 3, 1, 9, 30, 0));
            table.Rows.Add("Smythe", DBNull.Value, new DateTime(2024, 3, 2));
            table.Rows.Add("O'Brien", 2, new DateTime(2024, 3, 1, 17, 0, 0));
            table.Rows.Add("Jones", 1, new DateTime(2024, 3, 5));
            return table;
        }

        private static string[] Select(CriteriaOperator criteria)
        {
            // The where clause is applied as a RowFilter, and sorting by Name lets expected arrays
            // be written in alphabetical order whatever the table order.
            string where = CriteriaToWhereClauseHelper.GetDataSetWhere(criteria);
            var view = new DataView(Cards()) { RowFilter = where, Sort = "Name" };
            return view.Cast<DataRowView>().Select(r => (string)r["Name"]).ToArray();
        }

        [Fact]
        public void ConverterPutsTheTableColumnsInTheWhereClause()
        {
            var source = new DataSource { ProviderType = DataSource.ProviderTypeEnum.MySQL };
            var fields = new DataFieldManager(false, false);
            // Criteria use a field's Name, while the clause must use its DBName. Both fields share
            // the same table and MySQL source.
            var key = new FieldText { Name = "Card ID", DBName = "card_id", TableName = "cards", DataSource = source };
            fields.Add(key);
            fields.Add(new FieldText { Name = "Last Name", DBName = "last_name", TableName = "cards", DataSource = source });
            fields.KeyField = key;

            var criteria = CriteriaOperator.Or(new BinaryOperator("Last Name", "O'Brien"), new NullOperator("Last Name"));
            // Display names become bracketed DB names, the quote in the value is doubled, and each
            // Or operand is wrapped in parentheses.
            Assert.Equal("(([last_name] = 'O''Brien') Or ([last_name] Is Null))",
                FilterCriteriaConverter.FilterCriteriaToQueryContext(criteria, fields).FilterBy);
        }

        /// <summary>A field of another table whose name lies inside the filtered field's name ("ID" in "Card ID") leaves the filter in force.</summary>
        [Fact]
        public void AFieldOfAnotherTableNamedInsideTheFilteredFieldKeepsTheFilter()
        {
            var source = new DataSource { ProviderType = DataSource.ProviderTypeEnum.MySQL };
            var fields = new DataFieldManager(false, false);
            var key = new FieldText { Name = "Card ID", DBName = "card_id", TableName = "cards", DataSource = source };
            // The other table's field is added first, so a match on the substring "ID" would be
            // met before the key field is.
            fields.Add(new FieldText { Name = "ID", DBName = "id", TableName = "photos", DataSource = source });
            fields.Add(key);
            fields.KeyField = key;

            // The clause must name card_id and keep the comparison rather than come back empty.
            Assert.Equal("[card_id] = '7'", FilterCriteriaConverter.FilterCriteriaToQueryContext(new BinaryOperator("Card ID", "7"), fields).FilterBy);
        }

        [Fact]
        public void WhereClauseSelectsTheRowsOfTheDataEntryFilters()
        {
            // Equality with a quote in the value.
            Assert.Equal(new[] { "O'Brien" }, Select(new BinaryOperator(new OperandProperty("Name"), new OperandValue("O'Brien"), BinaryOperatorType.Equal)));

            // "Print Count" = 0 or blank, and a date range of one day, all joined with And (as AsEntryControl builds them).
            var day = new DateTime(2024, 3, 1);
            // The Or picks the row with count 0 and the row with a null count.
            var printCount = new GroupOperator(GroupOperatorType.Or, new CriteriaOperator[]
            {
                new BinaryOperator(new OperandProperty("Print Count"), new OperandValue(0L), BinaryOperatorType.Equal),
                new NullOperator(new OperandProperty("Print Count")),
            });
            // Half-open range from the day's midnight to the next midnight. It catches both times
            // on that day and leaves out the later days.
            var dayRange = CriteriaOperator.And(
                new BinaryOperator(new OperandProperty("Issued"), new OperandValue(day), BinaryOperatorType.GreaterOrEqual),
                new BinaryOperator(new OperandProperty("Issued"), new OperandValue(day.AddDays(1)), BinaryOperatorType.Less));
            Assert.Equal(new[] { "Smith", "Smythe" }, Select(printCount));
            Assert.Equal(new[] { "O'Brien", "Smith" }, Select(dayRange));
            // Only one row lies in both sets: on that day and with a zero or null count.
            Assert.Equal(new[] { "Smith" }, Select(CriteriaOperator.And(printCount, dayRange)));

            // Like and the grid's Contains / StartsWith functions.
            Assert.Equal(new[] { "Smith", "Smythe" }, Select(new BinaryOperator("Name", "Sm%", BinaryOperatorType.Like)));
            // Contains is a substring test, matching one name in the middle.
            Assert.Equal(new[] { "Smythe" }, Select(new FunctionOperator(FunctionOperatorType.Contains, new OperandProperty("Name"), new OperandValue("yth"))));
            // Negating StartsWith keeps the two names that do not begin with "Sm".
            Assert.Equal(new[] { "Jones", "O'Brien" }, Select(new UnaryOperator(UnaryOperatorType.Not, new FunctionOperator(FunctionOperatorType.StartsWith, new OperandProperty("Name"), new OperandValue("Sm")))));
        }

        [Fact]
        public void WhereClauseKeepsTheFormsTheConverterRewrites()
        {
            // Booleans and streams: "= ''" becomes "Is Null"; groups "((a) And (b))" become LDAP "(&(a)(b))"; Between( is
            // rewritten to "Between a AND b"; a StartsWith on a Jet boolean is found as 'Y%'.
            Assert.Equal("[Active] = ''", CriteriaToWhereClauseHelper.GetDataSetWhere(new BinaryOperator("Active", "")));
            // The DataSet form keeps the parenthesised And and turns Contains into a like with %
            // on both sides.
            Assert.Equal("(([cn] like '%ab%') And ([sn] = 'x'))", CriteriaToWhereClauseHelper.GetDataSetWhere(CriteriaOperator.And(
                new FunctionOperator(FunctionOperatorType.Contains, new OperandProperty("cn"), new OperandValue("ab")), new BinaryOperator("sn", "x"))));
            // Between keeps its function form with both bounds in the parentheses.
            Assert.Equal("[Age] Between(18, 65)", CriteriaToWhereClauseHelper.GetDataSetWhere(new BetweenOperator("Age", 18, 65)));
            // StartsWith becomes a like with a trailing %.
            Assert.Equal("[Active] like 'Y%'", CriteriaToWhereClauseHelper.GetDataSetWhere(
                new FunctionOperator(FunctionOperatorType.StartsWith, new OperandProperty("Active"), new OperandValue("Y"))));
            // Not over a null test folds into "Is Not Null".
            Assert.Equal("[Photo] Is Not Null", CriteriaToWhereClauseHelper.GetDataSetWhere(new UnaryOperator(UnaryOperatorType.Not, new NullOperator("Photo"))));

            // The saved filter string reads back into the same criteria (ActiveFilterString round trip).
            var criteria = CriteriaOperator.And(new BinaryOperator("Name", "O'Brien"),
                CriteriaOperator.Or(new BinaryOperator("Print Count", 0), new NullOperator("Print Count")),
                new BinaryOperator("Issued", new DateTime(2024, 3, 1), BinaryOperatorType.GreaterOrEqual));
            // Converting to text, parsing and converting again must give identical text, so a
            // saved filter string restores the same criteria.
            Assert.Equal(criteria.ToString(), CriteriaOperator.Parse(criteria.ToString()).ToString());
            // In text form the quote is doubled, the inner Or keeps its parentheses, the outer And
            // chain is flat, and a date value is written between # marks.
            Assert.Equal("[Name] = 'O''Brien' And ([Print Count] = 0 Or [Print Count] Is Null) And [Issued] >= #2024-03-01#", criteria.ToString());
        }

        [Fact]
        public void WizardStepsThroughRedirectsAndCancelsPages()
        {
            var wizard = new WizardControl();
            var welcome = new WelcomeWizardPage();
            var skipped = new WizardPage();
            var details = new WizardPage();
            var finish = new CompletionWizardPage();
            wizard.Pages.AddRange(new BaseWizardPage[] { welcome, skipped, details, finish });
            // The first page added becomes the selected one.
            Assert.Same(welcome, wizard.SelectedPage);

            bool blockFinish = true;
            WizardPageChangedEventArgs changed = null;
            // The handler redirects around the skipped page in both directions and cancels any
            // move onto finish while blockFinish is true.
            wizard.SelectedPageChanging += (s, e) =>
            {
                if (e.Page == skipped && e.Direction == Direction.Forward) e.Page = details;
                if (e.Page == skipped && e.Direction == Direction.Backward) e.Page = welcome;
                if (e.Page == finish && blockFinish) e.Cancel = true;
            };
            wizard.SelectedPageChanged += (s, e) => changed = e;

            // Forward from welcome targets the skipped page, which is redirected to details. Only
            // the selected page stays visible.
            wizard.SetNextPage();
            Assert.Same(details, wizard.SelectedPage);
            Assert.Same(welcome, changed.PrevPage);
            Assert.True(details.Visible && !welcome.Visible && !skipped.Visible);

            // Moving onto finish is cancelled, so details stays selected.
            wizard.SetNextPage();
            Assert.Same(details, wizard.SelectedPage);
            blockFinish = false;
            wizard.SetNextPage();
            Assert.Same(finish, wizard.SelectedPage);

            // Back from finish reaches details. The next back targets the skipped page and is
            // redirected to welcome, so the last change is Backward.
            wizard.SetPreviousPage();
            wizard.SetPreviousPage();
            Assert.Same(welcome, wizard.SelectedPage);
            Assert.Equal(Direction.Backward, changed.Direction);
        }

        [Fact]
        public void EditorsTakeTypedValuesAndHonourACancelledChange()
        {
            var edit = new ComboBoxEdit();
            edit.Properties.Items.AddRange(new object[] { 1, 2, 3 });
            int changes = 0;
            edit.EditValueChanged += (s, e) => changes++;
            // Any change to the value 3 is cancelled.
            edit.EditValueChanging += (s, e) => e.Cancel = Equals(e.NewValue, 3);

            // Index 1 selects item 2, and Text is that item's string form.
            edit.SelectedIndex = 1;
            Assert.Equal(2, edit.EditValue);
            Assert.Equal("2", edit.Text);
            // The change to 3 is cancelled, so EditValue and SelectedIndex both keep their
            // previous values.
            edit.SelectedIndex = 2;
            Assert.Equal(2, edit.EditValue);
            Assert.Equal(1, edit.SelectedIndex);
            // Adding an item and setting ReadOnly leave the value alone. Only the one accepted
            // change raised EditValueChanged.
            edit.Properties.Items.Add(4);
            edit.Properties.ReadOnly = true;
            Assert.Equal(2, edit.EditValue);
            Assert.Equal(1, changes);

            var spin = new SpinEdit();
            spin.Properties.MinValue = 1;
            spin.Properties.MaxValue = 10;
            // A value above MaxValue is clamped to 10.
            spin.Value = 42;
            Assert.Equal(10m, spin.Value);
        }
    }
}
