using System;
using System.Configuration;

using Peltazo.Data.DBUtility;
using Peltazo.Log;

namespace Peltazo.Log.Example
{
    /// <summary>
    /// creates the log table, configures log4net and logs at each level
    /// </summary>
    public class Program
    {
        /// <param name="args">optional log4net config file's path</param>
        public static void Main(string[] args)
        {
            Initialization.ExecuteSQL((DBType)Enum.Parse(typeof(DBType), ConfigurationManager.AppSettings["DBType"]));
            LogUtil.ConfigPath(args.Length > 0 ? args[0] : "");
            foreach (LogLevel level in Enum.GetValues(typeof(LogLevel)))
            {
                LogUtil.Log4netParam_level = level;
                LogUtil.Print("print at " + level);
                LogUtil.Error("error at " + level, new InvalidOperationException("example exception"));
            }
        }
    }
}
