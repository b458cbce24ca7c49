using System;
using System.Configuration;
using System.Data.Common;

using Microsoft.Data.SqlClient;
using MySqlConnector;

namespace Peltazo.Data.DBUtility
{
    /// <summary>
    /// database helper, set by the application config: appSettings DBType and the connection string "ConnectionString"
    /// </summary>
    public class DBHelper
    {
        /// <summary>
        /// execute sql
        /// </summary>
        /// <param name="strSql">sql text</param>
        /// <returns>rows affected</returns>
        public static int ExecuteNonQuery(string strSql)
        {
            DBType dbType = (DBType)Enum.Parse(typeof(DBType), ConfigurationManager.AppSettings["DBType"]);
            string strConn = ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString;
            using (DbConnection conn = dbType == DBType.MSSQL ? new SqlConnection(strConn) : new MySqlConnection(strConn))
            {
                conn.Open();
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = strSql;
                    return cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
