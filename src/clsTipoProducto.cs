/*
 * Reads and writes product type records through the single stored procedure
 * prc_ptv_mantenimiento_tipo_producto, with each method naming its operation in @varSentencia.
 * Static selects open a reader on the point-of-sale database and map every row to a full object
 * with funMake. Insert and update send the instance's properties, either on their own or inside a
 * caller's transaction. A single-row lookup that finds nothing returns null.
 */
namespace InventarioLogica
{
    using Datos;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;

    [Serializable]
    public class clsTipoProducto
    {
        private const string strSP = "prc_ptv_mantenimiento_tipo_producto";

        /// <summary>
        /// Lists the types with the given state for one company; no rows yields an empty list.
        /// </summary>
        public static List<clsTipoProducto> funSelectTodos(int intEstado, int intEmpresa)
        {
            List<clsTipoProducto> list = new List<clsTipoProducto>();
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "SELECT_TODOS"), new SqlParameter("@intEstado", intEstado), new SqlParameter("@intEmpID", intEmpresa) };
            using (SqlDataReader reader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms))
            {
                while (reader.Read())
                {
                    clsTipoProducto item = funMake(reader);
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Description search for one company, with no state filter.
        /// </summary>
        public static List<clsTipoProducto> funSelectDesc(string strDesc, int intEmpresa)
        {
            List<clsTipoProducto> list = new List<clsTipoProducto>();
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "SELECT_DESC"), new SqlParameter("@varDescripcion", strDesc), new SqlParameter("@intEmpID", intEmpresa) };
            using (SqlDataReader reader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms))
            {
                while (reader.Read())
                {
                    clsTipoProducto item = funMake(reader);
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Applies description, state and company filters together under SELECT_PARAM.
        /// </summary>
        public static List<clsTipoProducto> funSelectParam(string strDesc, int intEstado, int intEmpresa)
        {
            List<clsTipoProducto> list = new List<clsTipoProducto>();
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "SELECT_PARAM"), new SqlParameter("@varDescripcion", strDesc), new SqlParameter("@intEmpID", intEmpresa), new SqlParameter("@intEstado", intEstado) };
            using (SqlDataReader reader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms))
            {
                while (reader.Read())
                {
                    clsTipoProducto item = funMake(reader);
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns null when no row matches, so callers must check for null before reading
        /// properties; extra rows are ignored.
        /// </summary>
        public static clsTipoProducto funSelectUnoByID(int intId, int intEmpID)
        {
            clsTipoProducto producto = null;
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "SELECT_UNO"), new SqlParameter("@intID", intId), new SqlParameter("@intEmpID", intEmpID) };
            using (SqlDataReader reader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms))
            {
                if (reader.Read())
                {
                    producto = funMake(reader);
                }
            }
            return producto;
        }

        /// <summary>
        /// Inserts description, state, creating user and TPR_EMP_ID. funMake never fills
        /// TPR_EMP_ID, so set it first. The procedure's scalar is returned as an int, and a null
        /// scalar converts to 0.
        /// </summary>
        public int funInsert(SqlTransaction tran)
        {
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "INSERT"), new SqlParameter("@intEmpID", this.TPR_EMP_ID), new SqlParameter("@varDescripcion", this.TPR_DESCRIPCION), new SqlParameter("@intEstado", this.TPR_ESTADO), new SqlParameter("@varUsuarioCrea", this.TPR_USUARIO_CREA) };
            if (tran == null)
            {
                return Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms));
            }
            return Convert.ToInt32(SqlData.Scalar(tran, strSP, cmdParms));
        }

        /// <summary>
        /// Updates the row identified by TPR_ID. The scalar result is discarded, so nothing
        /// confirms the change. A null tran runs it by itself; otherwise it runs in the caller's
        /// transaction, which the caller commits or rolls back.
        /// </summary>
        public void funUpdate(SqlTransaction tran)
        {
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "UPDATE"), new SqlParameter("@intID", this.TPR_ID), new SqlParameter("@intEmpID", this.TPR_EMP_ID), new SqlParameter("@varDescripcion", this.TPR_DESCRIPCION), new SqlParameter("@intEstado", this.TPR_ESTADO), new SqlParameter("@varUsuarioCrea", this.TPR_USUARIO_CREA) };
            if (tran == null)
            {
                SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms);
            }
            else
            {
                SqlData.Scalar(tran, strSP, cmdParms);
            }
        }

        /// <summary>
        /// TPR_ID must be non-null because Convert.ToInt32 throws on DBNull. Other null columns
        /// become "", 0 or DateTime.Today, so a null date cannot be told apart from today's date.
        /// </summary>
        private static clsTipoProducto funMake(SqlDataReader sdrReader)
        {
            return new clsTipoProducto { TPR_ID = Convert.ToInt32(sdrReader["TPR_ID"]), TPR_DESCRIPCION = (sdrReader["TPR_DESCRIPCION"] != DBNull.Value) ? Convert.ToString(sdrReader["TPR_DESCRIPCION"]) : "", TPR_ESTADO = (sdrReader["TPR_ESTADO"] != DBNull.Value) ? Convert.ToInt32(sdrReader["TPR_ESTADO"]) : 0, TPR_USUARIO_CREA = (sdrReader["TPR_USUARIO_CREA"] != DBNull.Value) ? Convert.ToString(sdrReader["TPR_USUARIO_CREA"]) : "", TPR_FECHA_CREA = (sdrReader["TPR_FECHA_CREA"] != DBNull.Value) ? Convert.ToDateTime(sdrReader["TPR_FECHA_CREA"]) : DateTime.Today, TPR_USUARIO_MODIFICA = (sdrReader["TPR_USUARIO_MODIFICA"] != DBNull.Value) ? Convert.ToString(sdrReader["TPR_USUARIO_MODIFICA"]) : "", TPR_FECHA_MODIFICA = (sdrReader["TPR_FECHA_MODIFICA"] != DBNull.Value) ? Convert.ToDateTime(sdrReader["TPR_FECHA_MODIFICA"]) : DateTime.Today };
        }

        private static clsTipoProducto funMakeCombo(SqlDataReader sdrReader)
        {
            return new clsTipoProducto { TPR_ID = Convert.ToInt32(sdrReader["TPR_ID"]), TPR_DESCRIPCION = (sdrReader["TPR_DESCRIPCION"] != DBNull.Value) ? Convert.ToString(sdrReader["TPR_DESCRIPCION"]) : "" };
        }

        public clsTipoProducto()
        {
        }

        /// <summary>
        /// Sets only the id; every other property keeps its default.
        /// </summary>
        public clsTipoProducto(int TPR_ID)
        {
            this.TPR_ID = TPR_ID;
        }

        public int TPR_EMP_ID { get; set; }

        public int TPR_ID { get; set; }

        public string TPR_DESCRIPCION { get; set; }

        public int TPR_ESTADO { get; set; }

        public string TPR_USUARIO_CREA { get; set; }

        public DateTime TPR_FECHA_CREA { get; set; }

        public string TPR_USUARIO_MODIFICA { get; set; }

        public DateTime TPR_FECHA_MODIFICA { get; set; }
    }
}
