/*
 * Runs SQL Server stored procedures through SqlClient, taking each connection string from the
 * environment variable named by the caller. All entry points build their command with funComando;
 * they differ in who owns the connection afterwards. GetData takes the procedure name first, the
 * reverse of the other methods.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Datos
{
    public static class SqlData
    {
        /// <summary>
        /// An unset or empty variable stops the call with InvalidOperationException before any
        /// connection is created.
        /// </summary>
        private static string funCadena(string strConexion)
        {
            string strCadena = Environment.GetEnvironmentVariable(strConexion);
            if (string.IsNullOrEmpty(strCadena))
            {
                throw new InvalidOperationException("Falta la variable de entorno " + strConexion + " con la cadena de conexion.");
            }
            return strCadena;
        }

        /// <summary>
        /// Null entries are skipped, so callers may leave optional slots null, but the array itself
        /// must not be null.
        /// </summary>
        private static SqlCommand funComando(SqlConnection conConexion, string strSP, SqlParameter[] objParametros)
        {
            SqlCommand cmdComando = new SqlCommand(strSP, conConexion);
            cmdComando.CommandType = CommandType.StoredProcedure;
            foreach (SqlParameter objParametro in objParametros)
            {
                if (objParametro != null)
                {
                    cmdComando.Parameters.Add(objParametro);
                }
            }
            return cmdComando;
        }

        /// <summary>
        /// With CloseConnection, disposing the returned reader also closes the connection, so the
        /// caller must dispose it; if opening or executing fails, the connection is disposed here
        /// before the exception is rethrown.
        /// </summary>
        public static SqlDataReader Reader(string strConexion, string strSP, SqlParameter[] objParametros)
        {
            SqlConnection conConexion = new SqlConnection(funCadena(strConexion));
            try
            {
                conConexion.Open();
                return funComando(conConexion, strSP, objParametros).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                conConexion.Dispose();
                throw;
            }
        }

        public static object Scalar(string strConexion, string strSP, SqlParameter[] objParametros)
        {
            using (SqlConnection conConexion = new SqlConnection(funCadena(strConexion)))
            {
                conConexion.Open();
                return funComando(conConexion, strSP, objParametros).ExecuteScalar();
            }
        }

        /// <summary>
        /// This overload neither opens nor closes anything; committing or rolling back stays with
        /// the owner of tran.
        /// </summary>
        public static object Scalar(SqlTransaction tran, string strSP, SqlParameter[] objParametros)
        {
            SqlCommand cmdComando = funComando(tran.Connection, strSP, objParametros);
            cmdComando.Transaction = tran;
            return cmdComando.ExecuteScalar();
        }

        public static DataTable GetData(string strSP, string strConexion, SqlParameter[] objParametros)
        {
            DataTable dt = new DataTable();
            using (SqlConnection conConexion = new SqlConnection(funCadena(strConexion)))
            {
                conConexion.Open();
                using (SqlDataReader sdrReader = funComando(conConexion, strSP, objParametros).ExecuteReader())
                {
                    dt.Load(sdrReader);
                }
            }
            return dt;
        }
    }
}
