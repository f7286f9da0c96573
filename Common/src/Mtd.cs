/*
 * Collects shared static state and unrelated helpers for the rest of the program. The static
 * fields hold session and device state, such as the current user, language, machine, barcode lists
 * and database flags. The barcode helpers step alphanumeric codes forward to build runs of new
 * codes. The other helpers validate strings, hash and encrypt text, append to a local log file,
 * read settings from app.config.xml beside the executable, and probe a TCP endpoint. The
 * validation methods and MD5 are instance members, so callers need an Mtd object for them;
 * everything else is static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Xml;
using System.Net.Sockets;

namespace Common
{
    public class Mtd
    {
        #region Public Variables
        /// <summary>
        /// Static fields start empty and keep whatever a caller last assigned, for the life of the
        /// process.
        /// </summary>
        public static string MachineID = string.Empty;
        public static string BU_Code = string.Empty;//防止Bu_Code 使用取值有误
        /// <summary>
        /// Starts as true, so the connection is reported OK until some caller sets it otherwise.
        /// </summary>
        private static bool _DatabaseConnectionOK = true;

        /// <summary>
        /// 标识数据库连接是否正常
        /// </summary>
        public static bool DatabaseConnectionOK
        {
            get { return Mtd._DatabaseConnectionOK; }
            set { Mtd._DatabaseConnectionOK = value; }
        }

        /// <summary>
        /// 桶上限。在此重量内激光为绿色，超过此重量激光为黄色
        /// </summary>
        public static decimal BucketLowGaugeValue = 0;

        /// <summary>
        /// 区分操作系统中文版和英文版
        /// </summary>
        public static int MachineType = 0;

        /// <summary>
        /// 当前用户权限级别
        /// </summary>
        public static int UserLevel = 0;

        /// <summary>
        /// 当前用户名
        /// </summary>
        public static string UserName = string.Empty;
        /// <summary>
        /// 当前语言选择
        /// </summary>
        public static string Language = string.Empty;

        /// <summary>
        /// Eight-byte initialization vector, the DES block size, shared by Encrypt and Decrypt; a
        /// round trip only works when both sides use these same bytes and the same key prefix.
        /// </summary>
        private static byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

        /// <summary>
        /// 记录当前步骤已经启动打印的条码列表
        /// </summary>
        public static List<string> listPrintedBarcode = new List<string>();
        /// <summary>
        /// 记录当前步骤未完成打印的条码列表
        /// </summary>
        public static List<string> listWaitPrintedBarcode = new List<string>();

        public static List<string> listAllBarcode = new List<string>();

        /// <summary>
        ///是否已经集成模式，如果是集成模式，则无需打印模式
        /// </summary>
        private static bool _IntegratedDbMode = false;
        public static bool IntegratedDbMode
        {
            get { return Mtd._IntegratedDbMode; }
            set { Mtd._IntegratedDbMode = value; }
        }
        #endregion

        #region 条码

        /// <summary>
        /// 输入条码计算出条码+1
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string AddOne(string s)
        {
            // Set only when a character is incremented without carry; if it stays false, every
            // alphanumeric character wrapped.
            bool added = false;
            byte[] B = Encoding.ASCII.GetBytes(s);
            // Walks from the rightmost character, so carries move leftward. Characters that are
            // not digits or letters are skipped, and the carry passes over them unchanged.
            for (int I = B.Length - 1; I >= 0; I--)
            {
                int H = B[I];
                if ((H >= 48 && H <= 57) || (H >= 65 && H <= 90) || (H >= 97 && H <= 122))
                {
                    //考虑数字和字母
                    if (H == 57) //下一进位 09 转为 00 
                    {
                        s = s.Remove(I, 1);
                        s = s.Insert(I, "0");
                    }
                    else if (H == 90) //下一进位 ZZ 转为 0A 
                    {
                        s = s.Remove(I, 1);
                        s = s.Insert(I, "A");
                    }
                    else if (H == 122)//下一进位 zz 转为 0a 
                    {
                        s = s.Remove(I, 1);
                        s = s.Insert(I, "a");
                    }
                    else    //不需要进位 
                    {
                        // Example: "A9" sets '9' to '0', then 'A' becomes 'B', giving "B0"; the
                        // loop stops at the first position that did not wrap.
                        H++;
                        added = true;
                        s = s.Remove(I, 1);
                        s = s.Insert(I, Encoding.ASCII.GetString(new byte[] { (byte)H }));
                        break;
                    }
                }
            }

            //未成功转为下一条码 进位成新一条码，
            //eg.转化为1000000000,1的个数随变码长度 
            if (!added) s = "1" + s;

            return s;
        }

        /// <summary>
        /// 通过列表给定条码记录以及条码打印数量，自动计算出新的条码列表，并不与原列表重复。
        /// </summary>
        /// <param name="_list"></param>
        /// <param name="barcode">开始条码号，亦即最大的那个条码号</param>
        /// <param name="iCount">需要打印的条码个数</param>
        public static void AddListBarcode(ref List<string> _list,string barcode, int iCount)
        {
            // The starting barcode itself is the first candidate, so the run covers barcode,
            // barcode+1, and so on, iCount values in total; zero or a negative count adds nothing.
            string sBc = barcode;
            for (int I = 0; I < iCount; I++)
            {
                // A value already in the list is skipped but still counts toward iCount, so fewer
                // than iCount new entries can be added.
                if (!_list.Contains(sBc)) _list.Add(sBc);
                sBc = AddOne(sBc);
            }
        }
        #endregion

        #region 验证数据类型

        /// <summary>
        /// 是否是一个 DateTime 类型的字符串
        /// </summary>
        public bool IsDate(string str)
        {
            try
            {
                // Parsing follows the current culture, so the same string can pass on one machine
                // and fail on another; null also lands in the catch and yields false.
                DateTime.Parse(str);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        public bool RegexValidate(string regexString, string validateString)
        {
            Regex reg = new Regex(regexString);
            // The input is trimmed before matching, so surrounding whitespace is ignored; a null
            // validateString throws instead of returning false.
            return reg.IsMatch(validateString.Trim());
        }
        public bool isFloat(string validateString)
        {
            // Accepts unsigned decimals such as "12" or "12.5"; rejects "-1", ".5" and "1.".
            Regex reg = new Regex(@"^\d+(\.\d+)?$");
            return reg.IsMatch(validateString.Trim());
        }
        public bool isPosNum(string validateString)
        {
            // Accepts an optional plus sign followed by a number with no leading zero, so "+5" and
            // "10" pass while "0" and "05" fail.
            Regex reg = new Regex(@"^\+?[1-9][0-9]*$");
            return reg.IsMatch(validateString.Trim());
        }

        #endregion

        #region 加密类
        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="inStr">明文</param>
        public string MD5(string inStr)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // The text is hashed as GB2312 bytes, so the digest matches other tools only when they
            // use the same encoding.
            byte[] hash_byte = Encoding.GetEncoding("GB2312").GetBytes(inStr);
            byte[] outStr = md5.ComputeHash(hash_byte);
            string retStr = "";
            for (int i = 0; i < outStr.Length; i++)
            {
                // Each of the 16 hash bytes becomes two lowercase hex digits, giving a
                // 32-character string.
                retStr += outStr[i].ToString("x2");
            }
            return retStr;
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="Key">密钥必须大于8位</param>
        /// <param name="str">要加密的字符串</param>
        /// <returns></returns>
        public static string Encrypt(string Key, string str)
        {
            // Only the first eight characters of Key are used. A shorter key makes Substring throw
            // here, outside the try, so the exception reaches the caller.
            byte[] key = Encoding.UTF8.GetBytes(Key.Substring(0, 8));
            byte[] iv = IV;
            byte[] byEnc;
            byEnc = Encoding.UTF8.GetBytes(str);

            try
            {
                DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
                MemoryStream ms = new MemoryStream();
                CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateEncryptor(key, iv), CryptoStreamMode.Write);

                cst.Write(byEnc, 0, byEnc.Length);
                // Flushing the final block writes the padding; without it the last partial block
                // would be missing from the stream.
                cst.FlushFinalBlock();

                return Convert.ToBase64String(ms.ToArray());
            }
            catch
            {
                // Any failure returns an empty string, so callers must treat an empty result as an
                // error.
                return string.Empty;
            }
        }


        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="Key">密钥必须大于8位</param>
        /// <param name="DecryptStr">已加密的DES字符串</param>
        /// <returns></returns>
        public static string Decrypt(string Key, string DecryptStr)
        {
            try
            {
                // Key handling matches Encrypt, but here it sits inside the try, so a short key
                // returns an empty string instead of throwing.
                byte[] key = Encoding.UTF8.GetBytes(Key.Substring(0, 8));
                byte[] iv = IV;
                byte[] byEnc = Convert.FromBase64String(DecryptStr);

                DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
                MemoryStream ms = new MemoryStream();
                CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateDecryptor(key, iv), CryptoStreamMode.Write);

                cst.Write(byEnc, 0, byEnc.Length);
                cst.FlushFinalBlock();

                return Encoding.UTF8.GetString(ms.ToArray());
            }
            catch
            {
                // Bad Base64, a wrong key or corrupt padding all end here; an empty result can
                // also mean the original plaintext was empty.
                return string.Empty;
            }
        } 
        #endregion

        #region 日志记录

        /// <summary>
        /// 日志记录,记录到本地文件
        /// </summary>
        public static void WriteLog(string str)
        {
            try
            {
                // Shortcut that appends a timestamped line to log.txt in the application base
                // directory.
                Mtd.WriteLog(string.Empty, str, 1, true);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 日志记录,记录到本地文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="str">要写入的字符串</param>
        /// <param name="i">0:覆盖原文件内容 1:在原文件后加入</param>
        /// <param name="AppendTime">是否追加时间</param>
        public static void WriteLog(string filePath, string str, int i, bool AppendTime)
        {
            if (string.IsNullOrEmpty(filePath))
                filePath = AppDomain.CurrentDomain.BaseDirectory + "log.txt";

            // The file is created empty first, so the writer below always opens an existing file.
            if (!File.Exists(filePath))
            {
                FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                fs.Close();
            }
            // Only i == 0 overwrites the file; any other value appends.
            StreamWriter iostream = (i == 0 ? new StreamWriter(filePath) : (File.AppendText(filePath)));
            try
            {
                StringBuilder Log = new StringBuilder(str);
                if (AppendTime)
                    Log.Append(" [" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "]");
                Log.Append("\r\n");
                iostream.Write(Log.ToString());
            }
            catch
            {
                throw;
            }
            finally
            {
                // Closing in finally flushes the buffered text and releases the file even when the
                // write fails.
                iostream.Close();
            }
        }

        /// <summary>
        /// 日志记录,记录到本地文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="lt">要写入的字符串集合</param>
        /// <param name="i">0:覆盖原文件内容 1:在原文件后加入</param>        
        public static void WriteLog(string filePath, List<string> lt, int i)
        {
            if (string.IsNullOrEmpty(filePath))
                filePath = AppDomain.CurrentDomain.BaseDirectory + "log.txt";

            if (!File.Exists(filePath))
            {
                FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                fs.Close();
            }
            StreamWriter iostream = (i == 0 ? new StreamWriter(filePath) : (File.AppendText(filePath)));
            try
            {
                // Each entry becomes its own CRLF-terminated line, with no timestamp. An empty
                // list with i == 0 leaves the file truncated.
                foreach (string str in lt)
                {
                    iostream.Write(str + "\r\n");
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                iostream.Close();
            }
        }
        #endregion

        #region 配置信息

        /// <summary>
        /// 获取app.config.xml配置项
        /// </summary>
        /// <param name="ConfigName">键值名</param>
        public static string GetConfigValue(string ConfigName)
        {
            XmlDataDocument xmlDoc = new XmlDataDocument();
            // With no resolver, no external resources such as a DTD are fetched while loading.
            xmlDoc.XmlResolver = null;
            string ConfigValue = string.Empty;
            if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "app.config.xml"))
            {
                try
                {
                    // The file is read again on every call, so edits take effect without a
                    // restart.
                    xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "app.config.xml");
                    // If the root element is not named configuration, node is null and the loop
                    // throws, which is rethrown to the caller.
                    XmlNode node = xmlDoc.SelectSingleNode("configuration");
                    XmlElement ele;
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        if (!(childNode is XmlElement)) continue;
                        ele = (XmlElement)childNode;
                        // Matching is case-sensitive on the Name attribute. If several elements
                        // match, the last one wins; with no match the result stays empty.
                        if (ele.GetAttribute("Name") == ConfigName)
                            ConfigValue = ele.GetAttribute("Value");
                    }
                }
                catch
                {
                    throw;
                }
            }
            else
            {
                // A missing file is an error, while a missing key only returns an empty string.
                throw new Exception("Config file does not exist");
            }

            return ConfigValue;
        }
        #endregion

        #region 连接测试

        /// <summary>
        /// 检测到某个IP地址和端口是否连接成功
        /// </summary>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <param name="millisecondsTimeout"></param>
        /// <returns></returns>
        public static bool TestConnection(string host, int port, int millisecondsTimeout)
        {
            TcpClient client = new TcpClient();
            try
            {
                // The connect runs asynchronously so the wait below can cap it at
                // millisecondsTimeout; -1 waits without limit.
                var result = client.BeginConnect(host, port, null, null);
                result.AsyncWaitHandle.WaitOne(millisecondsTimeout);
                // The result reflects whether the connect finished within the wait; a later
                // success still reports false.
                return client.Connected;
            }
            catch (Exception)
            {
                // Errors such as an unresolvable host report false rather than propagating.
                return false;
            }
            finally
            {
                // The client is always closed, so this only probes reachability and never returns
                // a usable connection.
                client.Close();
            }
        }
        #endregion
    }
}
