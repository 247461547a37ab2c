/*
 * Wraps MySql.Data access for the services in this namespace. Each call opens its own connection
 * from the given connection string, runs plain SQL or a stored procedure, and closes the
 * connection before returning, except the reader calls, which hand the connection to the returned
 * reader. A connection that cannot be opened yields 0 or null rather than an exception. A failure
 * during execution is logged and rethrown as a plain Exception carrying a prefixed message, and
 * WriteLog appends every such failure to one log file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using MySql.Data.MySqlClient;


namespace BLL.TDAL
{
    public  class MySql_Helper
    {
        //获取连接对象
        private static MySqlConnection getConn(string connString)
        {
            // Returns an open connection or null; open failures are logged and swallowed, so
            // callers see null instead of the driver's exception.
            MySqlConnection conn = new MySqlConnection(connString);
            try
            {
                conn.Open();
                if (conn.State == ConnectionState.Open)
                {
                    return conn;
                }
                else
                {
                    //消回为空
                    return null;
                }
            }
            catch (Exception ex)
            {
                
                WriteLog("连续失败" + ex.Message);
                return null;
            }
        }
        //Update操作
        public static int Update(string connString, string sql, MySqlParameter[] param = null)
        {
            // Without a connection the method returns 0, which callers cannot tell apart from a
            // statement that matched no rows.
            MySqlConnection conn = getConn(connString);
            if (conn == null)
            {return 0;}

            MySqlCommand cmd = new MySqlCommand(sql, conn);

            try
            {
                if (param != null)
                    cmd.Parameters.AddRange(param);
                int rslt = cmd.ExecuteNonQuery();
                return rslt;
            }
            catch (Exception ex)
            {
              
                string result = "调用 Update时发生错误"+ ex.Message;
                WriteLog(result);
                // Only the message of the caught exception survives, in the log line and in the
                // new exception's text; it is not attached as InnerException.
                throw new Exception(result);
            }
            finally
            {
                // Runs on success and on failure, so a connection that was opened is closed either
                // way.
                conn.Close();
            }
        }

        
        //GetSingleResult操作
        public static object GetSingleResult(string connString, string sql, MySqlParameter[] param = null)
        {
            MySqlConnection conn = getConn(connString);
            if (conn == null)
            {
                // null here means no connection, but ExecuteScalar also yields null when the query
                // returns no rows, so null alone does not say which happened.
                return null;
            }

            MySqlCommand cmd = new MySqlCommand(sql, conn);
            try
            {
                if (param != null)
                    cmd.Parameters.AddRange(param);
                object rslt = cmd.ExecuteScalar();
                return rslt;
            }
            catch (Exception ex)
            {
                string result = "调用带参数GetSingleResult时发生错误" + ex.Message;
                WriteLog(result);
                throw new Exception(result);
            }
            finally
            {
                conn.Close();
            }
        }

        //Reader操作
        public static MySqlDataReader GetReader(string connString, string sql, MySqlParameter[] param = null)
        {
            MySqlConnection conn = getConn(connString);
            if (conn == null)
            {
                return null;
            }

            MySqlCommand cmd = new MySqlCommand(sql, conn);
            try
            {
                if (param != null)
                    cmd.Parameters.AddRange(param);
                // CommandBehavior.CloseConnection ties the connection to the reader: the caller
                // owns the reader and must Close it, which also closes this connection; there is
                // no finally because closing here would break the returned reader.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                // On failure no reader exists to close the connection, so it is closed here before
                // the wrapped exception is thrown.
                conn.Close();
                string result = "调用带参数GetReader时发生错误" + ex.Message;
                WriteLog(result);
                throw new Exception(result);
            }
        }


        #region 存储过程
        //存储过程Update操作
        public  static int UpdateByProcedure(string connString, string spName, MySqlParameter[] param = null)
        {
            MySqlConnection conn = getConn(connString);
            if (conn == null)
            {
                return 0;
            }

            MySqlCommand cmd = new MySqlCommand(spName, conn);
            try
            {
                // With StoredProcedure the command text is taken as the procedure name and the
                // parameters bind to its declared parameters by name.
                cmd.CommandType = CommandType.StoredProcedure;
                if (param != null)
                    cmd.Parameters.AddRange(param);
                int rslt = cmd.ExecuteNonQuery();
                return rslt;
            }
            catch (Exception ex)
            {
                
                string result = "调用存储过程Update时发生错误" + ex.Message;
                WriteLog(result);
                throw new Exception(result);
            }
            finally
            {
                conn.Close();
            }
 
        }
        //存储过程GetSingleResult操作
        public static object GetSingleResultByProcedure(string connString, string spName, MySqlParameter[] param = null)
        {
            MySqlConnection conn = getConn(connString);
            if (conn == null)
            {
                return null;
            }

            MySqlCommand cmd = new MySqlCommand(spName, conn);
            try
            {
                cmd.CommandType = CommandType.StoredProcedure;
                if (param != null)
                    cmd.Parameters.AddRange(param);
                object rslt = cmd.ExecuteScalar();
                return rslt;
            }
            catch (Exception ex)
            {
                
                string result = "调用存储过程GetSingleResult时发生错误" + ex.Message;
                WriteLog(result);
                throw new Exception(result);
            }
            finally
            {
                conn.Close();
            }
        }
        //存储过程Reader操作
        public static MySqlDataReader GetReaderByProcedure(string connString, string spName, MySqlParameter[] param = null)
        {
            MySqlConnection conn = getConn(connString);
            if (conn == null)
            {
                return null;
            }
            
            MySqlCommand cmd = new MySqlCommand(spName, conn);
            // The connection check procedure gets a 10-second command timeout so a stalled server
            // is reported quickly; other procedures keep the driver's default.
            if (spName == "getConStat")
            {
                cmd.CommandTimeout = 10;
            }
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Close();
                    return null;
                }
                cmd.CommandType = CommandType.StoredProcedure;
                if (param != null)
                    cmd.Parameters.AddRange(param);
                // Same ownership rule as GetReader: the caller must Close the reader to release
                // this connection.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                conn.Close();
                string result = "调用存储过程GetReader时发生错误" + ex.Message ;
                WriteLog(result);
                throw new Exception(result);
            }
        }
        #endregion
        //写入错误日志


        private static void WriteLog(string log)
        {
            // Appends a timestamped line to a file named sqllog.rar in the process's current
            // directory, creating it on first use; StreamWriter writes plain text, whatever the
            // extension suggests.
            FileStream fs1 = new FileStream("sqllog.rar", FileMode.Append);
            StreamWriter sw1 = new StreamWriter(fs1);
            sw1.WriteLine(DateTime.Now.ToString() + " " + log);
            sw1.Close();
            fs1.Close();
        }
    }
}
