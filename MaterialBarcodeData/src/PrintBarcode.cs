/*
 * Sends one label layout to a label printer through the native TSCLib.dll functions declared in
 * BaseTSCPrint. A PrintBarcode holds the port name, copy count, page setup and lists of text,
 * barcode and QR code items, which the nested classes model and SystemClass fills from XML.
 * TSCBarcodePrint opens the port, applies the setup, clears the buffer, draws the text, then draws
 * either the QR codes or the barcodes, prints the copies and closes the port.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MaterialBarcodeData.BLL;
using System.Runtime.InteropServices;

namespace MaterialBarcodeData
{
    /// <summary>
    /// One instance is one label job; TSCBarcodePrint reads PrintName, PrintQty, printSetup,
    /// printWords, printCodes and print2DCodes.
    /// </summary>
    public class PrintBarcode
    {
        public string StationName { get; set; }
        public string PrintName { get; set; }
        /// <summary>
        /// Number of copies, passed to printlabel as decimal text, so 3 becomes "3".
        /// </summary>
        public int PrintQty { get; set; }
        //Set
        public PrintSetup printSetup { get; set; }
        //Text
        public List<PrintWord> printWords { get; set; }
        //Code
        public List<PrintCode> printCodes { get; set; }
        //2DCode
        public List<Print2DCode> print2DCodes { get; set; }
        public List<Print2DCodeType> print2DCodeTypes { get; set; }

        #region Set

        /// <summary>
        /// Page settings kept as strings and passed unchanged, in declaration order, to
        /// BaseTSCPrint.setup.
        /// </summary>
        public class PrintSetup
        {
            public string Width { get; set; }

            public string Height { get; set; }

            public string Speed { get; set; }

            public string Density { get; set; }

            public string Sensor { get; set; }

            public string Vertical { get; set; }

            public string Pchar { get; set; }
        }

        #endregion

        #region Text

        /// <summary>
        /// A text item; its int fields plus FaceName and Content go to windowsfont in the order
        /// they are declared here.
        /// </summary>
        public class PrintWord
        {
            public int X { get; set; }
            public int Y { get; set; }
            public int FontHeight { get; set; }
            public int Rotation { get; set; }
            public int FontStype { get; set; }
            public int FontUnderLine { get; set; }
            public string FaceName { get; set; }
            public string Content { get; set; }
            public string Text { get; set; }
            public string Key { get; set; }
        }

        #endregion

        #region Code

        /// <summary>
        /// A linear barcode item; its string fields go unchanged to BaseTSCPrint.barcode, with Code
        /// as the content to encode.
        /// </summary>
        public class PrintCode
        {
            public string X { get; set; }
            public string Y { get; set; }
            public string CodeType { get; set; }
            public string Height { get; set; }
            public string Readable { get; set; }
            public string Rotation { get; set; }
            public string Narrow { get; set; }
            public string Wide { get; set; }
            public string Text { get; set; }
            public string Code { get; set; }
        }

        #endregion

        #region 2DCode Setup

        /// <summary>
        /// A QR code item whose X, Y, Height and Code are placed into the QRCODE command string
        /// built by TSCBarcodePrint.
        /// </summary>
        public class Print2DCode
        {
            public string X { get; set; }
            public string Y { get; set; }
            public string Height { get; set; }
            public string Code { get; set; } 
        }

        public class Print2DCodeType
        {
            public int Order { get; set; }
            public bool ValidFlag { get; set; }
            public int Length { get; set; }
            public string Format { get; set; }
            public string Type { get; set; }
            public string Text { get; set; }
        }

        #endregion

        #region TSCBarcodePrint

        public void TSCBarcodePrint()
        {
            BaseTSCPrint.openport(PrintName);

            //Set
            if (printSetup!= null)
            {
                // Taken for every entry loaded by SystemClass, since it always creates printSetup.
                BaseTSCPrint.setup(printSetup.Width, printSetup.Height, printSetup.Speed, printSetup.Density, printSetup.Sensor, printSetup.Vertical, printSetup.Pchar);  //20110311 更改條碼列印的紙張大小
            }
            else
            {
                // Fallback used only when printSetup is null, for example on a PrintBarcode built
                // in code.
                BaseTSCPrint.setup("76", "38", "4", "8", "0", "3", "0");  //Default
            }
            // Cleared after setup so the items drawn below start on an empty buffer.
            BaseTSCPrint.clearbuffer();

            //Text
            if (printWords != null)
            {
                // Text is drawn in list order whether or not codes follow; a null list is skipped
                // and an empty one draws nothing.
                foreach (PrintWord printWord in printWords)
                {
                    BaseTSCPrint.windowsfont(printWord.X, printWord.Y, printWord.FontHeight, printWord.Rotation, printWord.FontStype, printWord.FontUnderLine, printWord.FaceName, printWord.Content);
                }
            }

            //2DCode
            if (print2DCodes != null && print2DCodes.Count > 0)
            {
                // QR codes take priority: when this list has at least one item, printCodes is not
                // drawn even if it also has items.
                foreach (Print2DCode print2DCode in print2DCodes)
                {
                    // With X=10, Y=20, Height=4 and Code=ABC this gives QRCODE
                    // 10,20,L,4,A,0,M2,S3,"ABC"; every other parameter is fixed.
                    string Command = string.Format("QRCODE {0},{1},L,{2},A,0,M2,S3,\"{3}\"", print2DCode.X, print2DCode.Y, print2DCode.Height, print2DCode.Code);
                    BaseTSCPrint.sendcommand(Command);
                }
            }
            else if(printCodes!= null && printCodes.Count>0)
            {
                //Code
                foreach (PrintCode printCode in printCodes)
                {
                    // Reached only when there are no QR codes; each barcode is drawn in list
                    // order.
                    BaseTSCPrint.barcode(printCode.X, printCode.Y, printCode.CodeType, printCode.Height, printCode.Readable, printCode.Rotation, printCode.Narrow, printCode.Wide, printCode.Code);
                }
            }

            // Printed only after every item has been drawn; the second argument is the copy count.
            BaseTSCPrint.printlabel("1", PrintQty.ToString());  // 列印標籤张数

            BaseTSCPrint.closeport();
        }

        #endregion
        }

    /// <summary>
    /// Native entry points of TSCLib.dll, each bound by its exported name and returning an int;
    /// strings use the default DllImport marshalling, which is ANSI.
    /// </summary>
    public class BaseTSCPrint
    {
        [DllImport("TSCLib.dll", EntryPoint = "openport")]
        public static extern int openport(string port);//打開串列口或並列口

        [DllImport("TSCLib.dll", EntryPoint = "closeport")]
        public static extern int closeport();//關閉串列口或並列口

        [DllImport("TSCLib.dll", EntryPoint = "about")]
        public static extern int about();//關於DLL的信息

        [DllImport("TSCLib.dll", EntryPoint = "setup")]
        public static extern int setup(string width, string height, string speed, string density, string sensor, string vertical, string pchar);//設置標籤尺寸、打印速度、打印濃度、感應器類型、標籤式打印定位點的偏移量

        [DllImport("TSCLib.dll", EntryPoint = "clearbuffer")]
        public static extern int clearbuffer();//清除打印機緩存

        [DllImport("TSCLib.dll", EntryPoint = "barcode")]
        public static extern int barcode(string x, string y, string codeType, string height, string readable, string rotation, string narrow, string wide, string code);//打印係統內置條碼

        [DllImport("TSCLib.dll", EntryPoint = "printerfont")]
        public static extern int printerfont(string x, string y, string fontName, string rotation, string xmul, string ymul, string content);//打印係統內置字體

        [DllImport("TSCLib.dll", EntryPoint = "windowsfont")]
        public static extern int windowsfont(int x, int y, int fontHeight, int rotation, int fontStyle, int fontUnderline, string faceName, string content);//打印Windows字體

        /// <summary>
        /// TSCBarcodePrint uses this to send the QRCODE command it builds.
        /// </summary>
        [DllImport("TSCLib.dll", EntryPoint = "sendcommand")]
        public static extern int sendcommand(string command);//發送其它打印命令

        [DllImport("TSCLib.dll", EntryPoint = "downloadpcx")]
        public static extern int downloadpcx(string a, string b);//下載PCX圖形到打印機

        [DllImport("TSCLib.dll", EntryPoint = "printlabel")]
        public static extern int printlabel(string a, string b);//打印若幹標籤

        [DllImport("TSCLib.dll", EntryPoint = "formfeed")]
        public static extern int formfeed();//打印設備回退到打印換頁處

        [DllImport("TSCLib.dll", EntryPoint = "nobackfeed")]
        public static extern int nobackfeed();
    }
}
