/*
 * Checks the grid, ribbon and export behaviour the applets use, on WinForms controls built in
 * memory and never shown. A three-row DataTable is bound through a GridControl to a GridView,
 * where focus, writes, filters and the mapping between row handles and data-source indexes are
 * checked. A child ribbon is merged into a parent and its buttons are clicked by invoking the
 * protected OnClick through reflection. The filtered view is then exported to CSV, XLSX and PDF,
 * and the files are read back to see that only visible rows and column captions appear.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DocumentFormat.OpenXml.Packaging;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>The DevExpress stand-in's grid row access, ribbon merge and export, which the applets rest on.</summary>
    public class DevExpressGridRibbonTests
    {
        private static DataTable People()
        {
            var table = new DataTable("People");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Age", typeof(int));
            table.Rows.Add("ann", 30);
            table.Rows.Add("bob", 41);
            table.Rows.Add("cy", 25);
            return table;
        }

        /// <summary>
        /// MainView is set before DataSource so the table binds to this view. Callers use only the
        /// view that is returned.
        /// </summary>
        private static GridView Bind(DataTable table)
        {
            var grid = new GridControl();
            var view = new GridView();
            grid.MainView = view;
            grid.DataSource = table;
            return view;
        }

        [Fact]
        public void GridViewReadsWritesAndFocusesRowsOfADataTable()
        {
            var table = People();
            var view = Bind(table);
            var moves = new List<Tuple<int, int>>();
            // Records each focus move as a pair of previous and new row handles.
            view.FocusedRowChanged += (s, e) => moves.Add(Tuple.Create(e.PrevFocusedRowHandle, e.FocusedRowHandle));

            Assert.Equal(3, view.RowCount);
            // A freshly bound view starts focused on handle 0. Moving to 2 must raise exactly one
            // change, from 0 to 2.
            Assert.Equal(0, view.FocusedRowHandle);
            view.FocusedRowHandle = 2;
            Assert.Equal(Tuple.Create(0, 2), moves.Single());
            Assert.Equal("cy", view.GetFocusedRowCellValue("Name"));

            // While unfiltered, handle 1 is data row 1, so the write lands in the table itself.
            view.SetRowCellValue(1, "Age", 42);
            Assert.Equal(42, table.Rows[1]["Age"]);

            // The filter leaves one visible row. Handle 0 maps to data index 1, data row 0 has no
            // handle (InvalidRowHandle), and focus falls back to handle 0.
            view.ActiveFilterString = "[Name] = 'bob'";
            Assert.Equal(1, view.RowCount);
            Assert.Same(table.Rows[1], view.GetDataRow(0));
            Assert.Equal(1, view.GetDataSourceRowIndex(0));
            Assert.Equal(0, view.GetRowHandle(1));
            Assert.Equal(GridControl.InvalidRowHandle, view.GetRowHandle(0));
            Assert.Equal(0, view.FocusedRowHandle);

            // Contains matches a substring; only one of the three names holds a "y".
            view.ActiveFilterString = "Contains([Name], 'y')";
            Assert.Equal("cy", view.GetRowCellValue(0, "Name"));
        }

        private static void Click(Control control)
        {
            // OnClick is protected, so reflection raises the click the way a user click would,
            // without showing any form.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Depth-first walk that yields each child before its descendants. The root itself is not
        /// included.
        /// </summary>
        private static IEnumerable<Control> All(Control root) => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        [Fact]
        public void MergedRibbonShowsTheChildPagesAndClicksReachTheItems()
        {
            var parent = new RibbonControl();
            parent.Pages.Add(new RibbonPage("Home"));
            var child = new RibbonControl();
            var page = new RibbonPage("Edit");
            var group = new RibbonPageGroup("Tools");
            var print = new BarButtonItem { Caption = "Print" };
            var bold = new BarCheckItem { Caption = "Bold" };
            child.Items.AddRange(new BarItem[] { print, bold });
            group.ItemLinks.Add(print);
            group.ItemLinks.Add(bold);
            page.Groups.Add(group);
            child.Pages.Add(page);

            BarItem clicked = null, parentSaw = null;
            print.ItemClick += (s, e) => clicked = e.Item;
            // The parent's ItemClick must also see clicks on items that came from the merged
            // child.
            parent.ItemClick += (s, e) => parentSaw = e.Item;
            int checkedChanges = 0;
            bold.CheckedChanged += (s, e) => checkedChanges++;

            // After the merge the parent holds a single TabControl: its own page first, then the
            // child's.
            parent.MergeRibbon(child);
            var tabs = All(parent).OfType<TabControl>().Single();
            Assert.Equal(new[] { "Home", "Edit" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));

            var buttons = All(tabs).OfType<ButtonBase>().ToList();
            Click(buttons.Single(b => b.Text == "Print"));
            Assert.Same(print, clicked);
            Assert.Same(print, parentSaw);
            // Clicking a check item turns Checked from false to true and raises CheckedChanged
            // exactly once.
            Click(buttons.Single(b => b.Text == "Bold"));
            Assert.True(bold.Checked);
            Assert.Equal(1, checkedChanges);

            // The button is looked up again after disabling, so the check proves that item state
            // reaches the merged button.
            print.Enabled = false;
            Assert.False(All(tabs).OfType<ButtonBase>().Single(b => b.Text == "Print").Enabled);

            // Unmerging removes only the child's page, leaving the parent's own.
            parent.UnMergeRibbon();
            Assert.Equal(new[] { "Home" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
        }

        [Fact]
        public void ExportsWriteTheVisibleRowsOfTheGrid()
        {
            var view = Bind(People());
            view.Columns["Age"].Caption = "Years";
            // Ages 30 and 41 pass the filter and 25 does not, so that row must be absent from
            // every export. The Years caption replaces the column name in headers.
            view.ActiveFilterString = "[Age] > 26";
            string dir = Path.Combine(Path.GetTempPath(), "dxexport-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string csv = Path.Combine(dir, "people.csv"), xlsx = Path.Combine(dir, "people.xlsx"), pdf = Path.Combine(dir, "people.pdf");
                view.ExportToCsv(csv);
                // The CSV has a header built from captions, then the visible rows in order.
                Assert.Equal(new[] { "Name,Years", "ann,30", "bob,41" }, File.ReadAllLines(csv));

                view.ExportToXlsx(xlsx);
                using (var doc = SpreadsheetDocument.Open(xlsx, false))
                {
                    var sheet = doc.WorkbookPart.WorksheetParts.Single().Worksheet;
                    var texts = sheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Cell>().Select(c => c.InnerText).ToArray();
                    // Cells come back in document order: header cells, then each row's values.
                    // Numbers read back as their text.
                    Assert.Equal(new[] { "Name", "Years", "ann", "30", "bob", "41" }, texts);
                }

                view.ExportToPdf(pdf);
                string pdfText = File.ReadAllText(pdf);
                // The PDF is checked as raw text: a version header, and a Tj text-showing operator
                // for visible names only.
                Assert.StartsWith("%PDF-1.4", pdfText);
                Assert.Contains("(bob) Tj", pdfText);
                Assert.DoesNotContain("(cy) Tj", pdfText);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
