using System;
using System.Configuration;
using System.Linq;

using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using MySqlConnector;
using Peltazo.Data.DBUtility;
using Xunit;

namespace Peltazo.Log.Tests
{
    // Runs against the MariaDB database that example/App.config names (see .ci/run).
    public class LogTests
    {
        public LogTests()
        {
            // xUnit creates a new instance for each test, so this clears any appenders left
            // configured by an earlier test before the next one runs.
            LogManager.ResetConfiguration();
        }

        static object Query(string sql, string text)
        {
            using (var conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString))
            {
                conn.Open();
                var cmd = new MySqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@text", text);
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void ExecuteSQL_CreatesLogInfo_AndRunsAgain()
        {
            Initialization.ExecuteSQL(DBType.MYSQL);
            // The second call checks that setup can run again over an existing table.
            Initialization.ExecuteSQL(DBType.MYSQL);
            // count(*) comes back as a long, so the expected value must be 5L for the boxed
            // comparison to match.
            Assert.Equal(5L, Query("select count(*) from information_schema.columns where table_schema = database() and table_name = @text", "LogInfo"));
        }

        [Fact]
        public void ExecuteSQL_UnlistedType_RethrowsWithOriginalStack()
        {
            var ex = Assert.Throws<InvalidOperationException>(() => Initialization.ExecuteSQL((DBType)99));
            // The stack must still show the database call where the failure started.
            Assert.Contains("DBHelper.ExecuteNonQuery", ex.StackTrace);
        }

        [Theory]
        [InlineData("")]
        [InlineData("testhost.dll.config")]
        public void ConfigPath_PrintAndError_WriteLogInfoRows_ButNotAtOff(string configFile)
        {
            Initialization.ExecuteSQL(DBType.MYSQL);
            LogUtil.ConfigPath(configFile);
            // The table is never cleared here, so a fresh GUID in each message limits the lookups
            // below to rows from this run.
            string id = Guid.NewGuid().ToString();
            LogUtil.Log4netParam_level = LogLevel.WARN;
            LogUtil.Print("print " + id);
            LogUtil.Error("error " + id, new InvalidOperationException("boom"));
            LogUtil.Log4netParam_level = LogLevel.OFF;
            LogUtil.Print("off " + id);

            Assert.Equal("WARN warn", Query("select concat(LogType, ' ', Logger) from LogInfo where LogMessage like @text", "print " + id + "%"));
            Assert.Contains("InvalidOperationException: boom", (string)Query("select LogMessage from LogInfo where LogMessage like @text", "error " + id + "%"));
            Assert.Equal(0L, Query("select count(*) from LogInfo where LogMessage like @text", "off " + id + "%"));
        }

        [Theory]
        [InlineData(LogLevel.ALL, "INFO")]
        [InlineData(LogLevel.DEBUG, "DEBUG")]
        [InlineData(LogLevel.INFO, "INFO")]
        [InlineData(LogLevel.WARN, "WARN")]
        [InlineData(LogLevel.ERRO, "ERROR")]
        [InlineData(LogLevel.FATAL, "FATAL")]
        [InlineData(LogLevel.OFF, "INFO")]
        public void PrintAndError_UseLoggerNamedAfterLevel_AtMappedLevel(LogLevel level, string log4netLevel)
        {
            var memory = new MemoryAppender();
            BasicConfigurator.Configure(LogManager.GetRepository(), memory);
            LogUtil.Log4netParam_level = level;
            LogUtil.Print("print");
            LogUtil.Error("error", new Exception("boom"));

            LoggingEvent[] events = memory.GetEvents();
            // ALL and OFF both map to INFO, and ERRO maps to ERROR.
            Assert.Equal(new[] { log4netLevel, log4netLevel }, events.Select(e => e.Level.Name));
            Assert.All(events, e => Assert.Equal(level.ToString().ToLower(), e.LoggerName));
            // Events keep call order, so the second one comes from Error.
            Assert.Equal("boom", events[1].ExceptionObject.Message);
        }
    }
}
