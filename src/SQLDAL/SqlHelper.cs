/*
 * Opens a new connection for each call, using the provider and connection string named Baike. It
 * copies SqlParameters into provider-neutral parameters and maps models by reflection: property
 * names become column and parameter names, and ID is left out of inserted and SET columns.
 * GetModel fills a model from the first row of a result. ExecuteTable and ExecuteNonQuery dispose
 * the connection when they finish.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace EvreTix.SQLDAL
{
    /// <summary>
    /// 数据库访问：提供程序与连接字符串取自 web.config 的连接 "Baike"；模型的属性即表的列，ID 为自增主键
    /// </summary>
    public static class SqlHelper
    {
        private static DbCommand Command(string sql, SqlParameter[] parameters)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["Baike"];
            // ProviderName picks the ADO.NET provider, so a SqlParameter serves only to carry a
            // name and a value.
            DbConnection conn = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection();
            conn.ConnectionString = settings.ConnectionString;
            conn.Open();
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            foreach (SqlParameter sp in parameters)
            {
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = sp.ParameterName;
                // A parameter whose Value is null counts as not supplied. DBNull sends SQL NULL
                // instead.
                p.Value = sp.Value ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        public static DataTable ExecuteTable(string sql, params SqlParameter[] parameters)
        {
            // Disposing the command and then its Connection closes the connection that Command
            // opened.
            using (DbCommand cmd = Command(sql, parameters))
            using (cmd.Connection)
            {
                DataTable dt = new DataTable();
                // Load reads the whole result before the connection is disposed.
                dt.Load(cmd.ExecuteReader());
                return dt;
            }
        }

        private static int ExecuteNonQuery(string sql, object model)
        {
            // Every public property becomes a parameter, including ID, which only the update's
            // where clause refers to.
            SqlParameter[] parameters = model.GetType().GetProperties().Select(p => new SqlParameter(p.Name, p.GetValue(model))).ToArray();
            using (DbCommand cmd = Command(sql, parameters))
            using (cmd.Connection)
            {
                return cmd.ExecuteNonQuery();
            }
        }

        private static string[] Columns(object model)
        {
            // For M_UserInfo this gives just {"UserName"}.
            return model.GetType().GetProperties().Select(p => p.Name).Where(name => name != "ID").ToArray();
        }

        public static DataTable Select(string table, string where, string order, SqlParameter[] parameters)
        {
            // The where text is always emitted, so it must not be empty. For example, ("Baike",
            // "Tittle=@tittle", "AddTime desc") gives: select * from Baike where Tittle=@tittle
            // order by AddTime desc.
            return ExecuteTable("select * from " + table + " where " + where + (string.IsNullOrEmpty(order) ? "" : " order by " + order), parameters);
        }

        public static int Insert(string table, object model)
        {
            string[] columns = Columns(model);
            // With columns {Tittle, UserId} this builds: insert into T (Tittle,UserId) values
            // (@Tittle,@UserId).
            return ExecuteNonQuery("insert into " + table + " (" + string.Join(",", columns) + ") values (@" + string.Join(",@", columns) + ")", model);
        }

        public static bool UpdateByID(string table, object model)
        {
            // Every column except ID is overwritten, so the model must be fully filled, for
            // example loaded with GetModel and then changed.
            return ExecuteNonQuery("update " + table + " set " + string.Join(",", Columns(model).Select(name => name + "=@" + name)) + " where ID=@ID", model) > 0;
        }

        /// <summary>
        /// 首行转为模型，无数据时返回空模型
        /// </summary>
        public static T GetModel<T>(DataTable dt) where T : new()
        {
            T model = new T();
            // An empty result gives a default model, so an ID of 0 signals "not found".
            if (dt.Rows.Count == 0) return model;
            foreach (DataColumn col in dt.Columns)
            {
                // Result columns with no property of exactly that name are skipped.
                PropertyInfo p = typeof(T).GetProperty(col.ColumnName);
                // NULL leaves the property at its default. ChangeType converts, for example, a
                // long from the database to int.
                if (p != null && dt.Rows[0][col] != DBNull.Value)
                    p.SetValue(model, Convert.ChangeType(dt.Rows[0][col], p.PropertyType));
            }
            return model;
        }
    }
}
