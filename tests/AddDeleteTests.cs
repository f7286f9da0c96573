/*
 * UI tests for adding barcodes through the main form and the add dialog, and for deleting grid
 * rows. Each test opens the main form through UiHelper, drives controls by their names and reads
 * the main grid back. They check that the dialog lists the selected scale's materials, that one
 * add yields consecutive barcodes carrying the material's data, that deleted rows also leave the
 * shared wait list and can be added again, and that failed checks or an unreachable database show
 * their message without raising AddBarcodeOK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using Xunit;

namespace MaterialBarcodeData.Tests
{
    /// <summary>Adding barcodes through 新增 and the add dialog, deleting rows.</summary>
    public class AddDeleteTests
    {
        /// <summary>
        /// Reads the BarcodeNO cell of every main grid row in display order.
        /// </summary>
        static List<string> Barcodes(MBDForm main)
        {
            return UiHelper.Find<DataGridView>(main, "dataGridView1").Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells["BarcodeNO"].Value.ToString()).ToList();
        }

        [Fact]
        public void Add_ListsScaleMaterialsAndAddsConsecutiveBarcodes()
        {
            using (MBDForm main = UiHelper.OpenMain())
            {
                // Index 1 selects the main scale; the dialog that btnInsert opens is inspected and
                // cancelled inside WithAnswers, so nothing is added.
                UiHelper.Find<ComboBox>(main, "cmbScale").SelectedIndex = 1;
                List<string> listed = null;
                UiHelper.WithAnswers(() => UiHelper.Find<Button>(main, "btnInsert").PerformClick(), form =>
                {
                    listed = UiHelper.Find<ComboBox>(form, "cmbMaterialNO").Items.Cast<DataRowView>().Select(r => r["MaterialNO"].ToString()).ToList();
                    UiHelper.Find<Button>(form, "btnCancel").PerformClick();
                });
                Assert.Equal(new[] { "M001", "M002", "M003" }, listed.OrderBy(m => m)); // area 0 or 1, class 5
                // Cancel must leave the main grid empty.
                Assert.Empty(Barcodes(main));

                // Back on the micro scale; second is inserted beforehand as an existing barcode,
                // so the add can flag it.
                UiHelper.Find<ComboBox>(main, "cmbScale").SelectedIndex = 0;
                string first = UiHelper.NewBarcode("AD");
                string second = Mtd.AddOne(first), third = Mtd.AddOne(second);
                UiHelper.Insert("MicroDBIP1", second, "M001", DateTime.Now, "0");
                // Three copies from first give first, AddOne(first) and AddOne of that, in that
                // order.
                UiHelper.Add(main, first, "M001", 3);

                DataGridView grid = UiHelper.Find<DataGridView>(main, "dataGridView1");
                Assert.Equal(new[] { first, second, third }, Barcodes(main));
                DataGridViewRow row = grid.Rows[0];
                Assert.Equal("M001", row.Cells["MaterialNO"].Value);
                Assert.Equal("色粉A", row.Cells["MaterialName"].Value);
                Assert.Equal(25m, row.Cells["UnitBarcodeWeight"].Value);
                // The expectations follow the M001 data: 色粉A, weight 25, 180 days of useful life,
                // bucket B01.
                Assert.Equal(DateTime.Today.AddDays(180).ToString("yyyy-MM-dd"), row.Cells["ExpirationDate"].Value);
                Assert.Equal("L9", row.Cells["LotNo"].Value);
                Assert.Equal("B01", row.Cells["BucketNo"].Value);
                // Only the row whose barcode already exists in the database is painted yellow.
                Assert.Equal(Color.Yellow, grid.Rows[1].DefaultCellStyle.BackColor);
                Assert.NotEqual(Color.Yellow, grid.Rows[0].DefaultCellStyle.BackColor);
            }
        }

        [Fact]
        public void Delete_RemovesSelectedRowsWhichCanBeAddedAgain()
        {
            using (MBDForm main = UiHelper.OpenMain())
            {
                string first = UiHelper.NewBarcode("DL");
                UiHelper.Add(main, first, "M003", 3);
                DataGridView grid = UiHelper.Find<DataGridView>(main, "dataGridView1");
                // ClearSelection first, so only rows 0 and 1 are deleted and just the third
                // barcode remains.
                grid.ClearSelection();
                grid.Rows[0].Selected = grid.Rows[1].Selected = true;
                UiHelper.Find<Button>(main, "btnDelete").PerformClick();
                string third = Mtd.AddOne(Mtd.AddOne(first));
                Assert.Equal(new[] { third }, Barcodes(main));
                // The shared wait list must drop the deleted barcodes too, and the re-add below
                // then puts them back.
                Assert.Equal(new[] { third }, Mtd.listWaitPrintedBarcode);

                UiHelper.Add(main, first, "M003", 2);
                // Re-added rows follow the remaining one, so the order is third, first,
                // AddOne(first).
                Assert.Equal(new[] { third, first, Mtd.AddOne(first) }, Barcodes(main));
                Assert.Equal("", grid.Rows[1].Cells["ExpirationDate"].Value); // UsefulLife 0
            }
        }

        [Fact]
        public void AddDialog_FailedChecksKeepItOpenWithTheirMessage()
        {
            using (MBDForm main = UiHelper.OpenMain())
            using (MaterialBarcodeAdd dialog = new MaterialBarcodeAdd(true, 1))
            {
                int raised = 0;
                dialog.AddBarcodeOK += mm => raised++;
                dialog.Show();
                // Each case fails a single check, and the expected text is that check's fallback
                // message.
                var cases = new[]
                {
                    new { Barcode = "", Material = "M001", Copies = "1", Message = "条码不能为空" },
                    new { Barcode = "AB1009", Material = "", Copies = "1", Message = "物料编号不能为空" },
                    new { Barcode = "AB1009", Material = "M001", Copies = "0", Message = "张数必须是大于0的整数" },
                };
                foreach (var c in cases)
                {
                    UiHelper.Fill(dialog, c.Barcode, c.Material, c.Copies, "");
                    string shown = null;
                    UiHelper.WithAnswers(() => UiHelper.Find<Button>(dialog, "btnOK").PerformClick(), box => { shown = UiHelper.MessageText(box); box.Close(); });
                    Assert.Equal(c.Message, shown);
                }
                UiHelper.Fill(dialog, "AB1009", "M001", "1", "");
                // 12,5 fails the weight check, so no model is built and AddBarcodeOK is never
                // raised.
                UiHelper.Find<TextBox>(dialog, "txtWeight").Text = "12,5";
                string weightMessage = null;
                UiHelper.WithAnswers(() => UiHelper.Find<Button>(dialog, "btnOK").PerformClick(), box => { weightMessage = UiHelper.MessageText(box); box.Close(); });
                Assert.Equal("重量必须是数字", weightMessage);
                Assert.True(dialog.Visible);
                Assert.Equal(0, raised);

                // Points the current connection at port 1 of the same host, so a new dialog's
                // material query fails and its constructor shows the micro-scale load message.
                dbHelper.DbConnection.connectionString = dbHelper.DbConnection.DicConnectionString["MicroDBIP1"].Replace("127.0.0.1", "127.0.0.1,1");
                string loadMessage = null;
                UiHelper.WithAnswers(() => new MaterialBarcodeAdd(true, 1).Dispose(), box => { loadMessage = UiHelper.MessageText(box); box.Close(); });
                Assert.Equal("无法连接微量秤数据库", loadMessage);
            }
        }
    }
}
