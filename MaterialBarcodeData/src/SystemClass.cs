/*
 * Holds process-wide label settings loaded once from the app config and from the XML printer
 * settings file beside the executable. The static constructor runs on first use and calls
 * AppConfig, which reads BarcodeType, then GetPrinterSetting, which builds a PrintBarcode for each
 * label element and stores it in the shared printBarcodes list. Load errors are shown in a message
 * box instead of being thrown, so callers see the defaults or partial results rather than an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;

using MaterialBarcodeData.BLL;
using System.Xml;

namespace MaterialBarcodeData
{
    public class SystemClass
    {

        #region Global Variable

        /// <summary>
        /// Starts empty; GetPrinterSetting replaces it with a new list for each PrintSetting
        /// element.
        /// </summary>
        public static List<PrintBarcode> printBarcodes = new List<PrintBarcode>();
        /// <summary>
        /// Stays 1 when the BarcodeType setting is missing or not an integer.
        /// </summary>
        public static int BarcodeType = 1;

        #endregion

        #region 初始化方法


        /// <summary>
        /// Runs once, before the first access to any static member; GetPrinterSetting does not read
        /// BarcodeType, so the two loads are independent.
        /// </summary>
        static SystemClass()
        {
            AppConfig();
            GetPrinterSetting();
        }

        #region Load AppConfig

        private static void AppConfig()
        {
            try
            {
                // A missing key passes null to int.Parse, which throws ArgumentNullException, and
                // text such as 2a throws FormatException; in both cases BarcodeType keeps its
                // previous value.
                BarcodeType = int.Parse(ConfigurationManager.AppSettings["BarcodeType"]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #region Load XmlConfig

        private static void GetPrinterSetting()
        {
            // Any failure shows the error and ends loading. printBarcodes keeps what was added so
            // far, or stays empty if the file cannot be read.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                xmlDoc.XmlResolver = null;

                // BaseDirectory normally already ends with a separator, so the path has a doubled
                // backslash, which Windows accepts; a missing file throws and ends loading.
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + @"\PrintSettngs.xml");

                XmlElement root = xmlDoc.DocumentElement;

                // GetElementsByTagName matches PrintSetting elements at any depth, not only direct
                // children of the root.
                XmlNodeList nodes = root.GetElementsByTagName("PrintSetting");

                foreach (XmlNode node in nodes)
                {
                    // A new list per PrintSetting element means only the last one's entries
                    // remain: with two PrintSetting elements holding 3 and 2 labels, printBarcodes
                    // ends with 2.
                    printBarcodes = new List<PrintBarcode>();

                    PrintBarcode printBarcode;

                    // Children that are not elements, such as comments, are skipped.
                    XmlNodeList childnodes = node.ChildNodes;
                    foreach (XmlNode childnode in childnodes)
                    {
                        if (!(childnode is XmlElement)) continue;
                        // printSetup and every list are created up front so none is null later; if
                        // the XML has no PrintSetup child, the seven setup fields stay null.
                        printBarcode = new PrintBarcode();
                        printBarcode.printSetup = new PrintBarcode.PrintSetup();
                        printBarcode.printWords = new List<PrintBarcode.PrintWord>();
                        printBarcode.printCodes = new List<PrintBarcode.PrintCode>();
                        printBarcode.print2DCodes = new List<PrintBarcode.Print2DCode>();
                        printBarcode.print2DCodeTypes = new List<PrintBarcode.Print2DCodeType>();

                        printBarcode.PrintName = ((XmlElement)childnode).GetAttribute("PrintName");
                        printBarcode.StationName = ((XmlElement)childnode).GetAttribute("StationName");
                        // GetAttribute returns an empty string for a missing attribute, so an
                        // absent or non-numeric PrintQty throws here and stops all further
                        // loading.
                        printBarcode.PrintQty = int.Parse(((XmlElement)childnode).GetAttribute("PrintQty"));

                        XmlNodeList grandchildnodes = childnode.ChildNodes;
                        foreach (XmlNode grandchildnode in grandchildnodes)
                        {
                            // Dispatch is by node name: unknown elements, comments and text match
                            // no case and are ignored, and a repeated PrintSetup overwrites the
                            // earlier values.
                            switch (grandchildnode.Name)
                            {
                                case "PrintSetup":
                                    printBarcode.printSetup.Width = ((XmlElement)grandchildnode).GetAttribute("Width");
                                    printBarcode.printSetup.Height = ((XmlElement)grandchildnode).GetAttribute("Height");
                                    printBarcode.printSetup.Speed = ((XmlElement)grandchildnode).GetAttribute("Speed");
                                    printBarcode.printSetup.Density = ((XmlElement)grandchildnode).GetAttribute("Density");
                                    printBarcode.printSetup.Sensor = ((XmlElement)grandchildnode).GetAttribute("Sensor");
                                    printBarcode.printSetup.Vertical = ((XmlElement)grandchildnode).GetAttribute("Vertical");
                                    printBarcode.printSetup.Pchar = ((XmlElement)grandchildnode).GetAttribute("Pchar");
                                    break;
                                case "PrintWord":
                                    PrintBarcode.PrintWord printWord;
                                    printWord = new PrintBarcode.PrintWord();
                                    // Each of the six numeric attributes must parse as an integer;
                                    // one bad value aborts the whole load, not just this item.
                                    printWord.X = int.Parse(((XmlElement)grandchildnode).GetAttribute("X"));
                                    printWord.Y = int.Parse(((XmlElement)grandchildnode).GetAttribute("Y"));
                                    printWord.FontHeight = int.Parse(((XmlElement)grandchildnode).GetAttribute("FontHeight"));
                                    printWord.Rotation = int.Parse(((XmlElement)grandchildnode).GetAttribute("Rotation"));
                                    printWord.FontStype = int.Parse(((XmlElement)grandchildnode).GetAttribute("FontStype"));
                                    printWord.FontUnderLine = int.Parse(((XmlElement)grandchildnode).GetAttribute("FontUnderLine"));
                                    printWord.FaceName = ((XmlElement)grandchildnode).GetAttribute("FaceName");
                                    printWord.Content = ((XmlElement)grandchildnode).GetAttribute("Content");
                                    printWord.Text = ((XmlElement)grandchildnode).GetAttribute("Text");
                                    printWord.Key = ((XmlElement)grandchildnode).GetAttribute("Key");
                                    printBarcode.printWords.Add(printWord);
                                    break;
                                case "PrintCode":
                                    PrintBarcode.PrintCode printCode;
                                    printCode = new PrintBarcode.PrintCode();
                                    // Barcode fields stay strings, so missing attributes become
                                    // empty strings instead of errors.
                                    printCode.X = ((XmlElement)grandchildnode).GetAttribute("X");
                                    printCode.Y = ((XmlElement)grandchildnode).GetAttribute("Y");
                                    printCode.CodeType = ((XmlElement)grandchildnode).GetAttribute("CodeType");
                                    printCode.Height = ((XmlElement)grandchildnode).GetAttribute("Height");
                                    printCode.Readable = ((XmlElement)grandchildnode).GetAttribute("Readable");
                                    printCode.Rotation = ((XmlElement)grandchildnode).GetAttribute("Rotation");
                                    printCode.Narrow = ((XmlElement)grandchildnode).GetAttribute("Narrow");
                                    printCode.Wide = ((XmlElement)grandchildnode).GetAttribute("Wide");
                                    printCode.Text = ((XmlElement)grandchildnode).GetAttribute("Text");
                                    printCode.Code = ((XmlElement)grandchildnode).GetAttribute("Code");
                                    printBarcode.printCodes.Add(printCode);
                                    break;
                                case "Print2DCode":
                                    PrintBarcode.Print2DCode print2DCode;

                                    print2DCode = new PrintBarcode.Print2DCode();
                                    print2DCode.X = ((XmlElement)grandchildnode).GetAttribute("X");
                                    print2DCode.Y = ((XmlElement)grandchildnode).GetAttribute("Y");
                                    print2DCode.Height = ((XmlElement)grandchildnode).GetAttribute("Height");
                                    print2DCode.Code = ((XmlElement)grandchildnode).GetAttribute("Code");

                                    printBarcode.print2DCodes.Add(print2DCode);
                                    break;

                                case "Print2DCodeType":

                                    PrintBarcode.Print2DCodeType print2DCodeType;
                                    print2DCodeType = new PrintBarcode.Print2DCodeType();

                                    // Order and Length throw on missing or non-numeric text, as
                                    // the PrintWord numbers do; ValidFlag is true only for exactly
                                    // Y, so N, y or a missing attribute give false.
                                    print2DCodeType.Order = int.Parse(((XmlElement)grandchildnode).GetAttribute("Order"));
                                    print2DCodeType.ValidFlag = ((XmlElement)grandchildnode).GetAttribute("ValidFlag") == "Y" ? true : false;
                                    print2DCodeType.Length = int.Parse(((XmlElement)grandchildnode).GetAttribute("Length"));
                                    print2DCodeType.Format = ((XmlElement)grandchildnode).GetAttribute("Format");
                                    print2DCodeType.Type = ((XmlElement)grandchildnode).GetAttribute("Type");
                                    print2DCodeType.Text = ((XmlElement)grandchildnode).GetAttribute("Text");

                                    printBarcode.print2DCodeTypes.Add(print2DCodeType);
                                    break;
                            }
                        }

                        // Added only after all its children are read, so an entry whose parsing
                        // fails never reaches the list.
                        printBarcodes.Add(printBarcode);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #endregion
    }
}
