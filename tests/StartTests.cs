/*
 * Checks program start-up by running Program.Main on the test thread while a Windows Forms timer
 * waits for the main window, inspects it and closes it. Each test first resets static state with
 * UiHelper.Fresh, and some change the config through UiHelper.WithSettings, which restores it
 * afterwards. Results are gathered inside the inspect callback and asserted once Main has
 * returned.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MaterialBarcodeData.Tests
{
    public class StartTests
    {
        /// <summary>Runs Program.Main; inspect sees the main window once it is shown, then it closes.</summary>
        static bool StartProgram(Action<MBDForm> inspect)
        {
            bool shown = false;
            // The ticks run on the UI thread inside the message loop that Main starts, so the
            // window is checked every 200 ms.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                MBDForm form = Application.OpenForms.OfType<MBDForm>().FirstOrDefault();
                if (form == null) return;
                // Stopping the timer first means inspect runs only once.
                timer.Stop();
                shown = true;
                // The form is closed even when an assertion in inspect throws.
                try { inspect(form); } finally { form.Close(); }
            };
            timer.Start();
            // Main is found through reflection with NonPublic and Static flags, and it is invoked
            // with no arguments.
            MethodInfo main = typeof(MBDForm).Assembly.GetType("MaterialBarcodeData.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            try { main.Invoke(null, null); } finally { timer.Dispose(); }
            // False means Main returned without the main window ever appearing.
            return shown;
        }

        [Fact]
        public void Start_FillsScaleListFromConfig()
        {
            UiHelper.Fresh();
            ComboBox scale = null;
            string[] items = null;
            string connection = null;
            // The values are copied out inside inspect because the form is closed before these
            // assertions run.
            Assert.True(StartProgram(form =>
            {
                scale = UiHelper.Find<ComboBox>(form, "cmbScale");
                items = scale.Items.Cast<object>().Select(o => o.ToString()).ToArray();
                connection = dbHelper.DbConnection.connectionString;
                Assert.True(scale.Visible);
            }));
            Assert.Equal(new[] { "MicroDBIP1", "MainDBIP1" }, items);
            Assert.Equal(0, scale.SelectedIndex);
            Assert.Contains("Data Source=127.0.0.1;Initial Catalog=AWS_V5", connection);
            Assert.Contains("Connect Timeout=3", connection);
            Assert.Contains("Initial Catalog=LineInventory", dbHelper.DbConnection.DicConnectionString["MainDBIP1"]);
        }

        [Fact]
        public void Start_IntegratedModeUsesFirstMainConnectionOnly()
        {
            UiHelper.Fresh();
            bool visible = true;
            // The keys are given in pairs: MainDBIP2 is added and IntegratedDbMode is set to Y,
            // yet only MainDBIP1 is expected to remain.
            UiHelper.WithSettings(() =>
                Assert.True(StartProgram(form => visible = UiHelper.Find<ComboBox>(form, "cmbScale").Visible)),
                "MainDBIP2", "127.0.0.2", "IntegratedDbMode", "Y");
            Assert.False(visible);
            Assert.Equal(new[] { "MainDBIP1" }, dbHelper.DbConnection.DicConnectionString.Keys.ToArray());
        }

        [Fact]
        public void Start_WithoutConnectionKeysExitsSilently()
        {
            UiHelper.Fresh();
            // A null value removes that key from appSettings.
            UiHelper.WithSettings(() => Assert.False(StartProgram(form => { })),
                "MicroConnstring", null, "MainConnstring", null);
            Assert.Empty(dbHelper.DbConnection.DicConnectionString);
        }

        [Fact]
        public void ConfigValue_SkipsCommentsUnderConfiguration()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + "app.config.xml";
            // An XML comment comes before the add element, so the lookup has to pass over
            // non-element nodes.
            File.WriteAllText(path, "<configuration><!-- 条码类型 --><add Name=\"BarcodeType\" Value=\"2\" /></configuration>");
            try { Assert.Equal("2", Common.Mtd.GetConfigValue("BarcodeType")); }
            finally { File.Delete(path); }
        }
    }
}
