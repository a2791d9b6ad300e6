using System.Configuration;
using System.Data;
using System.Data.SQLite;

namespace PJMTool.Helper
{
    /// <summary>
    /// Reads whole tables through the PerformanceIndex connection.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Returns the whole table, or null when it can't be read.
        /// </summary>
        /// <param name="tablename">The name of the table</param>
        /// <returns></returns>
        public static DataTable getDataTable(string tablename)
        {
            try
            {
                string connString = ConfigurationManager.ConnectionStrings["PerformanceIndex"].ToString();
                using (SQLiteConnection connection = new SQLiteConnection(connString))
                {
                    connection.Open();
                    SQLiteCommand sqlcmd = connection.CreateCommand();
                    sqlcmd.CommandText = string.Format(@"SELECT * FROM {0}", tablename);
                    DataTable DT = new DataTable();
                    new SQLiteDataAdapter(sqlcmd).Fill(DT);
                    DT.TableName = tablename;
                    return DT;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
