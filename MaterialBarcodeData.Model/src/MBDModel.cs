/*
 * Holds the fields of one material barcode label as a plain data object, with each property
 * reading and writing its own private backing field without any checks. There is no shared state
 * and no required call order. String fields start as empty strings and numeric fields start at
 * zero.
 */
namespace MaterialBarcodeData.Model
{
    /// <summary>
    /// 物料标签数据的模型类
    /// </summary>
    public class MBDModel
    {
        /// <summary>
        /// Initialized to an empty string rather than null, like the other string fields, so a
        /// fresh instance can be read without null checks until a caller assigns null.
        /// </summary>
        private string _LotNO = "";
        /// <summary>
        /// 物料批次
        /// </summary>
        public string LotNO
        {
           get { return _LotNO; }
           set { _LotNO = value; }
        }

        private string _BarcodeNO = "";
        /// <summary>
        /// 物料条码号
        /// </summary>
        public string BarcodeNO
        {
           get { return _BarcodeNO; }
           set { _BarcodeNO = value; }
        }

        private string _MaterialNO = "";
        /// <summary>
        /// 物料编号
        /// </summary>
        public string MaterialNO
        {
           get { return _MaterialNO; }
           set { _MaterialNO = value; }
        }

        private string _MaterialName = "";
        /// <summary>
        /// 物料名称
        /// </summary>
        public string MaterialName
        {
           get { return _MaterialName; }
           set { _MaterialName = value; }
        }

        /// <summary>
        /// Starts at zero, outside the greater-than-zero range described below, and the setter
        /// stores any decimal, including fractions and negatives, so whoever assigns it must keep
        /// that range.
        /// </summary>
        private decimal _UnitBarcodeWeight = 0;
        /// <summary>
        /// 单个条码的容量
        /// 取大于0的整数.
        /// </summary>
        public decimal UnitBarcodeWeight
        {
           get { return _UnitBarcodeWeight; }
           set { _UnitBarcodeWeight = value; }
        }

        /// <summary>
        /// Kept as text rather than a date type, so nothing parses or checks the yyyy-MM-dd format,
        /// and ordering these strings matches date order only when values are zero-padded in that
        /// format.
        /// </summary>
        private string _ExpirationDate = "";
        /// <summary>
        /// 到期时间
        /// 格式是:yyyy-MM-dd
        /// </summary>
        public string ExpirationDate
        {
           get { return _ExpirationDate; }
           set { _ExpirationDate = value; }
        }

        private string _WorkOrderNo = "";
        /// <summary>
        /// 工单号
        /// </summary>
        public string WorkOrderNo
        {
           get { return _WorkOrderNo; }
           set { _WorkOrderNo = value; }
        }

        private string _MaterialIssueNo = "";
        /// <summary>
        /// 领料单号
        /// </summary>
        public string MaterialIssueNo
        {
           get { return _MaterialIssueNo; }
           set { _MaterialIssueNo = value; }
        }

        private string _CreateTime ="";
        /// <summary>
        /// 创建时间
        /// 即录入条码数据时的当前时间，
        /// 格式是:yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string CreateTime
        {
           get { return _CreateTime; }
           set { _CreateTime = value; }
        }

        /// <summary>
        /// Defaults to zero copies, and as with the weight, the positive-count rule is not enforced
        /// by the setter.
        /// </summary>
        private int _Copies =0;
        /// <summary>
        /// 标签打印数
        /// 即相同数据的条码张数
        /// 取大于0的整数.
        /// 一般没条码是打印2张.
        /// </summary>
        public int Copies
        {
           get { return _Copies; }
           set { _Copies = value; }
        }

        /// <summary>
        /// Holds the printed flag as text rather than a bool, so readers must compare against the
        /// exact Yes or No strings, and a new instance holds an empty string that matches neither.
        /// </summary>
        private string _BeUsed = "";
        /// <summary>
        /// 是否被使用.
        /// 已打印.Yes
        /// 未打印.No
        /// </summary>
        public string BeUsed
        {
           get { return _BeUsed; }
           set { _BeUsed = value; }
        }

        private string _BucketNo = "";
        /// <summary>
        /// 桶的编号
        /// </summary>
        public string BucketNo
        {
           get { return _BucketNo; }
           set { _BucketNo = value; }
        }
    }
}
