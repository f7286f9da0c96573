/*
 * Builds the main barcode-printing window: the constructor registers one connection string per
 * matching appSettings key and picks a label template, and the scale selector switches the active
 * database and mode. The grid holds barcodes waiting to print. The add dialog fills it through
 * AddBarcode, and delete removes selected rows; both keep the shared Mtd barcode lists in step
 * through UpdateBarcodeList. Printing validates every row, asks for confirmation when a barcode
 * already exists in the database, then fills the template once per row, prints it and records new
 * barcodes. The scale can only be changed while the grid is empty, so every waiting row belongs to
 * one database.
 */
namespace MaterialBarcodeData
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.IO.Ports;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Threading;
    using System.Windows.Forms;
    using dbHelper;
    using Common;
    using MaterialBarcodeData.BLL;
    using MaterialBarcodeData.Model;
    using System.Globalization;

    public partial class MBDForm : BaseForm
    {
        /// <summary>
        /// Business-layer object used for every database call here: the printed-barcode list, the
        /// duplicate lookups and the inserts. Each call passes isMicroScale along.
        /// </summary>
        private MaterialBarcodeData.BLL.B_MBD bl;
        /// <summary>
        /// Print template chosen in the constructor. printBarcode overwrites its codes, words and
        /// 2D fields for each row before printing.
        /// </summary>
        private PrintBarcode pb;

        /// <summary>
        /// Becomes true in the constructor when any MicroDBIP connection is registered.
        /// cmbScale_SelectedIndexChanged then resets it from the selected key's name, and every
        /// data call and error message depends on it.
        /// </summary>
        private bool isMicroScale = false;
        /// <summary>
        /// Numeric suffix of the selected MainDBIP key, passed to the add dialog. It keeps its last
        /// value while a MicroDBIP key is selected.
        /// </summary>
        private int AreaNo = 1;
        /// <summary>
        /// Maps each registered appSettings key to its host, which is the text before any
        /// backslash, so "host\instance" is stored as "host".
        /// </summary>
        Dictionary<string, string> DicHost = new Dictionary<string, string>();
        private CancellationTokenSource cts = new CancellationTokenSource();
        /// <summary>
        /// Last scale index that was accepted. It is restored when the user tries to change the
        /// scale while rows are waiting.
        /// </summary>
        private int cmbIndex = 0;

        /// <summary>
        /// Registers connection strings, selects the first as current, picks the label template and
        /// creates the business object. Any early exit leaves the template and business object
        /// unset.
        /// </summary>
        public MBDForm()
        {
            this.InitializeComponent();

            #region 创建数据连接
            // Micro connections are skipped in integrated mode. Each appSettings key containing
            // "MicroDBIP" gets its own connection string, built from the decrypted MicroConnstring
            // template.
            if (!Mtd.IntegratedDbMode && ConfigurationManager.AppSettings["MicroConnstring"] != null && !String.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["MicroConnstring"]))
            {
                String Name = "";
                String IP = "";
                foreach (String key in ConfigurationManager.AppSettings.Keys)
                {
                    Name = key;
                    IP = ConfigurationManager.AppSettings[key];
                    if (Name.Contains("MicroDBIP") && !DbConnection.DicConnectionString.Keys.Contains(Name))
                    {
                        // The decrypted template is formatted with the key's value as {0} and 3 as
                        // {1}. The Contains check above keeps Add from throwing when the key is
                        // already in the shared dictionary.
                        DbConnection.DicConnectionString.Add(Name, String.Format(Mtd.Decrypt("calbelia", ConfigurationManager.AppSettings["MicroConnstring"]), IP, 3));
                        DicHost.Add(Name, IP.Contains("\\") ? IP.Substring(0, IP.IndexOf("\\")) : IP);
                        isMicroScale = true;
                    }
                }
            }
            // Same pass for keys containing "MainDBIP", built from the decrypted MainConnstring
            // template.
            if (ConfigurationManager.AppSettings["MainConnstring"] != null && !String.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["MainConnstring"]))
            {
                String Name = "";
                String IP = "";
                foreach (String key in ConfigurationManager.AppSettings.Keys)
                {
                    Name = key;
                    IP = ConfigurationManager.AppSettings[key];
                    if (Name.Contains("MainDBIP") && !DbConnection.DicConnectionString.Keys.Contains(Name))
                    {
                        DbConnection.DicConnectionString.Add(Name, String.Format(Mtd.Decrypt("calbelia", ConfigurationManager.AppSettings["MainConnstring"]), IP, 3));
                        DicHost.Add(Name, IP.Contains("\\") ? IP.Substring(0, IP.IndexOf("\\")) : IP);
                        // In integrated mode the loop stops after the first newly added MainDBIP
                        // key, so only one connection is registered and the scale selector is
                        // hidden at load.
                        if (Mtd.IntegratedDbMode)
                        {
                            break;
                        }
                    }
                }
            }
            #endregion

            // With no connection registered, the constructor stops before choosing a connection, a
            // template or the business object.
            if (DbConnection.DicConnectionString.Count < 1)
            {
                return;
            }
            // The first key as enumerated becomes the current connection until the scale selector
            // picks another.
            DbConnection.connectionString = DbConnection.DicConnectionString[DbConnection.DicConnectionString.Keys.FirstOrDefault()];

            #region 创建打印控件
            // BarcodeType 1 selects the "MMicroScale01" station template and 2 selects
            // "Scale012DBarcode". Any other type, or a station with no match, leaves pb null.
            if (SystemClass.printBarcodes.Count > 0)
            {
                if (SystemClass.BarcodeType == 1)
                {
                    pb = SystemClass.printBarcodes.Where(sn => sn.StationName == "MMicroScale01").FirstOrDefault();
                }
                else if (SystemClass.BarcodeType == 2)
                {
                    pb = SystemClass.printBarcodes.Where(sn => sn.StationName == "Scale012DBarcode").FirstOrDefault();
                }
            }
            #endregion

            // Created last, after DbConnection.connectionString is set.
            bl = new MaterialBarcodeData.BLL.B_MBD();
        }


        /// <summary>
        /// 更新等待打印的条码及打印完成的条码
        /// </summary>
        /// <returns></returns>
        private bool UpdateBarcodeList()
        {
            // Rebuilds three shared lists: barcodes already printed (from the database), barcodes
            // waiting in the grid, and their sorted union. It returns false after showing a
            // message if anything fails, so callers can stop.
            try
            {
                // Reads from whichever database the scale selector made current.
                DataTable dtPrinted = bl.GetPrintedMaterialBarcode(isMicroScale);
                Mtd.listPrintedBarcode = (from r in dtPrinted.AsEnumerable()
                                          select r.Field<string>("Barcode")
                                       ).ToList();
                Mtd.listPrintedBarcode.Sort();
                // Reads the BarcodeNO cell of every grid row, so it reflects adds and deletes
                // already applied to the grid.
                Mtd.listWaitPrintedBarcode = (from DataGridViewRow r in dataGridView1.Rows
                                              select r.Cells["BarcodeNO"].Value.ToString()).ToList();
                Mtd.listWaitPrintedBarcode.Sort();
                // Union drops duplicates. With printed [A, B] and waiting [B, C], the combined
                // list is [A, B, C].
                Mtd.listAllBarcode = Mtd.listPrintedBarcode.Union(Mtd.listWaitPrintedBarcode).ToList();
                Mtd.listAllBarcode.Sort();
            }
            catch (SqlException)
            {
                // Connection errors show W0019 for a micro scale and W0018 otherwise. Every
                // handler in this form follows the same pattern.
                if (isMicroScale)
                    MessageBox.Show(resourceManager.GetObject("W0019", cultureInfo).ToString());
                else
                    MessageBox.Show(resourceManager.GetObject("W0018", cultureInfo).ToString());
                return false;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills the scale selector with one entry per registered connection key, using the key's
        /// localized resource text when one exists and the raw key name otherwise. Items follow the
        /// dictionary's key order, so an item's index is also the key's position.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                // In integrated mode there is a single connection, so the selector and its label
                // are hidden and no index is set.
                if (Mtd.IntegratedDbMode)
                {
                    lblScaleType.Visible = cmbScale.Visible = false;
                }
                else
                {
                    foreach (String Name in DbConnection.DicConnectionString.Keys)
                    {
                        cmbScale.Items.Add(resourceManager.GetObject(Name, cultureInfo) == null ?
                            Name : resourceManager.GetObject(Name, cultureInfo).ToString());
                    }
                    // Setting index 0 raises SelectedIndexChanged while the grid is still empty,
                    // so that handler sets the connection, isMicroScale and AreaNo for the first
                    // key.
                    cmbScale.SelectedIndex = 0;
                }
            }
            catch (SqlException)
            {
                if (isMicroScale)
                    MessageBox.Show(resourceManager.GetObject("W0019", cultureInfo).ToString());
                else
                    MessageBox.Show(resourceManager.GetObject("W0018", cultureInfo).ToString());
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Runs in two passes: first all rows are validated, then every row is checked for an
            // existing database record. Printing starts only after both passes, and after
            // confirmation if any row was found.
            try
            {
                String Error = "";
                object objMess = null;
                // Validation stops at the first failing row, turns that row yellow and returns
                // without printing anything. Checks run in order: barcode present, at least 6
                // characters, at most 20 characters, material number present.
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    //验证条码
                    if (dataGridView1.Rows[i].Cells["BarcodeNO"].Value == null ||
                        string.IsNullOrEmpty(dataGridView1.Rows[i].Cells["BarcodeNO"].Value.ToString()))
                    {
                        // When a resource key is missing, the built-in Chinese text is used
                        // instead, the same fallback used for every message here.
                        objMess = resourceManager.GetObject("W0008", cultureInfo);
                        if (objMess != null)
                            Error = objMess.ToString();
                        else
                            Error = "条码不能为空";

                        MessageBox.Show(Error);
                        dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.Yellow;
                        return;
                    }
                    // A 5-character barcode stops here with W0009. A 6-character barcode passes,
                    // and a 21-character one fails the next check.
                    if (dataGridView1.Rows[i].Cells["BarcodeNO"].Value.ToString().Length < 6)
                    {
                        objMess = resourceManager.GetObject("W0009", cultureInfo);
                        if (objMess != null)
                            Error = objMess.ToString();
                        else
                            Error = "条码长度过短";

                        MessageBox.Show(Error);
                        dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.Yellow;
                        return;
                    }
                    if (dataGridView1.Rows[i].Cells["BarcodeNO"].Value.ToString().Length > 20)
                    {
                        objMess = resourceManager.GetObject("W0010", cultureInfo);
                        if (objMess != null)
                            Error = objMess.ToString();
                        else
                            Error = "条码长度超过20位";

                        MessageBox.Show(Error);
                        dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.Yellow;
                        return;
                    }
                    if (dataGridView1.Rows[i].Cells["MaterialNO"].Value == null ||
                        String.IsNullOrEmpty(dataGridView1.Rows[i].Cells["MaterialNO"].Value.ToString()))
                    {
                        objMess = resourceManager.GetObject("W0012", cultureInfo);
                        if (objMess != null)
                            Error = objMess.ToString();
                        else
                            Error = "物料编号不能为空";

                        MessageBox.Show(Error);
                        dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.Yellow;
                        return;
                    }
                }
                //判断当前扫描是否重复打印
                bool f = false;
                // Every row is looked up, so all already-recorded rows turn yellow before the
                // question is asked, not only the first one.
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    // A count above zero means the barcode is already recorded in the current
                    // database.
                    if (bl.ValueExistQuiry(isMicroScale, "Barcode", dataGridView1.Rows[i].Cells["BarcodeNO"].Value.ToString()) > 0)
                    {
                        f = true;
                        //已打印过的条码背景颜色变为黄色
                        dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.Yellow;
                    }
                        
                }
                if (f)
                {
                    object objMes = resourceManager.GetObject("W0013", cultureInfo);
                    object objName = resourceManager.GetObject("W0014", cultureInfo);
                    string Message = objMes != null ? objMes.ToString() : "条码已打印过，继续打印？";
                    string Caption = objName != null ? objName.ToString() : "重复打印确认";
                    DialogResult dr = MessageBox.Show(Message, Caption,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    // Cancel leaves the grid and its yellow marks untouched and prints nothing.
                    if (dr == DialogResult.OK)
                    {
                        printBarcode();
                    }
                }
                else
                {
                    printBarcode();
                }
            }
            catch (SqlException)
            {
                if (isMicroScale)
                    MessageBox.Show(resourceManager.GetObject("W0019", cultureInfo).ToString());
                else
                    MessageBox.Show(resourceManager.GetObject("W0018", cultureInfo).ToString());
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        private void SetPrintedDataColor()
        {
            try
            {
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// For each row, in grid order: fills the shared template, prints it, then inserts a
        /// database record unless the barcode already has one. The grid is cleared only after the
        /// last row. An exception shows a message, leaves every row in the grid and skips the rows
        /// not yet reached.
        /// </summary>
        private void printBarcode()
        {
            try
            {
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    #region 填写条码，Barcode信息
                    // Every barcode element on the template gets the same BarcodeNO value.
                    foreach (PrintBarcode.PrintCode Code in pb.printCodes)
                    {
                        Code.Code = dataGridView1.Rows[i].Cells["BarcodeNO"].Value.ToString();
                    }
                    #endregion

                    #region 填写文字信息
                    // Each text element is chosen by its Key and built as a label prefix plus the
                    // cell value. The prefix comes from the resource file, or from the element's
                    // own Text when the resource is missing. Keys not listed keep their current
                    // content.
                    foreach (PrintBarcode.PrintWord Word in pb.printWords)
                    {
                        object objValue = null;
                        switch (Word.Key)
                        {
                            // In integrated mode the scale name is blanked. Otherwise the prefix
                            // is followed by the selected scale's display text.
                            case "MachineName":         //磅秤名称
                                if (Mtd.IntegratedDbMode)
                                {
                                    Word.Content = string.Empty;
                                }
                                else
                                {
                                    objValue = resourceManager.GetObject("MachineName", cultureInfo);
                                    if (objValue != null)
                                        Word.Content = objValue.ToString() + cmbScale.Text;
                                    else
                                        Word.Content = Word.Text + cmbScale.Text;
                                }
                                break;
                            case "MaterialNO":          //物料编号
                                objValue = resourceManager.GetObject("W0001", cultureInfo);
                                if (objValue != null)
                                    Word.Content = objValue.ToString() + dataGridView1.Rows[i].Cells["MaterialNO"].Value.ToString();
                                else
                                    Word.Content = Word.Text + dataGridView1.Rows[i].Cells["MaterialNO"].Value.ToString();
                                break;
                            case "MaterialName":       //物料名称
                                objValue = resourceManager.GetObject("MaterialName", cultureInfo);
                                if (objValue != null)
                                    Word.Content = objValue.ToString() + dataGridView1.Rows[i].Cells["MaterialName"].Value.ToString();
                                else
                                    Word.Content = Word.Text + dataGridView1.Rows[i].Cells["MaterialName"].Value.ToString();
                                break;
                            // An empty or whitespace weight prints nothing. Otherwise the weight
                            // is shown with one decimal and a "Kg" suffix.
                            case "UnitBarcodeWeight":   //物料重量

                                if ((dataGridView1.Rows[i].Cells["UnitBarcodeWeight"].Value == null) ||
                                    String.IsNullOrWhiteSpace(dataGridView1.Rows[i].Cells["UnitBarcodeWeight"].Value.ToString()))
                                {
                                    Word.Content = String.Empty;
                                }
                                else
                                {
                                    objValue = resourceManager.GetObject("W0002", cultureInfo);
                                    // A fresh NumberFormatInfo uses "." for decimals and "," for
                                    // grouping with the "N" format, so 1234.56 becomes "1,234.6".
                                    // float.Parse still reads the cell with the current culture.
                                    System.Globalization.NumberFormatInfo numFormat = new System.Globalization.NumberFormatInfo();
                                    float f = float.Parse(dataGridView1.Rows[i].Cells["UnitBarcodeWeight"].Value.ToString());
                                    numFormat.NumberDecimalDigits = 1;
                                    String weight = f.ToString("N", numFormat);
                                    if (objValue != null)
                                        Word.Content = objValue.ToString() + weight + "Kg";
                                    else
                                        Word.Content = Word.Text + weight + "Kg";
                                }
                                break;
                            case "ExpirationDate":      //有效期
                                String ExpDate = dataGridView1.Rows[i].Cells["ExpirationDate"].Value.ToString();
                                // Only an exactly empty string blanks the line. The cell text is
                                // printed as stored, which the grid's "d" format does not change.
                                if (ExpDate == String.Empty)
                                {
                                    Word.Content = string.Empty;
                                }
                                else
                                {
                                    objValue = resourceManager.GetObject("W0003", cultureInfo);
                                    if (objValue != null)
                                        Word.Content = objValue.ToString() + ExpDate;
                                    else
                                        Word.Content = Word.Text + ExpDate;
                                }
                                break;
                            case "CreateTime":          //创建时间
                                if (dataGridView1.Rows[i].Cells["CreateTime"].Value.ToString() == String.Empty)
                                {
                                    Word.Content = string.Empty;
                                }
                                else
                                {
                                    objValue = resourceManager.GetObject("W0004", cultureInfo);
                                    if (objValue != null)
                                        Word.Content = objValue.ToString() + dataGridView1.Rows[i].Cells["CreateTime"].Value.ToString();
                                    else
                                        Word.Content = Word.Text + dataGridView1.Rows[i].Cells["CreateTime"].Value.ToString();
                                }
                                break;
                            case "LotNo":          //批号
                                if (String.IsNullOrEmpty(dataGridView1.Rows[i].Cells["LotNo"].Value.ToString()))
                                {
                                    Word.Content = string.Empty;
                                }
                                else
                                {
                                    objValue = resourceManager.GetObject("W0021", cultureInfo);
                                    if (objValue != null)
                                        Word.Content = objValue.ToString() + dataGridView1.Rows[i].Cells["LotNo"].Value.ToString();
                                    else
                                        Word.Content = Word.Text + dataGridView1.Rows[i].Cells["LotNo"].Value.ToString();
                                }
                                break;
                        }
                    }
                    #endregion
                    #region 2D
                    // The 2D payload is built only when the template defines both field types and
                    // 2D code elements.
                    if (pb.print2DCodeTypes != null && pb.print2DCodes != null &&
                        pb.print2DCodeTypes.Count > 0 && pb.print2DCodes.Count > 0)
                    {
                        // Only fields whose ValidFlag is set are filled, in ascending Order. Types
                        // not handled by the switch keep their previous Text.
                        foreach (var bac in pb.print2DCodeTypes.Where(ww => ww.ValidFlag).OrderBy(order => order.Order))
                        {
                            switch (bac.Type)
                            {
                                case "CompletionBarcode":
                                    bac.Text = dataGridView1.Rows[i].Cells["BarcodeNO"].Value.ToString();
                                    break;
                                case "ProductNo":
                                    bac.Text = dataGridView1.Rows[i].Cells["MaterialNO"].Value.ToString();
                                    break;
                                case "CusWorkOrderNo":
                                    bac.Text = "";
                                    break;
                                case "WorkOrderNo":
                                    bac.Text = "";
                                    break;
                                case "Batch":
                                    bac.Text = "";
                                    break;
                                case "FormulaCode":
                                    bac.Text = dataGridView1.Rows[i].Cells["MaterialNO"].Value.ToString();
                                    break;
                                case "FormulaName":
                                    bac.Text = String.Empty;
                                    break;
                                case "PartClass":
                                    // The part class field is always the fixed text "5".
                                    bac.Text = "5";
                                    break;
                                // Formats the weight the same way as the text line, but without a
                                // unit. This branch parses the cell without checking for an empty
                                // value first.
                                case "WeighingWeight":
                                    System.Globalization.NumberFormatInfo numFormat = new System.Globalization.NumberFormatInfo();
                                    float f = float.Parse(dataGridView1.Rows[i].Cells["UnitBarcodeWeight"].Value.ToString());
                                    numFormat.NumberDecimalDigits = 1;
                                    String weight = f.ToString("N", numFormat);
                                    bac.Text = weight;
                                    break;
                                case "Unit":
                                    bac.Text = "Kg";
                                    break;
                                // Uses the print time in the field's own Format, not the row's
                                // CreateTime.
                                case "WeighingTime":
                                    bac.Text = DateTime.Now.ToString(bac.Format);
                                    break;
                                case "ExDate":          //有效期
                                    String ExpDateTwo = dataGridView1.Rows[i].Cells["ExpirationDate"].Value.ToString();
                                    if (ExpDateTwo == String.Empty)
                                    {
                                        bac.Text = "";
                                    }
                                    else
                                    {
                                        bac.Text = ExpDateTwo;
                                    }
                                    break;
                                case "MachineNo":
                                    if (Mtd.IntegratedDbMode)
                                    {
                                        bac.Text = string.Empty;
                                    }
                                    else
                                    {

                                    }
                                    break;
                                case "Retain1":
                                    bac.Text = string.Empty;
                                    break;
                                case "Retain2":
                                    bac.Text = string.Empty;
                                    break;
                                case "Retain3":
                                    bac.Text = string.Empty;
                                    break;
                            }
                        }
                        // Every 2D code gets the same comma-joined text, in the same filter and
                        // order as the loop above. With CompletionBarcode (Order 1), ProductNo (2)
                        // and Unit (3) valid, the result is "barcode,material,Kg".
                        pb.print2DCodes.ForEach(b => b.Code = String.Join(",",
                            (pb.print2DCodeTypes.Where(ww => ww.ValidFlag).OrderBy(order => order.Order)).Select(barcode1 => barcode1.Text)));
                    }




                    #endregion
                    // Printing happens before the database check, so a confirmed reprint is
                    // printed again but not inserted a second time.
                    pb.TSCBarcodePrint();
                    //判断当前扫描是否重复打印
                    if (bl.ValueExistQuiry(isMicroScale, "Barcode", dataGridView1.Rows[i].Cells["BarcodeNO"].Value.ToString()) > 0)
                    {
                    }
                    else
                    {
                        #region 物料使用情况表插入数据
                        // Work order and issue numbers are stored empty. An empty weight cell is
                        // stored as zero.
                        MBDModel mb = new MBDModel();
                        mb.BarcodeNO = dataGridView1.Rows[i].Cells["BarcodeNO"].Value.ToString();
                        mb.MaterialNO = dataGridView1.Rows[i].Cells["MaterialNO"].Value.ToString();
                        if (dataGridView1.Rows[i].Cells["UnitBarcodeWeight"].Value.ToString() == String.Empty)
                            mb.UnitBarcodeWeight = decimal.Zero;
                        else
                            mb.UnitBarcodeWeight = decimal.Parse(dataGridView1.Rows[i].Cells["UnitBarcodeWeight"].Value.ToString());
                        mb.ExpirationDate = dataGridView1.Rows[i].Cells["ExpirationDate"].Value.ToString();

                        mb.WorkOrderNo = "";
                        mb.MaterialIssueNo = "";
                        mb.CreateTime = dataGridView1.Rows[i].Cells["CreateTime"].Value.ToString();
                        // BeUsed is "1" when the BucketNo cell text is "0", and "0" for every
                        // other value.
                        mb.BeUsed = dataGridView1.Rows[i].Cells["BucketNo"].Value.ToString() == "0" ? "1" : "0";
                        mb.LotNO = dataGridView1.Rows[i].Cells["LotNo"].Value.ToString();
                        bl.InsertMBD(isMicroScale, mb);
                        #endregion
                    }
                }
                #region 打印结束刷新新增dataGridView1
                // Removes every row at once, including ones printed as duplicates.
                dataGridView1.Rows.Clear();
                #endregion
            }
            catch (SqlException)
            {
                if (isMicroScale)
                    MessageBox.Show(resourceManager.GetObject("W0019", cultureInfo).ToString());
                else
                    MessageBox.Show(resourceManager.GetObject("W0018", cultureInfo).ToString());
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Adds up to mm.Copies rows with consecutive barcodes, starting at mm.BarcodeNO and moving
        /// to the next one through Mtd.AddOne after each copy. Zero or a negative count adds
        /// nothing.
        /// </summary>
        private void AddBarcode(MBDModel mm)
        {
            try
            {
                String Barcode = mm.BarcodeNO;
                for (int i = 0; i < mm.Copies; i++)
                {
                    // A barcode already waiting in the grid is skipped, but the sequence still
                    // advances. With Copies = 3 and the second barcode already waiting, only two
                    // rows are added.
                    if (!Mtd.listWaitPrintedBarcode.Contains(Barcode))
                    {
                        int n = dataGridView1.Rows.Add();
                        dataGridView1.Rows[n].Cells["BarcodeNO"].Value = Barcode;
                        dataGridView1.Rows[n].Cells["MaterialNO"].Value = mm.MaterialNO;
                        dataGridView1.Rows[n].Cells["MaterialName"].Value = mm.MaterialName;
                        dataGridView1.Rows[n].Cells["UnitBarcodeWeight"].Value = mm.UnitBarcodeWeight;
                        dataGridView1.Rows[n].Cells["ExpirationDate"].Value = mm.ExpirationDate;
                        // CreateTime is stamped when the row is added, and printBarcode later
                        // prints and stores this text.
                        dataGridView1.Rows[n].Cells["CreateTime"].Value = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                        dataGridView1.Rows[n].Cells["LotNo"].Value = mm.LotNO;
                        dataGridView1.Rows[n].Cells["BucketNo"].Value = mm.BucketNo;
                        // Adding to the waiting list right away keeps a later copy in this same
                        // loop, or a later dialog callback, from adding the barcode twice.
                        Mtd.listWaitPrintedBarcode.Add(Barcode);
                        // A barcode found in the printed list is added anyway but marked yellow.
                        if(Mtd.listPrintedBarcode.Contains(Barcode))
                            dataGridView1.Rows[n].DefaultCellStyle.BackColor = Color.Yellow;
                    }
                    Barcode = Mtd.AddOne(Barcode);
                }
                // Rebuilds all three lists from the grid and database once the loop ends.
                UpdateBarcodeList();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        #region 新增
        /// <summary>
        /// Refreshes the shared lists first and aborts if the database can't be read. Then it opens
        /// the add dialog modally for the current scale mode and AreaNo.
        /// </summary>
        private void btnInsert_Click(object sender, EventArgs e)
        {
            try
            {
                if (!UpdateBarcodeList())
                    return;

                MaterialBarcodeAdd MBA = new MaterialBarcodeAdd(isMicroScale, AreaNo);
                // Subscribed before ShowDialog, because the dialog blocks until it closes. Each
                // AddBarcodeOK raised while it is open adds rows immediately.
                MBA.AddBarcodeOK += (mm) =>
                    {
                        AddBarcode(mm);
                    };
                MBA.ShowDialog();
            }
            catch (SqlException)
            {
                if (isMicroScale)
                    MessageBox.Show(resourceManager.GetObject("W0019", cultureInfo).ToString());
                else
                    MessageBox.Show(resourceManager.GetObject("W0018", cultureInfo).ToString());
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// Removes each selected row from the waiting list and from the grid, then rebuilds the
        /// shared lists.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Walks SelectedRows from the end, so each removal does not shift the indexes
                // still to be visited.
                for (int i = dataGridView1.SelectedRows.Count - 1; i >= 0; i--)
                {
                    // Remove drops only the first matching entry. The earlier duplicate check in
                    // AddBarcode keeps each barcode in the list at most once.
                    if (Mtd.listWaitPrintedBarcode.Contains(dataGridView1.SelectedRows[i].Cells["BarcodeNO"].Value.ToString()))
                        Mtd.listWaitPrintedBarcode.Remove(dataGridView1.SelectedRows[i].Cells["BarcodeNO"].Value.ToString());

                    dataGridView1.Rows.RemoveAt(dataGridView1.SelectedRows[i].Index);
                }
                UpdateBarcodeList();
            }
            catch (SqlException)
            {
                if (isMicroScale)
                    MessageBox.Show(resourceManager.GetObject("W0019", cultureInfo).ToString());
                else
                    MessageBox.Show(resourceManager.GetObject("W0018", cultureInfo).ToString());
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
        #endregion

        /// <summary>
        /// Switches the current database only while no rows are waiting, so all rows in the grid
        /// come from one scale's database.
        /// </summary>
        private void cmbScale_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView1.Rows.Count > 0)
                {
                    // Puts the selection back on the last accepted index. This raises the event
                    // again, but then the index already equals cmbIndex and nothing else changes.
                    cmbScale.SelectedIndex = cmbIndex;
                }
                else
                {
                    cmbIndex = cmbScale.SelectedIndex;
                    // The item index is used as the key's position in the dictionary, which
                    // matches the order Form1_Load added the items in.
                    DbConnection.connectionString = DbConnection.DicConnectionString[DbConnection.DicConnectionString.Keys.ElementAt(cmbScale.SelectedIndex)];
                    // The mode follows the key name: keys containing "MicroDBIP" select micro
                    // mode, all others main mode.
                    isMicroScale = DbConnection.DicConnectionString.Keys.ElementAt(cmbScale.SelectedIndex).Contains("MicroDBIP");
                    // For main keys, the text left after removing "MainDBIP" is parsed as the
                    // area, so "MainDBIP3" gives AreaNo 3. A key with no numeric remainder ends in
                    // the general error message.
                    if (!isMicroScale)
                        AreaNo = int.Parse(DbConnection.DicConnectionString.Keys.ElementAt(cmbScale.SelectedIndex).Replace("MainDBIP", ""));

                }
            }
            catch (SqlException)
            {
                if (isMicroScale)
                    MessageBox.Show(resourceManager.GetObject("W0019", cultureInfo).ToString());
                else
                    MessageBox.Show(resourceManager.GetObject("W0018", cultureInfo).ToString());
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        #region 已打印条码查询
        private void btnInquery_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens a separate window for the current scale mode. It is shown modelessly, so
                // this form stays usable while it is open.
                PrintedBarcodeForm pbf = new PrintedBarcodeForm(isMicroScale);
                pbf.Show();
            }
            catch (SqlException)
            {
                if (isMicroScale)
                    MessageBox.Show(resourceManager.GetObject("W0019", cultureInfo).ToString());
                else
                    MessageBox.Show(resourceManager.GetObject("W0018", cultureInfo).ToString());
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
        #endregion
    }
}
