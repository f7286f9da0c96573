/*
 * Provides helper calls for SQL Server through ADO.NET: DataTable and DataSet queries, data
 * readers, single values, non-query commands, table listing, statement lists run in one
 * transaction, saving edited DataTable rows, and reading Excel sheets through OLE DB. Every SQL
 * Server call opens a fresh SqlConnection from the static DbConnection.connectionString, which
 * therefore has to be assigned first. The short overloads pass CommandType.Text and null
 * parameters where they are left out and call the fullest overload. Connections are closed before
 * each method returns, except for ExecuteReader, whose reader owns its connection until the caller
 * closes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;

namespace dbHelper
{
    /// <summary>
    /// SQL SERVER数据库操作类
    /// </summary>
    public class MicroDB
    {
        #region 构造方法
        /// <summary>
        /// 数据库操作类
        /// </summary>
        public MicroDB()
        {

        }
        #endregion

        #region 直接取得结果集
        /// <summary>
        /// 取得结果集
        /// </summary>
        /// <param name="sql">SQL</param>
        /// <returns>DataTable</returns>
        public DataTable ExecuteDataTable(string sql, CommandType commandType)
        {
            // Uses the given command type with no parameters; the bare rethrow leaves the
            // exception and its stack trace as they were.
            try
            {
                return this.ExecuteDataTable(sql, commandType, null);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 取得结果集
        /// </summary>
        /// <param name="sql">SQL</param>
        /// <returns>DataTable</returns>
        public DataTable ExecuteDataTable(string sql)
        {
            try
            {
                // Defaults to plain-text SQL and no parameters.
                return this.ExecuteDataTable(sql, CommandType.Text, null);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 取得结果集
        /// </summary>
        /// <param name="sql">SQL</param>
        /// <param name="commandtype">CommandType</param>
        /// <param name="parameters">SqlParameter[]</param>
        /// <returns>DataTable</returns>
        public DataTable ExecuteDataTable(string sql, CommandType commandtype, SqlParameter[] parameters)
        {
            // The table is returned even when the query matches nothing: it then has its columns
            // but no rows, and it is never null.
            DataTable result = new DataTable();

            // Disposal of the command and connection is guaranteed by the using blocks, whether or
            // not Fill succeeds.
            using (SqlConnection con = new SqlConnection(DbConnection.connectionString))
            {
                using (SqlCommand com = new SqlCommand(sql, con))
                {
                    try
                    {
                        com.CommandType = commandtype;
                        // A null parameters array binds nothing. The SqlParameter objects are
                        // added to this command's collection, and one still held by another
                        // command's collection is refused by ADO.NET, so each call needs new
                        // objects.
                        if (parameters != null)
                        {
                            foreach (SqlParameter param in parameters)
                            {
                                com.Parameters.Add(param);
                            }
                        }

                        // Fill opens the closed connection on its own and closes it afterwards, so
                        // no Open call is needed.
                        SqlDataAdapter adapter = new SqlDataAdapter(com);
                        adapter.Fill(result);
                    }
                    catch (SqlException ex)
                    {
                        // Only SqlException is handled here; exceptions of any other type go
                        // straight to the caller.
                        throw ex;
                    }
                    finally
                    {
                        // con and com.Connection are the same object, and closing a closed
                        // SqlConnection has no effect.
                        con.Close();
                        com.Connection.Close();
                    }
                }
            }
            return result;
        }
        #endregion

        #region 返回DataSet
        /// <summary>
        /// 返回DataSet
        /// </summary>
        /// <param name="SQLString"></param>
        /// <returns></returns>
        public DataSet Query(string SQLString)
        {
            // A SqlException is replaced with a plain Exception carrying just its message, so
            // callers cannot catch SqlException from this method.
            using (SqlConnection connection = new SqlConnection(DbConnection.connectionString))
            {
                DataSet ds = new DataSet();
                try
                {
                    // With the connection opened here, Fill leaves it open, and the using block
                    // closes it at the end.
                    connection.Open();
                    SqlDataAdapter command = new SqlDataAdapter(SQLString, connection);
                    // The first result set is stored as table "ds" (ds.Tables["ds"]); more result
                    // sets from one batch become "ds1", "ds2" and so on.
                    command.Fill(ds, "ds");
                }
                catch (SqlException ex)
                {
                    throw new Exception(ex.Message);
                }
                return ds;
            }
        }
        #endregion

        #region 执行返回数据读取进行一些操作
        /// <summary>
        /// 执行返回数据读取进行一些操作 参数默认值都为空
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public SqlDataReader ExecuteReader(string sql)
        {
            try
            {
                // No parameters and plain-text SQL; whoever receives the reader must close it.
                return this.ExecuteReader(sql, CommandType.Text, null);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 执行返回数据读取进行一些操作 参数默认值commandType.Text
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="commandType"></param>
        /// <returns></returns>
        public SqlDataReader ExecuteReader(string sql, CommandType commandType)
        {
            try
            {
                // Passes the command type through and binds no parameters.
                return this.ExecuteReader(sql, commandType, null);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 执行返回数据读取进行一些操作  实际实现函数
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="commandType"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public SqlDataReader ExecuteReader(string sql, CommandType commandType, params SqlParameter[] parameters)
        {
            // Neither object is disposed here, since the reader handed back still reads through
            // this connection.
            SqlConnection con = new SqlConnection(DbConnection.connectionString);
            SqlCommand com = new SqlCommand(sql, con);
            com.CommandType = commandType;
            // null from the short overloads binds to the params array itself, not to a one-element
            // array, so no parameters are added.
            if (parameters != null)
            {
                foreach (SqlParameter parameter in parameters)
                {
                    com.Parameters.Add(parameter);
                }
            }

            try
            {
                con.Open();
                // With CloseConnection, closing or disposing the reader also closes the
                // connection; if the reader is never closed, the connection stays open.
                return com.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (SqlException ex)
            {
                // No reader owns the connection yet, so it is closed here.
                con.Close();
                throw ex;
            }
        }
        #endregion

        #region 返回第一行第一列的值
        /// <summary>
        /// 返回第一行第一列的值
        /// </summary>
        public object ExecuteScalar(string sql)
        {
            try
            {
                // Defaults to plain-text SQL and no parameters.
                return this.ExecuteScalar(sql, CommandType.Text, null);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 返回第一行第一列的值
        /// </summary>
        public object ExecuteScalar(string sql, CommandType commandType)
        {
            try
            {
                // Passes the command type through and binds no parameters.
                return this.ExecuteScalar(sql, commandType, null);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 返回第一行第一列的值
        /// </summary>
        public object ExecuteScalar(string sql, CommandType commandType, params SqlParameter[] parameters)
        {
            object obj = null;
            SqlConnection con = new SqlConnection(DbConnection.connectionString);
            SqlCommand com = new SqlCommand(sql, con);
            com.CommandType = commandType;
            if (parameters != null)
            {
                foreach (SqlParameter param in parameters)
                {
                    com.Parameters.Add(param);
                }
            }

            try
            {
                con.Open();
                // Only the first column of the first row is read: an empty result gives null, and
                // a NULL value gives DBNull.Value. For example, SELECT MAX(Id) FROM T on an empty
                // table yields DBNull.Value.
                obj = com.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                throw ex;
            }
            finally
            {
                // The connection is released here whether the query succeeded or threw.
                con.Close();
                com.Connection.Close();
            }
            return obj;
        }
        #endregion

        #region 执行操作的一系列方法
        /// <summary>
        /// 进行一些插入修改等操作 默认参数 SQL类型和参数个数不限
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(string sql)
        {
            try
            {
                // Defaults to plain-text SQL and no parameters.
                return this.ExecuteNonQuery(sql, CommandType.Text, null);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 进行一些插入修改等操作 默认参数 SQL类型和参数个数不限
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(string sql, CommandType commandType)
        {
            try
            {
                // Passes the command type through and binds no parameters.
                return this.ExecuteNonQuery(sql, commandType, null);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 进行一些插入修改等操作 默认参数 SQL类型和参数个数不限
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(string sql, CommandType commandType, params SqlParameter[] parameters)
        {
            int result = 0;
            SqlConnection con = new SqlConnection(DbConnection.connectionString);
            SqlCommand com = new SqlCommand(sql, con);
            com.CommandType = commandType;

            if (parameters != null)
            {
                foreach (SqlParameter parameter in parameters)
                {
                    com.Parameters.Add(parameter);
                }
            }

            try
            {
                con.Open();
                // The count covers rows touched by INSERT, UPDATE or DELETE, plus any changed by
                // triggers; statements such as DDL give -1.
                result = com.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                throw ex;
            }
            finally
            {
                // Closing con, the command's connection, is enough to release it on both paths.
                con.Close();
            }
            return result;
        }
        #endregion

        #region 获取数据库中的数据表
        /// <summary>
        /// 获取数据库中的数据表信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetTables()
        {
            DataTable schemaTable = null;

            using (SqlConnection connection = new SqlConnection(DbConnection.connectionString))
            {
                connection.Open();
                // Each row of the "Tables" schema describes one table or view: TABLE_CATALOG,
                // TABLE_SCHEMA, TABLE_NAME, and TABLE_TYPE, which is BASE TABLE or VIEW.
                schemaTable = connection.GetSchema("Tables");
            }
            return schemaTable;
        }
        #endregion

        #region 执行事务
        /// <summary>
        /// 执行事务1
        /// </summary>
        /// <param name="SqlList"></param>
        public void ExecuteSqlTran(ArrayList SqlList)
        {
            SqlConnection myConn = new SqlConnection(DbConnection.connectionString);
            // Open is outside the try block; if it fails, the exception leaves before a
            // transaction is begun.
            myConn.Open();
            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = myConn;
            SqlTransaction tx = myConn.BeginTransaction();
            // A command used on a connection with a pending local transaction must carry that
            // transaction, or ADO.NET refuses to run it.
            myCommand.Transaction = tx;
            try
            {
                // One command object runs every statement in turn, with its CommandText replaced
                // each time.
                for (int i = 0; i < SqlList.Count; i++)
                {
                    // Items of any type are accepted; each one runs as the text its ToString
                    // returns.
                    string strsql = SqlList[i].ToString();
                    // Anything that trims to one character or less is skipped, e.g. "" or " ; ".
                    if (strsql.Trim().Length > 1)
                    {
                        myCommand.CommandText = strsql;
                        myCommand.ExecuteNonQuery();
                    }
                }
                // Reached only when every statement ran; e.g. if statement 2 of 3 fails, statement
                // 1 is undone and statement 3 is never sent.
                tx.Commit();
            }
            catch (SqlException ex)
            {
                // A SqlException undoes everything run so far and is rethrown; other exception
                // types skip this rollback.
                tx.Rollback();
                throw ex;
            }
            finally
            {
                myConn.Close();
                myCommand.Connection.Close();
            }
        }

        /// <summary>
        /// 执行事务2
        /// </summary>
        /// <param name="SqlList"></param>
        public bool ExecuteSqlTran_1(ArrayList SqlList)
        {
            // Same all-or-nothing execution as ExecuteSqlTran, with failure reported through the
            // return value rather than an exception.
            SqlConnection myConn = new SqlConnection(DbConnection.connectionString);
            myConn.Open();

            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = myConn;
            SqlTransaction tx = myConn.BeginTransaction();
            myCommand.Transaction = tx;
            try
            {
                for (int i = 0; i < SqlList.Count; i++)
                {
                    string strsql = SqlList[i].ToString();
                    if (strsql.Trim().Length > 1)
                    {
                        myCommand.CommandText = strsql;
                        myCommand.ExecuteNonQuery();
                    }
                }
                tx.Commit();
                // true: all statements that were not skipped ran, and the work was committed.
                return true;
            }
            catch (SqlException)
            {
                tx.Rollback();
                // false: the transaction was rolled back and the SqlException itself is discarded;
                // other exception types still reach the caller.
                return false;
            }
            finally
            {
                myConn.Close();
                myCommand.Connection.Close();
            }
        }



        /// <summary>
        /// 执行事务3
        /// </summary>
        /// <param name="SqlList"></param>
        public void ExecuteSqlTran(List<string> SqlList)
        {
            SqlConnection myConn = new SqlConnection(DbConnection.connectionString);
            myConn.Open();
            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = myConn;
            SqlTransaction tx = myConn.BeginTransaction();
            myCommand.Transaction = tx;
            try
            {
                for (int i = 0; i < SqlList.Count; i++)
                {
                    // Elements are strings, so ToString returns each unchanged; short entries are
                    // skipped by the same length rule.
                    string strsql = SqlList[i].ToString();
                    if (strsql.Trim().Length > 1)
                    {
                        myCommand.CommandText = strsql;
                        myCommand.ExecuteNonQuery();
                    }
                }
                // Committed only once the whole list has run without error.
                tx.Commit();
            }
            catch (SqlException ex)
            {
                // Everything run before the failing statement is undone, then the exception is
                // rethrown.
                tx.Rollback();
                throw ex;
            }
            finally
            {
                myConn.Close();
                myCommand.Connection.Close();
            }
        }

        #endregion


        #region 回填数据库



        /// <summary>
        /// Saves dt's pending inserts, edits and deletes to the database, using sql as the SELECT
        /// the rows came from.
        /// </summary>
        public void SaveDgvChg(string sql, DataTable dt, DataGridView dgv)
        {
            SqlConnection cn = new SqlConnection(DbConnection.connectionString);
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(sql, cn);
                // The command builder generates INSERT, UPDATE and DELETE statements from the
                // SELECT; it needs one table and a primary key or unique column returned for
                // updates and deletes.
                SqlCommandBuilder cmdb = new SqlCommandBuilder(da);
                // Update manages the connection on its own, issues one statement per changed row
                // by RowState, and on success accepts the changes so the rows become unchanged.
                da.Update(dt);
                // This call only redraws invalid regions of the grid; it does not touch the data.
                dgv.Update();
            }
            catch (SqlException ex)
            {
                throw ex;
            }
            finally
            {
                if (cn != null)
                    cn.Close();
            }
        }

        #endregion


        #region 读取Excel文件，返回数据表

        /// <summary>
        /// Reads rows from a workbook by running strSQL over OLE DB; sheets are addressed as in
        /// SELECT * FROM [Sheet1$].
        /// </summary>
        public DataTable GetExcelSheetData(string ExcelPath, string strSQL)
        {
            string sCon = "";
            string houZhui = Path.GetExtension(ExcelPath);//获取文件的后缀
            // An .xlsx workbook opens through ACE 12.0; anything else through Jet 4.0, which runs
            // only in 32-bit processes.
            double edition = houZhui.ToLower() == ".xlsx" ? 12 : 11;//默认版本是11
            // e.g. "data.xlsx" maps to 12 and the ACE string, while "data.xls" or "data.xlsb" maps
            // to 11 and the Jet string. HDR=Yes makes the first row the column names, and IMEX=1
            // reads mixed-type columns as text.
            if (edition <= 11)
                sCon = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source =" + ExcelPath + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
            else
                sCon = "Provider=Microsoft.ACE.OLEDB.12.0; Data Source =" + ExcelPath + ";Extended Properties='Excel 12.0 Xml;HDR=Yes;IMEX=1'";
            OleDbConnection myConn = new OleDbConnection(sCon);
            DataTable myDt = new DataTable();
            try
            {
                myConn.Open();
                OleDbCommand myCommand = new OleDbCommand(strSQL, myConn);
                OleDbDataAdapter myAdp = new OleDbDataAdapter(myCommand);
                // The connection is already open, so Fill leaves it that way and the finally block
                // closes it.
                myAdp.Fill(myDt);
            }
            catch
            {
                // Any failure, such as a file that cannot be opened, is rethrown as it is.
                throw;
            }
            finally
            {
                myConn.Close();
            }
            return myDt;
        }

        #endregion

    }
}
