using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MaterialBarcodeData.Tests
{
    /// <summary>
    /// Drives the program's forms from a test: config changes, fresh static state, and a timer
    /// that answers modal windows (dialogs, message boxes) while the test thread is blocked.
    /// </summary>
    static class UiHelper
    {
        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Runs action with the config changed: each key set to its value, or removed where the
        /// value is null. The program reads the config file again, and the original is put back.
        /// </summary>
        public static void WithSettings(Action action, params string[] keyValues)
        {
            string path = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            string original = File.ReadAllText(path);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(original);
            XmlNode settings = doc.SelectSingleNode("/configuration/appSettings");
            for (int i = 0; i < keyValues.Length; i += 2)
            {
                XmlElement add = (XmlElement)settings.SelectSingleNode("add[@key='" + keyValues[i] + "']");
                if (add == null)
                {
                    add = doc.CreateElement("add");
                    add.SetAttribute("key", keyValues[i]);
                    settings.AppendChild(add);
                }
                if (keyValues[i + 1] == null) settings.RemoveChild(add); else add.SetAttribute("value", keyValues[i + 1]);
            }
            doc.Save(path);
            ReloadConfig();
            try { action(); }
            finally
            {
                File.WriteAllText(path, original);
                ReloadConfig();
            }
        }

        /// <summary>Mono keeps the parsed config in its config system; drop it so the file is read again.</summary>
        static void ReloadConfig()
        {
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            system.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(system, null);
        }

        /// <summary>Static state as at the program's start.</summary>
        public static void Fresh()
        {
            dbHelper.DbConnection.DicConnectionString.Clear();
            dbHelper.DbConnection.connectionString = "";
            Common.Mtd.IntegratedDbMode = false;
            Common.Mtd.listWaitPrintedBarcode.Clear();
            SystemClass.BarcodeType = 1;
        }

        /// <summary>The main window as Program opens it, with the label layout of barcodeType.</summary>
        public static MBDForm OpenMain(int barcodeType = 1)
        {
            Fresh();
            SystemClass.BarcodeType = barcodeType;
            MBDForm form = new MBDForm();
            form.Show();
            return form;
        }

        /// <summary>A barcode row put into the database of the given scale key through D_MBD.</summary>
        public static void Insert(string scaleKey, string barcode, string materialNo, DateTime created, string beUsed)
        {
            string active = dbHelper.DbConnection.connectionString;
            dbHelper.DbConnection.connectionString = dbHelper.DbConnection.DicConnectionString[scaleKey];
            try
            {
                new MaterialBarcodeData.DAL.D_MBD().InsertMBD(scaleKey.Contains("MicroDBIP"), new MaterialBarcodeData.Model.MBDModel
                {
                    BarcodeNO = barcode, MaterialNO = materialNo, UnitBarcodeWeight = 12.5m, ExpirationDate = "2030-01-01",
                    CreateTime = created.ToString("yyyy-MM-dd HH:mm:ss"), BeUsed = beUsed, LotNO = "L01"
                });
            }
            finally { dbHelper.DbConnection.connectionString = active; }
        }

        /// <summary>Fills the add dialog as a user would; an empty material leaves it unchosen.</summary>
        public static void Fill(MaterialBarcodeAdd dialog, string barcode, string material, string copies, string lot)
        {
            Find<TextBox>(dialog, "txtBarcode").Text = barcode;
            ComboBox materials = Find<ComboBox>(dialog, "cmbMaterialNO");
            materials.SelectedIndex = materials.Items.Cast<DataRowView>().ToList().FindIndex(r => r["MaterialNO"].ToString() == material);
            Find<TextBox>(dialog, "txtCopies").Text = copies;
            Find<TextBox>(dialog, "txtLotNo").Text = lot;
        }

        /// <summary>新增, then the dialog filled and confirmed.</summary>
        public static void Add(MBDForm main, string barcode, string material, int copies)
        {
            WithAnswers(() => Find<Button>(main, "btnInsert").PerformClick(), form =>
            {
                Fill((MaterialBarcodeAdd)form, barcode, material, copies.ToString(), "L9");
                Find<Button>(form, "btnOK").PerformClick();
            });
        }

        /// <summary>A barcode no earlier run of the tests has used.</summary>
        public static string NewBarcode(string prefix)
        {
            return prefix + (DateTime.Now.Ticks / 10000 % 100000000).ToString("D8");
        }

        /// <summary>Text of a message box shown by the program (Mono draws it itself).</summary>
        public static string MessageText(Form box)
        {
            FieldInfo f = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return f == null ? box.Text : (string)f.GetValue(box);
        }

        /// <summary>
        /// Runs action while a timer hands each newly opened modal window (dialog or message box)
        /// to answer, once; answer closes or presses something in it.
        /// </summary>
        public static void WithAnswers(Action action, Action<Form> answer)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                if (top != null && top.Tag as string != "answered")
                {
                    top.Tag = "answered";
                    answer(top);
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
        }
    }
}
