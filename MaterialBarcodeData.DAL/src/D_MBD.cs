/*
 * Reads and writes material barcode records and the part data used to create them, against one of
 * two databases chosen per call by isMicroScale. When it is true, calls go through micro_db and
 * use tables in [AWS_V5]. When it is false, calls go through main_db, with barcode rows in
 * [LineInventory] and part and bucket rows in [AMMWS]. Each query is built as literal SQL text:
 * values pass through SqlText and column names through SqlName before being placed in the text.
 * Every method rethrows any failure unchanged to its caller.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace MaterialBarcodeData.DAL
{
    /// <summary>
    /// Holds no per-instance state; both database helpers are static, so every D_MBD instance
    /// shares the same two helper objects.
    /// </summary>
    public class D_MBD
    {
        #region 获取物料桶码数据
        private static dbHelper.MicroDB micro_db = new dbHelper.MicroDB();

        private static dbHelper.MainDB main_db = new dbHelper.MainDB();

        /// <summary>
        /// Doubles each single quote so a value stays inside its quoted SQL literal; for example
        /// a'b becomes a''b. A null object becomes an empty string, so the query then compares or
        /// stores '' rather than NULL.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Wraps a column name in square brackets and doubles any closing bracket, so Barcode
        /// becomes [Barcode] and a]b becomes [a]]b]. A null name reaches Replace as null and
        /// throws.
        /// </summary>
        private static string SqlName(string name)
        {
            return "[" + Convert.ToString(name).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Returns every barcode row in the chosen table with no filter. The column list matches
        /// GetNotPrintedMaterialBarcodeData except that BeUsed is included here.
        /// </summary>
        public DataTable GetMaterialBarcodeData(bool isMicroScale)
        {
            try
            {
                if (isMicroScale)
                {
                    return micro_db.ExecuteDataTable("select id,Barcode,MaterialNO,UnitBarcodeWeight,ExpirationDate,WorkOrderNo,MaterialIssueNo,CreateTime,BeUsed from [AWS_V5].[dbo].[t_BAS_MaterialBarcode]");
                }
                else
                {
                    return main_db.ExecuteDataTable("select id,Barcode,MaterialNO,UnitBarcodeWeight,ExpirationDate,WorkOrderNo,MaterialIssueNo,CreateTime,BeUsed from [LineInventory].[dbo].[t_BAS_MaterialBarcode]");
                }
            }
            catch
            {
                // A bare throw keeps the original exception and stack trace for the caller; the
                // same pattern ends every method below.
                throw;
            }
        }

        /// <summary>
        /// Returns one row per distinct Barcode value, so a barcode stored several times appears
        /// only once.
        /// </summary>
        public DataTable GetPrintedMaterialBarcode(bool isMicroScale)
        {
            try
            {
                if (isMicroScale)
                {
                    return micro_db.ExecuteDataTable("select distinct Barcode  from [AWS_V5].[dbo].[t_BAS_MaterialBarcode]");
                }
                else
                {
                    return main_db.ExecuteDataTable("select distinct Barcode from [LineInventory].[dbo].[t_BAS_MaterialBarcode]");
                }
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetNotPrintedMaterialBarcodeData(bool isMicroScale)
        {
            try
            {
                if (isMicroScale)
                {
                    return micro_db.ExecuteDataTable("select id,Barcode,MaterialNO,UnitBarcodeWeight,ExpirationDate,WorkOrderNo,MaterialIssueNo,CreateTime from [AWS_V5].[dbo].[t_BAS_MaterialBarcode]");
                }
                else
                {
                    return main_db.ExecuteDataTable("select id,Barcode,MaterialNO,UnitBarcodeWeight,ExpirationDate,WorkOrderNo,MaterialIssueNo,CreateTime from [LineInventory].[dbo].[t_BAS_MaterialBarcode]");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Lists barcodes created strictly between the two times, joined to the parts table for a
        /// material name. A barcode whose MaterialNo matches no part gets an empty MaterialName and
        /// is still listed. If its MaterialNo matches several part rows, it appears once per match.
        /// </summary>
        public DataTable GetMaterialBarcodeDataByTime(bool isMicroScale, string sBeginTime,string sEndTime)
        {
            try
            {
                System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
                // Both times are parsed with the current culture and rewritten as yyyy-MM-dd
                // HH:mm:ss, so the server always receives one fixed layout. Text that cannot be
                // parsed throws a FormatException here, before any query runs.
                sBeginTime = Convert.ToDateTime(sBeginTime).ToString("yyyy-MM-dd HH:mm:ss");
                sEndTime = Convert.ToDateTime(sEndTime).ToString("yyyy-MM-dd HH:mm:ss");
                if (isMicroScale)
                {
                    // Both comparisons are strict, so rows created exactly at the begin or end
                    // time are left out.
                    sbSql.AppendFormat("select t1.id,t1.Barcode,t1.MaterialNo,isnull(t2.[PartName],'') MaterialName,t1.UnitBarcodeWeight,t1.ExpirationDate,t1.WorkOrderNo,t1.MaterialIssueNo,t1.CreateTime,isnull(t1.LotNo,'') LotNo,t1.BeUsed from [AWS_V5].[dbo].[t_BAS_MaterialBarcode] t1 left join [AWS_V5].[dbo].[t_BAS_Parts] t2 on t1.[MaterialNo]=t2.[PartNo] where CreateTime>'{0}' and CreateTime<'{1}'", sBeginTime, sEndTime);
                    return micro_db.ExecuteDataTable(sbSql.ToString());
                }
                else
                {
                    // Unlike the micro-scale branch, the parts table is read from the [AMMWS]
                    // database while the barcodes come from [LineInventory].
                    sbSql.AppendFormat("select t1.id,t1.Barcode,t1.MaterialNo,isnull(t2.[PartName],'') MaterialName,t1.UnitBarcodeWeight,t1.ExpirationDate,t1.WorkOrderNo,t1.MaterialIssueNo,t1.CreateTime,isnull(t1.LotNo,'') LotNo,t1.BeUsed from [LineInventory].[dbo].[t_BAS_MaterialBarcode] t1 left join [AMMWS].[dbo].[t_BAS_Parts] t2 on t1.[MaterialNo]=t2.[PartNo] where t1.CreateTime>'{0}' and t1.CreateTime<'{1}'", sBeginTime, sEndTime);
                    return main_db.ExecuteDataTable(sbSql.ToString());
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The time strings are not reparsed here. They are only quote-escaped, so the server
        /// itself must interpret whatever text the caller passes.
        /// </summary>
        public DataTable GetPrintedMaterialBarcodeDataByTime(bool isMicroScale, string sBeginTime, string sEndTime)
        {
            try
            {
                System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
                if (isMicroScale)
                {
                    // The bounds are exclusive, as in GetMaterialBarcodeDataByTime.
                    sbSql.AppendFormat("select id,Barcode,MaterialNO,UnitBarcodeWeight,ExpirationDate,WorkOrderNo,MaterialIssueNo,CreateTime,BeUsed from [AWS_V5].[dbo].[t_BAS_MaterialBarcode] where CreateTime>'{0}' and CreateTime<'{1}'", SqlText(sBeginTime), SqlText(sEndTime));
                    return micro_db.ExecuteDataTable(sbSql.ToString());
                }
                else
                {
                    sbSql.AppendFormat("select id,Barcode,MaterialNO,UnitBarcodeWeight,ExpirationDate,WorkOrderNo,MaterialIssueNo,CreateTime,BeUsed from [LineInventory].[dbo].[t_BAS_MaterialBarcode] where CreateTime>'{0}' and CreateTime<'{1}'", SqlText(sBeginTime), SqlText(sEndTime));
                    return main_db.ExecuteDataTable(sbSql.ToString());
                }
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetNotPrintedMaterialBarcodeDataByTime(bool isMicroScale, string sBeginTime, string sEndTime)
        {
            try
            {
                System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
                if (isMicroScale)
                {
                    sbSql.AppendFormat("select id,Barcode,MaterialNO,UnitBarcodeWeight,ExpirationDate,WorkOrderNo,MaterialIssueNo,CreateTime,BeUsed from [AWS_V5].[dbo].[t_BAS_MaterialBarcode] where CreateTime>'{0}' and CreateTime<'{1}'", SqlText(sBeginTime), SqlText(sEndTime));
                    return micro_db.ExecuteDataTable(sbSql.ToString());
                }
                else
                {
                    sbSql.AppendFormat("select id,Barcode,MaterialNO,UnitBarcodeWeight,ExpirationDate,WorkOrderNo,MaterialIssueNo,CreateTime,BeUsed from [LineInventory].[dbo].[t_BAS_MaterialBarcode] where CreateTime>'{0}' and CreateTime<'{1}'", SqlText(sBeginTime), SqlText(sEndTime));
                    return main_db.ExecuteDataTable(sbSql.ToString());
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 获取物料信息数据
        /// <summary>
        /// Lists parts of PartClass 5 with default values for missing data: an empty name, a weight
        /// and useful life of 0, and a BucketNo of '0'. AreaNo is used only in the main-database
        /// branch.
        /// </summary>
        public DataTable GetMaterialData(bool isMicroScale,int AreaNo)
        {
            try
            {
                if (isMicroScale)
                {
                    System.Text.StringBuilder strSql = new System.Text.StringBuilder();
                    strSql.AppendLine(" select l.id, ");
                    strSql.AppendLine(" l.PartNo as MaterialNO, ");
                    strSql.AppendLine(" isnull(PartName,'') as MaterialName, ");
                    strSql.AppendLine("  ISNULL(UnitBarcodeWeight,0) UnitBarcodeWeight, ");
                    strSql.AppendLine("  ISNULL(UsefulLife,0) UsefulLife, ");
                    // Parts with no matching bucket row still appear through the left join and
                    // receive BucketNo '0'.
                    strSql.AppendLine("  ISNULL(r.BucketNo,'0') BucketNo ");
                    strSql.AppendLine("  from [AWS_V5].[dbo].[t_BAS_Parts] l ");
                    strSql.AppendLine("  left join [AWS_V5].[dbo].[t_BAS_Buckets] r ");
                    strSql.AppendLine("  on l.PartNo=r.PartNo ");
                    strSql.AppendLine("  where [PartClass]=5 ");
                    return micro_db.ExecuteDataTable(strSql.ToString());
                }
                else
                {
                    // AreaNo is an int, so it is formatted into the text without quotes. The
                    // isnull check keeps parts with no bucket and buckets whose area is null or 0.
                    // For example, with AreaNo 3, a bucket in area 3 is kept and a bucket in area
                    // 2 is dropped. Because the filter sits in the WHERE clause, a part whose only
                    // buckets lie in other areas disappears entirely. Here buckets are matched on
                    // t2.MaterialNo, while the micro-scale branch matches on r.PartNo.
                    return main_db.ExecuteDataTable(string.Format("select t1.id,t1.PartNo as MaterialNO,isnull(t1.PartName,'') as MaterialName, ISNULL(t1.UnitBarcodeWeight,0) UnitBarcodeWeight,ISNULL(t1.UsefulLife,0) UsefulLife ,ISNULL(t2.BucketNo,'0') BucketNo\r\nfrom [AMMWS].[dbo].[t_BAS_Parts] t1 left join [AMMWS].[dbo].[t_BAS_Buckets] t2 on  t1.PartNo=t2.MaterialNo where t1.[PartClass]=5  and isnull(t2.AreaNo,0) in(0,{0})   ", AreaNo));
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 更新、修改、插入、删除物料桶码数据
        /// <summary>
        /// Hands the grid and its table to the helper's SaveDgvChg together with a select text for
        /// the barcode table. That text lists the same eight columns as
        /// GetNotPrintedMaterialBarcodeData, so BeUsed is not among them.
        /// </summary>
        public void UpdateMBD(bool isMicroScale,DataTable dt,System.Windows.Forms.DataGridView dgv)
        {
            try
            {
                if (isMicroScale)
                {
                    micro_db.SaveDgvChg("select id,Barcode,MaterialNO,UnitBarcodeWeight,ExpirationDate,WorkOrderNo,MaterialIssueNo,CreateTime from [AWS_V5].[dbo].[t_BAS_MaterialBarcode] ", dt, dgv);
                }
                else
                {
                    main_db.SaveDgvChg("select id,Barcode,MaterialNO,UnitBarcodeWeight,ExpirationDate,WorkOrderNo,MaterialIssueNo,CreateTime from [LineInventory].[dbo].[t_BAS_MaterialBarcode] ", dt, dgv);
                }
               
            }
            catch
            {
                throw;
            }
        }

        public void ModifyMBD(bool isMicroScale, string sBarcodeNO)
        {
            try
            {
                if (isMicroScale)
                {
                }
                else
                {
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts one barcode row from the model. The id column is not listed, so its value is
        /// left to the database.
        /// </summary>
        public void InsertMBD(bool isMicroScale, Model.MBDModel mlwm)
        {
            try
            {
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();
                if (isMicroScale)
                {
                    // All nine values, including the weight, the dates and BeUsed, are converted
                    // to strings and quoted. The server must then convert each one to its column
                    // type. Convert.ToString of a date uses the current culture, and a null
                    // property is stored as '' rather than NULL.
                    strSql.AppendFormat("insert into [AWS_V5].[dbo].[t_BAS_MaterialBarcode] (Barcode,MaterialNO,UnitBarcodeWeight,ExpirationDate,WorkOrderNo,MaterialIssueNo,CreateTime,BeUsed,LotNo) values('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}')",
                        SqlText(mlwm.BarcodeNO), SqlText(mlwm.MaterialNO), SqlText(mlwm.UnitBarcodeWeight), SqlText(mlwm.ExpirationDate), SqlText(mlwm.WorkOrderNo), SqlText(mlwm.MaterialIssueNo), SqlText(mlwm.CreateTime), SqlText(mlwm.BeUsed), SqlText(mlwm.LotNO));
                    micro_db.ExecuteNonQuery(strSql.ToString());
                }
                else
                {
                    strSql.AppendFormat("insert into [LineInventory].[dbo].[t_BAS_MaterialBarcode] (Barcode,MaterialNO,UnitBarcodeWeight,ExpirationDate,WorkOrderNo,MaterialIssueNo,CreateTime,BeUsed,LotNo) values('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}')",
                        SqlText(mlwm.BarcodeNO), SqlText(mlwm.MaterialNO), SqlText(mlwm.UnitBarcodeWeight), SqlText(mlwm.ExpirationDate), SqlText(mlwm.WorkOrderNo), SqlText(mlwm.MaterialIssueNo), SqlText(mlwm.CreateTime), SqlText(mlwm.BeUsed), SqlText(mlwm.LotNO));
                    main_db.ExecuteNonQuery(strSql.ToString());
                }
                
            }
            catch
            {
                throw;
            }
        }

        public void DeleteMBD(bool isMicroScale,string sBarcodeNO)
        {
            try
            {
                if (isMicroScale)
                {
                }
                else
                {
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 工具类数据查询
        /// <summary>
        /// DISTINCT applies to the pair of PartNo and PartName, not to PartNo alone. A part number
        /// stored with two different names therefore yields two rows.
        /// </summary>
        public DataTable GetMaterialNOData(bool isMicroScale)
        {
            try
            {
                if (isMicroScale)
                {
                    return micro_db.ExecuteDataTable("select distinct(PartNo) as MaterialNO,PartName as MaterialName from [AWS_V5].[dbo].[t_BAS_Parts] where [PartClass]=5");
                }
                else
                {
                    return main_db.ExecuteDataTable("select distinct(PartNo) as MaterialNO,PartName as MaterialName from [AMMWS].[dbo].[t_BAS_Parts] where [PartClass]=5");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns each distinct non-negative UnitBarcodeWeight for the given part number. Rows
        /// with a NULL or negative weight fail the &gt;= 0 test. An unknown part number gives an
        /// empty table.
        /// </summary>
        public DataTable GetUnitBarcodeWeightData(bool isMicroScale,string sMaterialNO)
        {
            try
            {
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();
                if (isMicroScale)
                {
                    strSql.AppendFormat("select distinct(UnitBarcodeWeight) from [AWS_V5].[dbo].[t_BAS_Parts] where UnitBarcodeWeight>=0 and PartNo = '{0}'", SqlText(sMaterialNO));
                    return micro_db.ExecuteDataTable(strSql.ToString());
                }
                else
                {
                    strSql.AppendFormat("select distinct(UnitBarcodeWeight) from [AMMWS].[dbo].[t_BAS_Parts] where UnitBarcodeWeight>=0 and PartNo = '{0}'", SqlText(sMaterialNO));
                    return main_db.ExecuteDataTable(strSql.ToString());
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Counts barcode rows whose named column equals the given value; a result above 0 means
        /// the value is already present. The column name is bracketed by SqlName and the value is
        /// quoted by SqlText. Because the value is a string literal, the server converts it to the
        /// column's type before comparing.
        /// </summary>
        public int ValueExistQuiry(bool isMicroScale, string sField, string sFieldValue)
        {
            try
            {
                System.Text.StringBuilder strSql = new System.Text.StringBuilder();
                if (isMicroScale)
                {
                    strSql.AppendFormat("select count(*) from [AWS_V5].[dbo].[t_BAS_MaterialBarcode] where {0} = '{1}'", SqlName(sField), SqlText(sFieldValue));
                    object o = micro_db.ExecuteScalar(strSql.ToString());
                    // count(*) returns a single row even when nothing matches, so the scalar text
                    // is parsed as an integer, for example "0" becomes 0.
                    return Convert.ToInt32(o.ToString());
                }
                else
                {
                    strSql.AppendFormat("select count(*) from [LineInventory].[dbo].[t_BAS_MaterialBarcode] where {0} = '{1}'", SqlName(sField), SqlText(sFieldValue));
                    object o = main_db.ExecuteScalar(strSql.ToString());
                    return Convert.ToInt32(o.ToString());
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
