/*
 * Holds static connection settings; MainDB and MicroDB open every SQL Server connection from
 * connectionString.
 */
using System.Collections.Generic;

namespace dbHelper
{
    public class DbConnection
    {
        public static string connectionString = "";
        public static Dictionary<string, string> DicConnectionString = new Dictionary<string, string>();
    }
}
