/*
 * UI tests for printing the main grid's barcodes. Each run clicks btnPrint, reads the printer
 * commands written to TSCPrinter.txt in the working directory, and then checks what D_MBD finds in
 * the database. They cover linear and QR labels, loading PrintSettngs.xml when it contains
 * comments, row checks that stop a batch, and the one-time reprint question.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Common;
using MaterialBarcodeData.DAL;
using Xunit;

namespace MaterialBarcodeData.Tests
{
    /// <summary>Printing labels through the TSCLib stand-in and recording them.</summary>
    public class PrintTests
    {
        /// <summary>What the TSCLib stand-in wrote for the printer of PrintSettngs.xml.</summary>
        static readonly string Printed = Path.Combine(Environment.CurrentDirectory, "TSCPrinter.txt");

        /// <summary>
        /// Deletes the output first, so an empty string means this click sent nothing to the
        /// printer, not that an earlier test left text behind.
        /// </summary>
        static string PrintAndRead(MBDForm main)
        {
            File.Delete(Printed);
            UiHelper.Find<Button>(main, "btnPrint").PerformClick();
            return File.Exists(Printed) ? File.ReadAllText(Printed) : "";
        }

        /// <summary>
        /// Loads the barcode table through GetMaterialBarcodeData(true) and requires exactly one
        /// row with this barcode, since Single throws on none or several.
        /// </summary>
        static DataRow Recorded(string barcode)
        {
            return new D_MBD().GetMaterialBarcodeData(true).AsEnumerable().Single(r => r.Field<string>("Barcode") == barcode);
        }

        [Fact]
        public void Print_LinearLabelsAreRecordedAndGridCleared()
        {
            using (MBDForm main = UiHelper.OpenMain())
            {
                string bucket = UiHelper.NewBarcode("PL"), noBucket = UiHelper.NewBarcode("PN");
                UiHelper.Add(main, bucket, "M001", 1);
                UiHelper.Add(main, noBucket, "M002", 1);
                // CreateTime is read before printing because printing clears the grid; the label
                // and the saved row must both carry this value.
                string created = UiHelper.Find<DataGridView>(main, "dataGridView1").Rows[0].Cells["CreateTime"].Value.ToString();

                string label = PrintAndRead(main);
                // Two rows of one copy each give two PRINT 1,1 lines.
                Assert.Equal(2, Regex.Matches(label, "^PRINT 1,1$", RegexOptions.Multiline).Count);
                Assert.Contains("\"磅秤：MicroDBIP1\"", label);
                Assert.Contains("\"物料编号：M001\"", label);
                Assert.Contains("\"物料名称：色粉A\"", label);
                // The unit weight of 25 is printed with one decimal, followed by Kg.
                Assert.Contains("\"重量：25.0Kg\"", label);
                Assert.Contains("\"有效期：" + DateTime.Today.AddDays(180).ToString("yyyy-MM-dd") + "\"", label);
                Assert.Contains("\"创建时间：" + created + "\"", label);
                Assert.Contains("\"批号：L9\"", label);
                // The barcode is printed as a linear BARCODE command with its text as the last
                // argument.
                Assert.Contains("BARCODE 20,230,\"128\",80,1,0,2,2,\"" + bucket + "\"", label);
                Assert.Contains("\"" + noBucket + "\"", label);

                // Printing empties the grid and saves each barcode with the same CreateTime the
                // grid showed.
                Assert.Empty(UiHelper.Find<DataGridView>(main, "dataGridView1").Rows);
                DataRow row = Recorded(bucket);
                Assert.False(row.Field<bool>("BeUsed"));
                Assert.Equal(DateTime.Parse(created), row.Field<DateTime>("CreateTime"));
                // M001's barcode is saved with BeUsed false and M002's with BeUsed true.
                Assert.True(Recorded(noBucket).Field<bool>("BeUsed"));
            }
        }

        [Fact]
        public void Print_LayoutFileWithCommentsLoadsEveryStation()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrintSettngs.xml");
            string original = File.ReadAllText(path);
            MethodInfo load = typeof(SystemClass).GetMethod("GetPrinterSetting", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                // Adds an XML comment right after <PrintSetting> and calls the private static
                // loader by reflection; no message box may appear and both stations must still
                // load, so the loader has to pass over comment nodes.
                File.WriteAllText(path, original.Replace("<PrintSetting>", "<PrintSetting><!-- 一维条码 -->"));
                string shown = null;
                UiHelper.WithAnswers(() => load.Invoke(null, null), box => { shown = UiHelper.MessageText(box); box.Close(); });
                Assert.Null(shown);
                Assert.Equal(new[] { "MMicroScale01", "Scale012DBarcode" }, SystemClass.printBarcodes.Select(p => p.StationName));
            }
            finally
            {
                // Restores the file and reloads it, so SystemClass.printBarcodes matches the file
                // again for later tests.
                File.WriteAllText(path, original);
                load.Invoke(null, null);
            }
        }

        [Fact]
        public void Print_QrLabelJoinsValidFieldsInOrder()
        {
            using (MBDForm main = UiHelper.OpenMain(2))
            {
                string barcode = UiHelper.NewBarcode("QR");
                UiHelper.Add(main, barcode, "M002", 1);
                string label = PrintAndRead(main);
                string expiry = DateTime.Today.AddDays(30).ToString("yyyy-MM-dd");
                // The QR text joins the barcode, M002, 5, 10.5, Kg, a timestamp matched by pattern
                // because it is set when the row is added, and the expiry, in that order.
                Assert.Matches("QRCODE 380,20,L,6,A,0,M2,S3,\"" + barcode + ",M002,5,10.5,Kg,\\d{4}-\\d\\d-\\d\\d \\d\\d:\\d\\d:\\d\\d," + expiry + "\"", label);
                Assert.DoesNotContain("BARCODE", label);
                // The QR-printed barcode is also saved once.
                Assert.Equal(1, new D_MBD().ValueExistQuiry(true, "Barcode", barcode));
            }
        }

        [Fact]
        public void Print_RowChecksStopTheBatchAndMarkTheRow()
        {
            using (MBDForm main = UiHelper.OpenMain())
            {
                DataGridView grid = UiHelper.Find<DataGridView>(main, "dataGridView1");
                // Each case puts a valid row first and a failing row second: one too short, one
                // longer than 20 characters, one with its material number blanked.
                var cases = new[]
                {
                    new { Barcode = "AB123", Message = "条码长度过短" },
                    new { Barcode = "AB12345678901234567890", Message = "条码长度超过20位" },
                    new { Barcode = UiHelper.NewBarcode("CK"), Message = "物料编号不能为空" },
                };
                foreach (var c in cases)
                {
                    grid.Rows.Clear();
                    UiHelper.Add(main, UiHelper.NewBarcode("OK"), "M001", 1);
                    UiHelper.Add(main, c.Barcode, "M001", 1);
                    if (c.Message == "物料编号不能为空")
                        grid.Rows[1].Cells["MaterialNO"].Value = "";
                    string shown = null, label = null;
                    UiHelper.WithAnswers(() => label = PrintAndRead(main), box => { shown = UiHelper.MessageText(box); box.Close(); });
                    Assert.Equal(c.Message, shown);
                    // One failing row stops the whole batch: nothing is written, the failing row
                    // turns yellow and even the valid first row is not saved.
                    Assert.Equal("", label);
                    Assert.Equal(Color.Yellow, grid.Rows[1].DefaultCellStyle.BackColor);
                    Assert.Equal(0, new D_MBD().ValueExistQuiry(true, "Barcode", grid.Rows[0].Cells["BarcodeNO"].Value.ToString()));
                }
            }
        }

        [Fact]
        public void Print_ReprintIsAskedOnceAndCancelPrintsNothing()
        {
            using (MBDForm main = UiHelper.OpenMain())
            {
                string before = UiHelper.NewBarcode("RP");
                // before already exists, so printing two copies, before and AddOne(before), asks
                // the reprint question once for the batch, not once per row.
                UiHelper.Insert("MicroDBIP1", before, "M001", DateTime.Now, "0");
                UiHelper.Add(main, before, "M001", 2);

                foreach (DialogResult answer in new[] { DialogResult.Cancel, DialogResult.OK })
                {
                    int asked = 0;
                    string label = null;
                    UiHelper.WithAnswers(() => label = PrintAndRead(main), box =>
                    {
                        asked++;
                        Assert.Equal("重复打印确认", box.Text);
                        Assert.Equal("条码已打印过，继续打印？", UiHelper.MessageText(box));
                        box.DialogResult = answer;
                    });
                    Assert.Equal(1, asked);
                    if (answer == DialogResult.Cancel)
                    {
                        // Cancel keeps both rows in the grid and saves neither, not even the new
                        // second barcode.
                        Assert.Equal("", label);
                        Assert.Equal(2, UiHelper.Find<DataGridView>(main, "dataGridView1").Rows.Count);
                        Assert.Equal(0, new D_MBD().ValueExistQuiry(true, "Barcode", Mtd.AddOne(before)));
                    }
                    else
                    {
                        // OK prints both rows, and ValueExistQuiry reports 1 for each barcode,
                        // including the one inserted beforehand.
                        Assert.Equal(2, Regex.Matches(label, "^PRINT", RegexOptions.Multiline).Count);
                        Assert.Equal(1, new D_MBD().ValueExistQuiry(true, "Barcode", before));
                        Assert.Equal(1, new D_MBD().ValueExistQuiry(true, "Barcode", Mtd.AddOne(before)));
                    }
                }
            }
        }
    }
}
