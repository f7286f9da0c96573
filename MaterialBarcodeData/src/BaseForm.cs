/*
 * Base form that gives derived windows the program's resource manager and the UI culture read when
 * the form is built.
 */
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace MaterialBarcodeData
{
    /// <summary>
    /// 程序各窗体的基类，提供界面文字的资源管理器和当前界面语言
    /// </summary>
    public class BaseForm : Form
    {
        protected ResourceManager resourceManager = Properties.Resources.ResourceManager;
        protected CultureInfo cultureInfo = CultureInfo.CurrentUICulture;
    }
}
