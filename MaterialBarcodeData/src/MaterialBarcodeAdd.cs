/*
 * Dialog that gathers the data for a run of new material barcodes. The constructor binds the
 * material drop-down to B_MBD's query for the chosen scale type and area, and shows W0019 or W0018
 * if that query throws SqlException. Picking a material fills the name, unit weight and computed
 * expiry boxes, and keeps the bucket number in a field because no control shows it. On OK the
 * inputs are checked in a fixed order and packed into an MBDModel, which is handed to AddBarcodeOK
 * subscribers before the dialog closes; a failed check or any exception leaves it open.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using Common;
using MaterialBarcodeData.BLL;
using MaterialBarcodeData.Model;

namespace MaterialBarcodeData
{
    /// <summary>
    /// 新增物料条码：选择物料，输入起始条码、张数和批号，确定后交给主窗体生成连续条码
    /// </summary>
    public partial class MaterialBarcodeAdd : BaseForm
    {
        /// <summary>
        /// 确定后发出，带上填好的物料条码数据
        /// </summary>
        public event Action<MBDModel> AddBarcodeOK;

        /// <summary>
        /// Set once in the constructor and read only there, to choose the material query and the
        /// connection-failure message.
        /// </summary>
        private bool isMicroScale;
        /// <summary>
        /// Bucket number of the selected material, reset to empty when nothing is selected; copied
        /// into the model on OK.
        /// </summary>
        private string BucketNo = "";

        public MaterialBarcodeAdd(bool _isMicroScale, int AreaNo)
        {
            InitializeComponent();
            isMicroScale = _isMicroScale;

            #region 加载物料
            try
            {
                cmbMaterialNO.DataSource = new B_MBD().GetMaterialData(isMicroScale, AreaNo);
                cmbMaterialNO.DisplayMember = "MaterialNO";
                // Index -1 after binding starts with no material chosen; the change handler then
                // clears the derived boxes, and OK reports W0012 until the user picks one.
                cmbMaterialNO.SelectedIndex = -1;
            }
            catch (SqlException)
            {
                // The failure text depends on the scale; AddDeleteTests expects 无法连接微量秤数据库 for the
                // micro scale.
                if (isMicroScale)
                    MessageBox.Show(resourceManager.GetObject("W0019", cultureInfo).ToString());
                else
                    MessageBox.Show(resourceManager.GetObject("W0018", cultureInfo).ToString());
            }
            catch (Exception err)
            {
                // Other errors only show their message; the dialog is still constructed.
                MessageBox.Show(err.Message);
            }
            #endregion
        }

        #region 选择物料
        private void cmbMaterialNO_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                DataRowView row = cmbMaterialNO.SelectedItem as DataRowView;
                // Null when the index is -1, so the derived boxes and BucketNo are cleared and OK
                // cannot carry values from an earlier material.
                if (row == null)
                {
                    txtMaterialName.Text = txtWeight.Text = txtExpirationDate.Text = BucketNo = "";
                    return;
                }
                txtMaterialName.Text = row["MaterialName"].ToString();
                txtWeight.Text = row["UnitBarcodeWeight"].ToString();
                // 有效期 = 今天 + 保质天数；保质天数为0时不填
                int UsefulLife = Convert.ToInt32(row["UsefulLife"]);
                // Example: UsefulLife 180 gives today plus 180 days as yyyy-MM-dd; the tests
                // expect an empty expiry for M003.
                txtExpirationDate.Text = UsefulLife == 0 ? "" : DateTime.Today.AddDays(UsefulLife).ToString("yyyy-MM-dd");
                BucketNo = row["BucketNo"].ToString();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
        #endregion

        #region 确定
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                Mtd mtd = new Mtd();
                string Error = "";
                // Only the first failing check is reported, in this order: barcode, material,
                // copies, weight; the tests expect 0 copies and a weight of 12,5 to fail.
                if (String.IsNullOrWhiteSpace(txtBarcode.Text))
                    Error = GetMessage("W0008", "条码不能为空");
                else if (cmbMaterialNO.SelectedIndex < 0)
                    Error = GetMessage("W0012", "物料编号不能为空");
                else if (!mtd.isPosNum(txtCopies.Text))
                    Error = GetMessage("W0022", "张数必须是大于0的整数");
                else if (!mtd.isFloat(txtWeight.Text))
                    Error = GetMessage("W0023", "重量必须是数字");
                if (Error != "")
                {
                    MessageBox.Show(Error);
                    return;
                }

                MBDModel mm = new MBDModel();
                mm.BarcodeNO = txtBarcode.Text.Trim();
                mm.MaterialNO = cmbMaterialNO.Text;
                mm.MaterialName = txtMaterialName.Text;
                // decimal.Parse uses the current culture and is reached only after isFloat
                // accepted the text.
                mm.UnitBarcodeWeight = decimal.Parse(txtWeight.Text.Trim());
                mm.ExpirationDate = txtExpirationDate.Text;
                mm.LotNO = txtLotNo.Text.Trim();
                mm.BucketNo = BucketNo;
                // The tests show that 3 copies from a start barcode produce the start and the next
                // two values.
                mm.Copies = int.Parse(txtCopies.Text.Trim());
                // With no subscriber the data is dropped, but the dialog still closes.
                if (AddBarcodeOK != null)
                    AddBarcodeOK(mm);
                this.Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Looks the key up in the current UI culture and falls back to the given Chinese text when
        /// the resource is missing.
        /// </summary>
        private string GetMessage(string Key, string Default)
        {
            object objMess = resourceManager.GetObject(Key, cultureInfo);
            return objMess != null ? objMess.ToString() : Default;
        }
        #endregion

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
