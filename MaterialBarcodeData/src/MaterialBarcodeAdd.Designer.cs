namespace MaterialBarcodeData
{
    using System.Windows.Forms;
    partial class MaterialBarcodeAdd
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblBarcode = new System.Windows.Forms.Label();
            this.txtBarcode = new System.Windows.Forms.TextBox();
            this.lblMaterialNO = new System.Windows.Forms.Label();
            this.cmbMaterialNO = new System.Windows.Forms.ComboBox();
            this.lblMaterialName = new System.Windows.Forms.Label();
            this.txtMaterialName = new System.Windows.Forms.TextBox();
            this.lblWeight = new System.Windows.Forms.Label();
            this.txtWeight = new System.Windows.Forms.TextBox();
            this.lblExpirationDate = new System.Windows.Forms.Label();
            this.txtExpirationDate = new System.Windows.Forms.TextBox();
            this.lblCopies = new System.Windows.Forms.Label();
            this.txtCopies = new System.Windows.Forms.TextBox();
            this.lblLotNo = new System.Windows.Forms.Label();
            this.txtLotNo = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblBarcode
            // 
            this.lblBarcode.AutoSize = true;
            this.lblBarcode.Location = new System.Drawing.Point(20, 24);
            this.lblBarcode.Name = "lblBarcode";
            this.lblBarcode.Size = new System.Drawing.Size(65, 12);
            this.lblBarcode.TabIndex = 0;
            this.lblBarcode.Text = "起始条码：";
            // 
            // txtBarcode
            // 
            this.txtBarcode.Location = new System.Drawing.Point(106, 20);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.Size = new System.Drawing.Size(200, 21);
            this.txtBarcode.TabIndex = 1;
            // 
            // lblMaterialNO
            // 
            this.lblMaterialNO.AutoSize = true;
            this.lblMaterialNO.Location = new System.Drawing.Point(20, 56);
            this.lblMaterialNO.Name = "lblMaterialNO";
            this.lblMaterialNO.Size = new System.Drawing.Size(65, 12);
            this.lblMaterialNO.TabIndex = 2;
            this.lblMaterialNO.Text = "物料编号：";
            // 
            // cmbMaterialNO
            // 
            this.cmbMaterialNO.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMaterialNO.FormattingEnabled = true;
            this.cmbMaterialNO.Location = new System.Drawing.Point(106, 52);
            this.cmbMaterialNO.Name = "cmbMaterialNO";
            this.cmbMaterialNO.Size = new System.Drawing.Size(200, 21);
            this.cmbMaterialNO.TabIndex = 3;
            this.cmbMaterialNO.SelectedIndexChanged += new System.EventHandler(this.cmbMaterialNO_SelectedIndexChanged);
            // 
            // lblMaterialName
            // 
            this.lblMaterialName.AutoSize = true;
            this.lblMaterialName.Location = new System.Drawing.Point(20, 88);
            this.lblMaterialName.Name = "lblMaterialName";
            this.lblMaterialName.Size = new System.Drawing.Size(65, 12);
            this.lblMaterialName.TabIndex = 4;
            this.lblMaterialName.Text = "物料名称：";
            // 
            // txtMaterialName
            // 
            this.txtMaterialName.Location = new System.Drawing.Point(106, 84);
            this.txtMaterialName.Name = "txtMaterialName";
            this.txtMaterialName.ReadOnly = true;
            this.txtMaterialName.Size = new System.Drawing.Size(200, 21);
            this.txtMaterialName.TabIndex = 5;
            // 
            // lblWeight
            // 
            this.lblWeight.AutoSize = true;
            this.lblWeight.Location = new System.Drawing.Point(20, 120);
            this.lblWeight.Name = "lblWeight";
            this.lblWeight.Size = new System.Drawing.Size(65, 12);
            this.lblWeight.TabIndex = 6;
            this.lblWeight.Text = "重量：";
            // 
            // txtWeight
            // 
            this.txtWeight.Location = new System.Drawing.Point(106, 116);
            this.txtWeight.Name = "txtWeight";
            this.txtWeight.Size = new System.Drawing.Size(200, 21);
            this.txtWeight.TabIndex = 7;
            // 
            // lblExpirationDate
            // 
            this.lblExpirationDate.AutoSize = true;
            this.lblExpirationDate.Location = new System.Drawing.Point(20, 152);
            this.lblExpirationDate.Name = "lblExpirationDate";
            this.lblExpirationDate.Size = new System.Drawing.Size(65, 12);
            this.lblExpirationDate.TabIndex = 8;
            this.lblExpirationDate.Text = "有效期：";
            // 
            // txtExpirationDate
            // 
            this.txtExpirationDate.Location = new System.Drawing.Point(106, 148);
            this.txtExpirationDate.Name = "txtExpirationDate";
            this.txtExpirationDate.ReadOnly = true;
            this.txtExpirationDate.Size = new System.Drawing.Size(200, 21);
            this.txtExpirationDate.TabIndex = 9;
            // 
            // lblCopies
            // 
            this.lblCopies.AutoSize = true;
            this.lblCopies.Location = new System.Drawing.Point(20, 184);
            this.lblCopies.Name = "lblCopies";
            this.lblCopies.Size = new System.Drawing.Size(65, 12);
            this.lblCopies.TabIndex = 10;
            this.lblCopies.Text = "张数：";
            // 
            // txtCopies
            // 
            this.txtCopies.Location = new System.Drawing.Point(106, 180);
            this.txtCopies.Name = "txtCopies";
            this.txtCopies.Size = new System.Drawing.Size(200, 21);
            this.txtCopies.TabIndex = 11;
            this.txtCopies.Text = "1";
            // 
            // lblLotNo
            // 
            this.lblLotNo.AutoSize = true;
            this.lblLotNo.Location = new System.Drawing.Point(20, 216);
            this.lblLotNo.Name = "lblLotNo";
            this.lblLotNo.Size = new System.Drawing.Size(65, 12);
            this.lblLotNo.TabIndex = 12;
            this.lblLotNo.Text = "批号：";
            // 
            // txtLotNo
            // 
            this.txtLotNo.Location = new System.Drawing.Point(106, 212);
            this.txtLotNo.Name = "txtLotNo";
            this.txtLotNo.Size = new System.Drawing.Size(200, 21);
            this.txtLotNo.TabIndex = 13;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(106, 252);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 14;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(231, 252);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // MaterialBarcodeAdd
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(340, 297);
            this.Controls.Add(this.lblBarcode);
            this.Controls.Add(this.txtBarcode);
            this.Controls.Add(this.lblMaterialNO);
            this.Controls.Add(this.cmbMaterialNO);
            this.Controls.Add(this.lblMaterialName);
            this.Controls.Add(this.txtMaterialName);
            this.Controls.Add(this.lblWeight);
            this.Controls.Add(this.txtWeight);
            this.Controls.Add(this.lblExpirationDate);
            this.Controls.Add(this.txtExpirationDate);
            this.Controls.Add(this.lblCopies);
            this.Controls.Add(this.txtCopies);
            this.Controls.Add(this.lblLotNo);
            this.Controls.Add(this.txtLotNo);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MaterialBarcodeAdd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "新增物料条码";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblBarcode;
        private System.Windows.Forms.TextBox txtBarcode;
        private System.Windows.Forms.Label lblMaterialNO;
        private System.Windows.Forms.ComboBox cmbMaterialNO;
        private System.Windows.Forms.Label lblMaterialName;
        private System.Windows.Forms.TextBox txtMaterialName;
        private System.Windows.Forms.Label lblWeight;
        private System.Windows.Forms.TextBox txtWeight;
        private System.Windows.Forms.Label lblExpirationDate;
        private System.Windows.Forms.TextBox txtExpirationDate;
        private System.Windows.Forms.Label lblCopies;
        private System.Windows.Forms.TextBox txtCopies;
        private System.Windows.Forms.Label lblLotNo;
        private System.Windows.Forms.TextBox txtLotNo;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
