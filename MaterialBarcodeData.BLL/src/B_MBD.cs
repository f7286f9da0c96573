/*
 * Business-layer pass-through to D_MBD for material barcode records: each public method builds a
 * fresh D_MBD, forwards its arguments unchanged and returns whatever that call returns. The
 * isMicroScale flag is forwarded on every call and never read here. The class keeps no fields, so
 * calls share no state and may come in any order. Each body wraps its single call in try with a
 * bare catch that rethrows, so every exception reaches the caller as raised.
 */
using MaterialBarcodeData.Model;
using MaterialBarcodeData.DAL;
using System.Data;
using System.Windows.Forms;

namespace MaterialBarcodeData.BLL
{
    /// <summary>
    /// Stateless, so one instance can be reused freely or created per call, since each method makes
    /// its own D_MBD.
    /// </summary>
    public class B_MBD
    {
        //获取物料条码数据信息
        public DataTable GetMaterialBarcodeData(bool isMicroScale)
        {
            try
            {
                // A new D_MBD per call means nothing created here outlives the call.
                D_MBD dm = new D_MBD();
                return dm.GetMaterialBarcodeData(isMicroScale);
            }
            catch
            {
                // A bare throw keeps the original stack trace, so this catch changes nothing about
                // what the caller sees.
                throw;
            }
        }

        //获取已打印的物料条码数据信息
        public DataTable GetPrintedMaterialBarcode(bool isMicroScale)
        {
            try
            {
                D_MBD dm = new D_MBD();
                return dm.GetPrintedMaterialBarcode(isMicroScale);
            }
            catch
            {
                throw;
            }
        }

        //获取未打印的物料条码的数据信息
        public DataTable GetNotPrintedMaterialBarcodeData(bool isMicroScale)
        {
            try
            {
                D_MBD dm = new D_MBD();
                return dm.GetNotPrintedMaterialBarcodeData(isMicroScale);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Both time bounds are strings passed on unparsed and unchecked, so their format and any
        /// null or empty value are handled only by D_MBD.
        /// </summary>
        public DataTable GetMaterialBarcodeDataByTime(bool isMicroScale, string sBeginTime, string sEndTime)
        {
            try
            {
                D_MBD dm = new D_MBD();
                return dm.GetMaterialBarcodeDataByTime(isMicroScale, sBeginTime, sEndTime);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetPrintedMaterialBarcodeDataByTime(bool isMicroScale, string sBeginTime, string sEndTime)
        {
            try
            {
                D_MBD dm = new D_MBD();
                return dm.GetPrintedMaterialBarcodeDataByTime(isMicroScale, sBeginTime, sEndTime);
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
                D_MBD dm = new D_MBD();
                return dm.GetNotPrintedMaterialBarcodeDataByTime(isMicroScale, sBeginTime, sEndTime);
            }
            catch
            {
                throw;
            }
        }

        //获取物料编号
        public DataTable GetMaterialData(bool isMicroScale, int AreaNo)
        {
            try
            {
                D_MBD dm = new D_MBD();
                // AreaNo gets no range check here, so zero or negative values reach D_MBD as
                // given.
                return dm.GetMaterialData(isMicroScale, AreaNo);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 更新物料条码
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dgv"></param>
        public void UpdateMBD(bool isMicroScale, DataTable dt, DataGridView dgv)
        {
            try
            {
                D_MBD m = new D_MBD();
                // The table and the grid control are both handed on as the same references; this
                // layer neither reads nor alters either.
                m.UpdateMBD(isMicroScale, dt, dgv);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 修改物料条码
        /// </summary>
        /// <param name="sBarcodeNO"></param>
        public void ModifyMBD(bool isMicroScale, string sBarcodeNO)
        {
            try
            {
                D_MBD m = new D_MBD();
                // sBarcodeNO is not checked for null or empty before it is forwarded.
                m.ModifyMBD(isMicroScale, sBarcodeNO);
            }
            catch
            {
                throw;
            }
        }

        public void InsertMBD(bool isMicroScale, MBDModel mm)
        {
            try
            {
                D_MBD dm = new D_MBD();
                // mm is forwarded without validation, so a null model reaches D_MBD unchanged.
                dm.InsertMBD(isMicroScale, mm);
            }
            catch
            {
                throw;
            }
        }

        public void DeleteMBD(bool isMicroScale, string sBarcodeNO)
        {
            try
            {
                D_MBD dm = new D_MBD();
                dm.DeleteMBD(isMicroScale, sBarcodeNO);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetMaterialNOData(bool isMicroScale)
        {
            try
            {
                D_MBD dm = new D_MBD();
                return dm.GetMaterialNOData(isMicroScale);
            }
            catch
            {
                throw;
            }
        }
        
        public DataTable GetUnitBarcodeWeightData(bool isMicroScale, string sMaterialNO)
        {
            try
            {
                D_MBD dm = new D_MBD();
                // sMaterialNO is forwarded as is; no trimming or empty check happens here.
                return dm.GetUnitBarcodeWeightData(isMicroScale, sMaterialNO);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取数据在数据库中是否存在
        /// </summary>
        /// <param name="sField"></param>
        /// <param name="sFieldValue"></param>
        /// <returns></returns>
        public int ValueExistQuiry(bool isMicroScale, string sField, string sFieldValue)
        {
            try
            {
                D_MBD dm = new D_MBD();
                // sField is a caller-chosen field name passed straight through with its value, and
                // the int from D_MBD is returned unaltered.
                return dm.ValueExistQuiry(isMicroScale, sField, sFieldValue);
            }
            catch
            {
                throw;
            }
        }
    }
}
