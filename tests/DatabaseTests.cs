/*
 * UI tests for the main form's scale selector and the printed-barcode query window. Rows are
 * inserted straight into the micro and main databases with UiHelper.Insert, and the query form
 * that btnInquery opens is then searched by barcode to see which database it read. The selector's
 * index picks the connection string kept in dbHelper.DbConnection, and a change is refused while
 * the main grid holds rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MaterialBarcodeData.Tests
{
    /// <summary>Switching scale and the printed-barcode query, against the SQL Server stand-in.</summary>
    public class DatabaseTests
    {
        /// <summary>
        /// The newest open PrintedBarcodeForm is taken, so an earlier window that is still open is
        /// not picked.
        /// </summary>
        static PrintedBarcodeForm OpenQuery(MBDForm main)
        {
            UiHelper.Find<Button>(main, "btnInquery").PerformClick();
            return Application.OpenForms.OfType<PrintedBarcodeForm>().Last();
        }

        /// <summary>
        /// Keys rows by their Barcode cell; a duplicate barcode in the result would make
        /// ToDictionary throw.
        /// </summary>
        static Dictionary<string, DataGridViewRow> Rows(PrintedBarcodeForm query)
        {
            return UiHelper.Find<DataGridView>(query, "dataGridView1").Rows.Cast<DataGridViewRow>()
                .ToDictionary(r => r.Cells["Barcode"].Value.ToString());
        }

        [Fact]
        public void SwitchScale_ChangesDatabaseAndIsRefusedWhileRowsWait()
        {
            using (MBDForm main = UiHelper.OpenMain())
            {
                string micro = UiHelper.NewBarcode("SWM"), line = UiHelper.NewBarcode("SWL");
                UiHelper.Insert("MicroDBIP1", micro, "M001", DateTime.Now, "0");
                UiHelper.Insert("MainDBIP1", line, "M004", DateTime.Now, "0");
                ComboBox scale = UiHelper.Find<ComboBox>(main, "cmbScale");

                scale.SelectedIndex = 1;
                // Index 1 must switch the shared connection string to the main database's entry.
                Assert.Equal(dbHelper.DbConnection.DicConnectionString["MainDBIP1"], dbHelper.DbConnection.connectionString);
                using (PrintedBarcodeForm query = OpenQuery(main))
                {
                    Dictionary<string, DataGridViewRow> rows = Rows(query);
                    Assert.True(rows.ContainsKey(line));
                    Assert.False(rows.ContainsKey(micro));
                    Assert.Equal("助剂E", rows[line].Cells["MaterialName"].Value); // from AMMWS
                }

                // Index 0 returns to the micro database, where only the micro barcode is found.
                scale.SelectedIndex = 0;
                using (PrintedBarcodeForm query = OpenQuery(main))
                {
                    Dictionary<string, DataGridViewRow> rows = Rows(query);
                    Assert.True(rows.ContainsKey(micro));
                    Assert.False(rows.ContainsKey(line));
                }

                // An empty row added straight to the grid counts as waiting, so the switch to 1 is
                // undone: the index stays 0 and the micro connection is kept.
                UiHelper.Find<DataGridView>(main, "dataGridView1").Rows.Add();
                scale.SelectedIndex = 1;
                Assert.Equal(0, scale.SelectedIndex);
                Assert.Equal(dbHelper.DbConnection.DicConnectionString["MicroDBIP1"], dbHelper.DbConnection.connectionString);
            }
        }

        [Fact]
        public void PrintedQuery_ListsDateRangeWithNamesAndPaintsUsedGreen()
        {
            using (MBDForm main = UiHelper.OpenMain())
            {
                string used = UiHelper.NewBarcode("PQU"), free = UiHelper.NewBarcode("PQF"), old = UiHelper.NewBarcode("PQO");
                UiHelper.Insert("MicroDBIP1", used, "M001", DateTime.Now, "1");
                UiHelper.Insert("MicroDBIP1", free, "M002", DateTime.Now, "0");
                // Three days ago at 09:00 lies outside the default date range, which the first
                // query shows by leaving old out.
                UiHelper.Insert("MicroDBIP1", old, "M003", DateTime.Today.AddDays(-3).AddHours(9), "0");
                using (PrintedBarcodeForm query = OpenQuery(main))
                {
                    Dictionary<string, DataGridViewRow> rows = Rows(query);
                    Assert.False(rows.ContainsKey(old));
                    Assert.Equal("色粉A", rows[used].Cells["MaterialName"].Value);
                    // A row inserted with BeUsed "1" is painted green, and one with "0" keeps the
                    // default color.
                    Assert.Equal(Color.Green, rows[used].DefaultCellStyle.BackColor);
                    Assert.Equal("色粉B", rows[free].Cells["MaterialName"].Value);
                    Assert.NotEqual(Color.Green, rows[free].DefaultCellStyle.BackColor);

                    // Setting both pickers to three days ago narrows the query to that one day:
                    // old appears and today's rows are gone.
                    UiHelper.Find<DateTimePicker>(query, "dateTimePicker2").Value = DateTime.Today.AddDays(-3);
                    UiHelper.Find<DateTimePicker>(query, "dateTimePicker3").Value = DateTime.Today.AddDays(-3);
                    UiHelper.Find<Button>(query, "btnInquery").PerformClick();
                    rows = Rows(query);
                    Assert.True(rows.ContainsKey(old));
                    Assert.False(rows.ContainsKey(used));
                    Assert.Equal("助剂C", rows[old].Cells["MaterialName"].Value);
                }
            }
        }

        [Fact]
        public void PrintedQuery_ShowsScaleMessageWhenDatabaseIsUnreachable()
        {
            // Both scale settings point at port 1 of the local host, so each query fails, and the
            // text depends on the selected scale.
            UiHelper.WithSettings(() =>
            {
                using (MBDForm main = UiHelper.OpenMain())
                {
                    foreach (int index in new[] { 0, 1 })
                    {
                        UiHelper.Find<ComboBox>(main, "cmbScale").SelectedIndex = index;
                        List<string> shown = new List<string>();
                        UiHelper.WithAnswers(() => OpenQuery(main).Dispose(), box => { shown.Add(UiHelper.MessageText(box)); box.Close(); });
                        // Only the last message is checked, since more than one box may appear.
                        Assert.Equal(index == 0 ? "无法连接微量秤数据库" : "无法连接主数据库", shown.Last());
                    }
                }
            }, "MicroDBIP1", "127.0.0.1,1", "MainDBIP1", "127.0.0.1,1");
        }
    }
}
