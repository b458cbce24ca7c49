/*
 * Creates the LogInfo table that holds log entries. ExecuteSQL picks a SQL Server or MySQL script
 * by the database type passed in and runs it through DBHelper.ExecuteNonQuery. Both scripts test
 * for an existing table first, so running this again leaves a present table in place.
 */
using System;

using Peltazo.Data.DBUtility;

namespace Peltazo.Log
{
    /// <summary>
    /// log system sql
    /// </summary>
    public class Initialization
    {
        /// <summary>
        /// mssql create status sql
        /// </summary>
        private const string STRMSSQL =
            @"
    if not exists (select name from sysobjects where name='LogInfo' and type='u')
    CREATE TABLE [dbo].[LogInfo](
	[LogID] [numeric](18, 0) IDENTITY(1,1) NOT NULL,
	[LogDate] [datetime] NOT NULL,
	[LogType] [varchar](10) COLLATE Chinese_PRC_CI_AS NOT NULL,
	[LogMessage] [nchar](2000) COLLATE Chinese_PRC_CI_AS NOT NULL,
	[Logger] [nchar](10) COLLATE Chinese_PRC_CI_AS NOT NULL,
    CONSTRAINT [PK_LogInfo] PRIMARY KEY CLUSTERED 
    (  
	[LogID] ASC
    )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
    ) ON [PRIMARY]
    ";

        /// <summary>
        /// mysql create status sql
        /// </summary>
        private const string STRMYSQL =
            @"
    CREATE TABLE if not exists LogInfo(
    LogID int(10) unsigned NOT NULL auto_increment,
    LogDate datetime NOT NULL,
    LogType varchar(10) NOT NULL,
    LogMessage varchar(2000) NOT NULL,
    Logger varchar(10) NOT NULL,
    PRIMARY KEY  (LogID)
    ) ENGINE=InnoDB DEFAULT CHARSET=gbk;
    ";

        /// <summary>
        /// create log system database
        /// </summary>
        /// <param name="dbType"></param>
        public static void ExecuteSQL(DBType dbType)
        {
            // Stays empty for any DBType other than MSSQL and MYSQL, and that empty text is still
            // passed to DBHelper.
            string strSql = "";
            switch (dbType)
            {
                // The SQL Server script looks in sysobjects for a user table named LogInfo, since
                // its CREATE TABLE has no built-in existence check.
                case DBType.MSSQL:
                    strSql = STRMSSQL;
                    break;
                case DBType.MYSQL:
                    strSql = STRMYSQL;
                    break;
                default: break;
            }

            // Exceptions from DBHelper are rethrown with their stack trace intact, so callers see
            // the database error directly.
            try
            {
                DBHelper.ExecuteNonQuery(strSql);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
