/*
 * Lists the labels created between two picked dates and paints the ones already scanned green. On
 * open, bindMaterialBarcodeData calls the query button's handler directly, so the first load and
 * every later button click run the same code. The handler binds the grid to the query result, and
 * SetBeUsedDataColor then colours rows from the hidden BeUsed column. isMicroScale is fixed by the
 * constructor and shapes both the query and its error hint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MaterialBarcodeData.BLL;
using System.Data.SqlClient;
using MaterialBarcodeData.Model;

namespace MaterialBarcodeData
{
    public partial class PrintedBarcodeForm : BaseForm
    {
        private IContainer components = null;
        /// <summary>
        /// Passed to the query, and selects which warning resource is shown when the query fails
        /// with a SqlException.
        /// </summary>
        private bool isMicroScale;

        public PrintedBarcodeForm()
        {
            InitializeComponent();
            // The parameterless form defaults to true, which selects the W0019 hint on a
            // SqlException. Unlike the other constructor, it leaves the date pickers at their
            // default values.
            isMicroScale = true;
        }

        public PrintedBarcodeForm(bool _isMicroScale)
        {
            InitializeComponent();
            isMicroScale = _isMicroScale;

            // Both pickers start on today, so the first load covers a single day: today 00:00 up
            // to tomorrow 00:00.
            dateTimePicker2.Value = DateTime.Now;
            dateTimePicker3.Value = DateTime.Now;
        }


        #region Load

        /// <summary>
        /// Fills the grid on open by running the same query as the button, using the pickers'
        /// current dates.
        /// </summary>
        private void PrintedBarcodeForm_Load(object sender, EventArgs e)
        {
            bindMaterialBarcodeData();

            // Paints a second time, after the handler has already painted. This also runs when the
            // query failed, so it colours whatever rows the grid still holds.
            SetBeUsedDataColor();
        }

        #endregion

        #region 查詢方法

        private void btnInquery_Click(object sender, EventArgs e)
        {
            try
            {
                string s_beginTime;
                string s_endTime;
                // The begin bound drops the time of day. A start day of D at 09:10 becomes D
                // 00:00.
                s_beginTime = dateTimePicker2.Value.Date.ToString();
                // The end bound is the midnight after the chosen end day, so that whole day is
                // included: day D at 15:30 becomes D+1 00:00. Both bounds are passed as text in
                // the current culture's date format.
                s_endTime = dateTimePicker3.Value.AddDays(1).Date.ToString();

                B_MBD b_MBD = new B_MBD();
                dataGridView1.DataSource = b_MBD.GetMaterialBarcodeDataByTime(isMicroScale, s_beginTime, s_endTime);

                // Binding a new source replaces the rows and their styles, so colours must be
                // applied again after each query.
                SetBeUsedDataColor();
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message);
                // The SQL message is shown first, then a hint that depends on isMicroScale.
                if (isMicroScale)
                {
                    MessageBox.Show(resourceManager.GetObject("W0019", cultureInfo).ToString());
                }
                else
                {
                    MessageBox.Show(resourceManager.GetObject("W0018", cultureInfo).ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #region 方法

        private void bindMaterialBarcodeData()
        {
            try
            {
                // The sender and event arguments are unused, so null is passed for both. The
                // handler traps its own errors. This catch only sees an exception raised inside
                // the handler's catch blocks, such as a ToString on a resource that GetObject
                // could not find.
                btnInquery_Click(null,null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Rows whose BeUsed cell is true are painted green and false rows are reset; rows with an
        /// empty value are left as they are. The hidden BeUsed column must stay in the grid because
        /// it is looked up by name. A null cell, or text that Convert.ToBoolean rejects, throws;
        /// the message is shown and later rows stay unpainted.
        /// </summary>
        private void SetBeUsedDataColor()
        {
            try
            {
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    // A DBNull cell turns into an empty string here and is skipped by both
                    // branches. Only a true null Value throws.
                    string s_beUsed = dataGridView1.Rows[i].Cells["BeUsed"].Value.ToString();

                    if (s_beUsed != string.Empty && Convert.ToBoolean(s_beUsed))
                    {
                        dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.Green;
                    }
                    else if(s_beUsed!=string.Empty)
                    {
                        // Color.Empty removes the row's own colour, so the grid's default
                        // background shows again. For example, a row read as "False" after an
                        // earlier "True" loses its green.
                        dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion


        protected override void Dispose(bool disposing)
        {
            // components is only disposed on an explicit Dispose, not from the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 組件設計器生成的代碼

        /// <summary>
        /// 設計器支持所需的方法 - 不要
        /// 使用代碼編輯器修改此方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnInquery = new System.Windows.Forms.Button();
            this.labelEndTime = new System.Windows.Forms.Label();
            this.labelBeginTime = new System.Windows.Forms.Label();
            this.dateTimePicker3 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Barcode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaterialNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaterialName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitBarcodeWeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ExpirationDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WorkOrderNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaterialIssueNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LotNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BeUsed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.id,
            this.Barcode,
            this.MaterialNo,
            this.MaterialName,
            this.UnitBarcodeWeight,
            this.ExpirationDate,
            this.WorkOrderNo,
            this.MaterialIssueNo,
            this.CreateTime,
            this.LotNo,
            this.BeUsed});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 36);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.RowTemplate.ReadOnly = true;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.Size = new System.Drawing.Size(1216, 658);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnInquery);
            this.panel1.Controls.Add(this.labelEndTime);
            this.panel1.Controls.Add(this.labelBeginTime);
            this.panel1.Controls.Add(this.dateTimePicker3);
            this.panel1.Controls.Add(this.dateTimePicker2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1216, 36);
            this.panel1.TabIndex = 0;
            // 
            // btnInquery
            // 
            this.btnInquery.Location = new System.Drawing.Point(412, 3);
            this.btnInquery.Name = "btnInquery";
            this.btnInquery.Size = new System.Drawing.Size(66, 23);
            this.btnInquery.TabIndex = 15;
            this.btnInquery.Text = "查询";
            this.btnInquery.UseVisualStyleBackColor = true;
            this.btnInquery.Click += new System.EventHandler(this.btnInquery_Click);
            // 
            // labelEndTime
            // 
            this.labelEndTime.AutoSize = true;
            this.labelEndTime.Location = new System.Drawing.Point(210, 9);
            this.labelEndTime.Name = "labelEndTime";
            this.labelEndTime.Size = new System.Drawing.Size(65, 12);
            this.labelEndTime.TabIndex = 13;
            this.labelEndTime.Text = "结束时间：";
            // 
            // labelBeginTime
            // 
            this.labelBeginTime.AutoSize = true;
            this.labelBeginTime.Location = new System.Drawing.Point(10, 9);
            this.labelBeginTime.Name = "labelBeginTime";
            this.labelBeginTime.Size = new System.Drawing.Size(65, 12);
            this.labelBeginTime.TabIndex = 14;
            this.labelBeginTime.Text = "开始时间：";
            // 
            // dateTimePicker3
            // 
            this.dateTimePicker3.Location = new System.Drawing.Point(273, 3);
            this.dateTimePicker3.Name = "dateTimePicker3";
            this.dateTimePicker3.Size = new System.Drawing.Size(123, 21);
            this.dateTimePicker3.TabIndex = 11;
            this.dateTimePicker3.TabStop = false;
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.Location = new System.Drawing.Point(81, 3);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(123, 21);
            this.dateTimePicker2.TabIndex = 12;
            this.dateTimePicker2.TabStop = false;
            // 
            // id
            // 
            this.id.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.id.DataPropertyName = "id";
            this.id.HeaderText = "id";
            this.id.Name = "id";
            this.id.ReadOnly = true;
            this.id.Visible = false;
            this.id.Width = 23;
            // 
            // Barcode
            // 
            this.Barcode.DataPropertyName = "Barcode";
            this.Barcode.HeaderText = "原料条码";
            this.Barcode.MinimumWidth = 200;
            this.Barcode.Name = "Barcode";
            this.Barcode.ReadOnly = true;
            this.Barcode.Width = 200;
            // 
            // MaterialNo
            // 
            this.MaterialNo.DataPropertyName = "MaterialNo";
            this.MaterialNo.HeaderText = "编号";
            this.MaterialNo.MinimumWidth = 200;
            this.MaterialNo.Name = "MaterialNo";
            this.MaterialNo.ReadOnly = true;
            this.MaterialNo.Width = 200;
            // 
            // MaterialName
            // 
            this.MaterialName.DataPropertyName = "MaterialName";
            this.MaterialName.HeaderText = "物料名称";
            this.MaterialName.MinimumWidth = 200;
            this.MaterialName.Name = "MaterialName";
            this.MaterialName.ReadOnly = true;
            this.MaterialName.Width = 200;
            // 
            // UnitBarcodeWeight
            // 
            this.UnitBarcodeWeight.DataPropertyName = "UnitBarcodeWeight";
            this.UnitBarcodeWeight.HeaderText = "重量";
            this.UnitBarcodeWeight.MinimumWidth = 150;
            this.UnitBarcodeWeight.Name = "UnitBarcodeWeight";
            this.UnitBarcodeWeight.ReadOnly = true;
            this.UnitBarcodeWeight.Width = 150;
            // 
            // ExpirationDate
            // 
            this.ExpirationDate.DataPropertyName = "ExpirationDate";
            this.ExpirationDate.HeaderText = "质保到日期";
            this.ExpirationDate.MinimumWidth = 150;
            this.ExpirationDate.Name = "ExpirationDate";
            this.ExpirationDate.ReadOnly = true;
            this.ExpirationDate.Width = 150;
            // 
            // WorkOrderNo
            // 
            this.WorkOrderNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.WorkOrderNo.DataPropertyName = "WorkOrderNo";
            this.WorkOrderNo.HeaderText = "工单号";
            this.WorkOrderNo.Name = "WorkOrderNo";
            this.WorkOrderNo.ReadOnly = true;
            this.WorkOrderNo.Visible = false;
            this.WorkOrderNo.Width = 66;
            // 
            // MaterialIssueNo
            // 
            this.MaterialIssueNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.MaterialIssueNo.DataPropertyName = "MaterialIssueNo";
            this.MaterialIssueNo.HeaderText = "领料号";
            this.MaterialIssueNo.Name = "MaterialIssueNo";
            this.MaterialIssueNo.ReadOnly = true;
            this.MaterialIssueNo.Visible = false;
            this.MaterialIssueNo.Width = 66;
            // 
            // CreateTime
            // 
            this.CreateTime.DataPropertyName = "CreateTime";
            this.CreateTime.HeaderText = "创建时间";
            this.CreateTime.MinimumWidth = 150;
            this.CreateTime.Name = "CreateTime";
            this.CreateTime.ReadOnly = true;
            this.CreateTime.Width = 150;
            // 
            // LotNo
            // 
            this.LotNo.DataPropertyName = "LotNo";
            this.LotNo.HeaderText = "批号";
            this.LotNo.MinimumWidth = 150;
            this.LotNo.Name = "LotNo";
            this.LotNo.ReadOnly = true;
            this.LotNo.Width = 150;
            // 
            // BeUsed
            // 
            this.BeUsed.DataPropertyName = "BeUsed";
            this.BeUsed.HeaderText = "扫码标记";
            this.BeUsed.MinimumWidth = 100;
            this.BeUsed.Name = "BeUsed";
            this.BeUsed.ReadOnly = true;
            this.BeUsed.Visible = false;
            // 
            // PrintedBarcodeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1216, 694);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel1);
            this.Name = "PrintedBarcodeForm";
            this.Text = "已打印条码查询";
            this.Load += new System.EventHandler(this.PrintedBarcodeForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region 組件設計器生成的類型 私有字段

        private DataGridView dataGridView1;
        private Panel panel1;
        private Button btnInquery;
        private Label labelEndTime;
        private Label labelBeginTime;
        private DateTimePicker dateTimePicker3;
        private DateTimePicker dateTimePicker2;
        private DataGridViewTextBoxColumn id;
        private DataGridViewTextBoxColumn Barcode;
        private DataGridViewTextBoxColumn MaterialNo;
        private DataGridViewTextBoxColumn MaterialName;
        private DataGridViewTextBoxColumn UnitBarcodeWeight;
        private DataGridViewTextBoxColumn ExpirationDate;
        private DataGridViewTextBoxColumn WorkOrderNo;
        private DataGridViewTextBoxColumn MaterialIssueNo;
        private DataGridViewTextBoxColumn CreateTime;
        private DataGridViewTextBoxColumn LotNo;
        private DataGridViewTextBoxColumn BeUsed;

        #endregion
    }
}
