namespace Peltazo.Data.DBUtility
{
    /// <summary>
    /// database type enum
    /// </summary>
    public enum DBType
    {
        /// <summary>
        /// sql server
        /// </summary>
        MSSQL,
        /// <summary>
        /// mysql
        /// </summary>
        MYSQL
    }
}
