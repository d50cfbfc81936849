/*
 * Reads and writes symptom records, and the links between symptoms and products, through the
 * single stored procedure prc_ptv_mantenimiento_sintoma. Each call picks its operation with the
 * @varSentencia text it sends. Static select methods build a parameter array and open a reader on
 * the point-of-sale database through SqlData.Reader. They turn each row into a clsSintoma with one
 * of three private mappers, which differ in how many columns they read. Instance insert and update
 * methods send the object's own properties, either on their own or inside a caller's
 * SqlTransaction. funInsertMan and funUpdateMan write code and description, while funInsert and
 * funUpdate write product links (PRD_ID, SIP_ID).
 */
namespace InventarioLogica
{
    using Datos;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;

    /// <summary>
    /// Holds either a catalogue symptom row or a product-symptom link row. All state is public
    /// auto-properties, so the mapper that built an instance decides which of them hold database
    /// values and which stay at their defaults.
    /// </summary>
    [Serializable]
    public class clsSintoma
    {
        private const string strSP = "prc_ptv_mantenimiento_sintoma";

        /// <summary>
        /// Returns full rows (funMake) for SELECT_ACTIVOS filtered by state and company; a query
        /// with no rows gives an empty list, not null.
        /// </summary>
        public static List<clsSintoma> funSelectActivos(int intEstado, int intEmpID)
        {
            List<clsSintoma> list = new List<clsSintoma>();
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "SELECT_ACTIVOS"), new SqlParameter("@intEstado", intEstado), new SqlParameter("@intEmpID", intEmpID) };
            // The using block disposes the reader after the loop, and also when a mapper throws
            // mid-read, in which case the exception propagates and the partly filled list is never
            // returned.
            using (SqlDataReader reader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms))
            {
                while (reader.Read())
                {
                    clsSintoma item = funMake(reader);
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Uses the same state and company filter as funSelectActivos but sends SELECT_TIPO and
        /// maps with funMakeCombo, so only SIN_ID and SIN_DESCRIPCION are filled.
        /// </summary>
        public static List<clsSintoma> funSelectTipo(int intEstado, int intEmpID)
        {
            List<clsSintoma> list = new List<clsSintoma>();
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "SELECT_TIPO"), new SqlParameter("@intEstado", intEstado), new SqlParameter("@intEmpID", intEmpID) };
            using (SqlDataReader reader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms))
            {
                while (reader.Read())
                {
                    clsSintoma item = funMakeCombo(reader);
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Sends SELECT_TODOS with a code filter and keeps only id and description;
        /// funSelectTodosMan sends identical parameters and differs only in mapping full rows.
        /// </summary>
        public static List<clsSintoma> funSelectTodos(string strCodigo, int intEmpID)
        {
            List<clsSintoma> list = new List<clsSintoma>();
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "SELECT_TODOS"), new SqlParameter("@varCodigo", strCodigo), new SqlParameter("@intEmpID", intEmpID) };
            using (SqlDataReader reader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms))
            {
                while (reader.Read())
                {
                    clsSintoma item = funMakeCombo(reader);
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Description search sent as SELECT_DESC and mapped to id/description pairs; the full-row
        /// variant funSelectDescMan sends a different sentence, SELECT_DESC_MAN.
        /// </summary>
        public static List<clsSintoma> funSelectDesc(string strDesc, int intEmpID)
        {
            List<clsSintoma> list = new List<clsSintoma>();
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "SELECT_DESC"), new SqlParameter("@varDescripcion", strDesc), new SqlParameter("@intEmpID", intEmpID) };
            using (SqlDataReader reader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms))
            {
                while (reader.Read())
                {
                    clsSintoma item = funMakeCombo(reader);
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Looks up by id but returns a list of id/description pairs, so no match gives an empty
        /// list rather than an empty object.
        /// </summary>
        public static List<clsSintoma> funSelectUnoCombo(int intId, int intEmpID)
        {
            List<clsSintoma> list = new List<clsSintoma>();
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "SELECT_UN_COMBO"), new SqlParameter("@intID", intId), new SqlParameter("@intEmpID", intEmpID) };
            using (SqlDataReader reader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms))
            {
                while (reader.Read())
                {
                    clsSintoma item = funMakeCombo(reader);
                    list.Add(item);
                }
            }
            return list;
        }

        public static List<clsSintoma> funSelectTodosMan(string strCodigo, int intEmpID)
        {
            List<clsSintoma> list = new List<clsSintoma>();
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "SELECT_TODOS"), new SqlParameter("@varCodigo", strCodigo), new SqlParameter("@intEmpID", intEmpID) };
            using (SqlDataReader reader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms))
            {
                while (reader.Read())
                {
                    // funMake reads SIN_ID, SIN_CODIGO and the audit columns, so SELECT_TODOS must
                    // return them for this method even though funSelectTodos reads only two
                    // columns from the same sentence.
                    clsSintoma item = funMake(reader);
                    list.Add(item);
                }
            }
            return list;
        }

        public static List<clsSintoma> funSelectDescMan(string strDesc, int intEmpID)
        {
            List<clsSintoma> list = new List<clsSintoma>();
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "SELECT_DESC_MAN"), new SqlParameter("@varDescripcion", strDesc), new SqlParameter("@intEmpID", intEmpID) };
            using (SqlDataReader reader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms))
            {
                while (reader.Read())
                {
                    clsSintoma item = funMake(reader);
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Applies code, description, state and company filters together under SELECT_PARAM and
        /// maps full rows.
        /// </summary>
        public static List<clsSintoma> funSelectParam(string strCodigo, string strDesc, int intEstado, int intEmpID)
        {
            List<clsSintoma> list = new List<clsSintoma>();
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "SELECT_PARAM"), new SqlParameter("@varDescripcion", strDesc), new SqlParameter("@varCodigo", strCodigo), new SqlParameter("@intEstado", intEstado), new SqlParameter("@intEmpID", intEmpID) };
            using (SqlDataReader reader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms))
            {
                while (reader.Read())
                {
                    clsSintoma item = funMake(reader);
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// When no row matches, the freshly constructed instance is returned instead of null:
        /// SIN_ID is 0 and the strings are null, so callers must test SIN_ID, not the reference.
        /// </summary>
        public static clsSintoma funSelectUno(int intId, int intEmpID)
        {
            clsSintoma sintoma = new clsSintoma();
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "SELECT_UNO"), new SqlParameter("@intID", intId), new SqlParameter("@intEmpID", intEmpID) };
            using (SqlDataReader reader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms))
            {
                // Only the first row is read; any further rows are ignored.
                if (reader.Read())
                {
                    sintoma = funMake(reader);
                }
            }
            return sintoma;
        }

        /// <summary>
        /// Fetches one product-symptom link by SIP_ID; as in funSelectUno, a miss returns an empty
        /// object whose SIP_ID is 0.
        /// </summary>
        public static clsSintoma funSelectUnoProdSintoma(int intSipId, int intEmpID)
        {
            clsSintoma sintoma = new clsSintoma();
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "SELECT_UN_PROD_SIN"), new SqlParameter("@intSipID", intSipId), new SqlParameter("@intEmpID", intEmpID) };
            using (SqlDataReader reader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms))
            {
                if (reader.Read())
                {
                    sintoma = funMakeProductoSintoma(reader);
                }
            }
            return sintoma;
        }

        /// <summary>
        /// Lists the links for one product, each carrying link id, product id, symptom id,
        /// description and state.
        /// </summary>
        public static List<clsSintoma> funSelectProdSintoma(int intPrdId, int intEmpID)
        {
            List<clsSintoma> list = new List<clsSintoma>();
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "SELECT_ALL_PROD_SIN"), new SqlParameter("@intPrdID", intPrdId), new SqlParameter("@intEmpID", intEmpID) };
            using (SqlDataReader reader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms))
            {
                while (reader.Read())
                {
                    clsSintoma item = funMakeProductoSintoma(reader);
                    list.Add(item);
                }
            }
            return list;
        }

        public int funInsert(SqlTransaction tran)
        {
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "INSERT_PROD_SIN"), new SqlParameter("@intPrdID", this.PRD_ID), new SqlParameter("@intID", this.SIN_ID), new SqlParameter("@intEstado", this.SIN_ESTADO), new SqlParameter("@varUsuarioCrea", this.SIN_USUARIO_CREA), new SqlParameter("@intEmpID", this.SIN_EMP_ID) };
            // With no transaction the call runs by itself against the point-of-sale database;
            // passing tran runs it inside the caller's transaction, and nothing here commits or
            // rolls back, so the caller does.
            if (tran == null)
            {
                return Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms));
            }
            return Convert.ToInt32(SqlData.Scalar(tran, strSP, cmdParms));
        }

        public int funUpdate(SqlTransaction tran)
        {
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "UPDATE_PROD_SIN"), new SqlParameter("@intSipID", this.SIP_ID), new SqlParameter("@intPrdID", this.PRD_ID), new SqlParameter("@intID", this.SIN_ID), new SqlParameter("@intEstado", this.SIN_ESTADO), new SqlParameter("@varUsuarioCrea", this.SIN_USUARIO_CREA), new SqlParameter("@intEmpID", this.SIN_EMP_ID) };
            if (tran == null)
            {
                return Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms));
            }
            return Convert.ToInt32(SqlData.Scalar(tran, strSP, cmdParms));
        }

        /// <summary>
        /// Writes a catalogue symptom from code and description. No mapper fills SIN_EMP_ID, so
        /// callers assign it first or the row is sent with company 0.
        /// </summary>
        public int funInsertMan(SqlTransaction tran)
        {
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "INSERT"), new SqlParameter("@varCodigo", this.SIN_CODIGO), new SqlParameter("@varDescripcion", this.SIN_DESCRIPCION), new SqlParameter("@intEstado", this.SIN_ESTADO), new SqlParameter("@varUsuarioCrea", this.SIN_USUARIO_CREA), new SqlParameter("@intEmpID", this.SIN_EMP_ID) };
            if (tran == null)
            {
                return Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms));
            }
            return Convert.ToInt32(SqlData.Scalar(tran, strSP, cmdParms));
        }

        public int funUpdateMan(SqlTransaction tran)
        {
            // Identifies the row by SIN_ID through @intID. The only user value sent is
            // SIN_USUARIO_CREA under @varUsuarioCrea, so the updating user must be placed in that
            // property.
            SqlParameter[] cmdParms = new SqlParameter[] { new SqlParameter("@varSentencia", "UPDATE"), new SqlParameter("@varCodigo", this.SIN_CODIGO), new SqlParameter("@varDescripcion", this.SIN_DESCRIPCION), new SqlParameter("@intEstado", this.SIN_ESTADO), new SqlParameter("@varUsuarioCrea", this.SIN_USUARIO_CREA), new SqlParameter("@intEmpID", this.SIN_EMP_ID), new SqlParameter("@intID", this.SIN_ID) };
            if (tran == null)
            {
                return Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, cmdParms));
            }
            return Convert.ToInt32(SqlData.Scalar(tran, strSP, cmdParms));
        }

        /// <summary>
        /// SIN_ID must be non-null, because Convert.ToInt32 throws on DBNull; SIN_CODIGO is
        /// trimmed. Other null columns fall back to "", 0 or DateTime.Today, so a row with a null
        /// SIN_FECHA_MODIFICA reads back as modified today.
        /// </summary>
        private static clsSintoma funMake(SqlDataReader sdrReader)
        {
            return new clsSintoma { SIN_ID = Convert.ToInt32(sdrReader["SIN_ID"]), SIN_CODIGO = Convert.ToString(sdrReader["SIN_CODIGO"]).Trim(), SIN_DESCRIPCION = (sdrReader["SIN_DESCRIPCION"] != DBNull.Value) ? Convert.ToString(sdrReader["SIN_DESCRIPCION"]) : "", SIN_ESTADO = (sdrReader["SIN_ESTADO"] != DBNull.Value) ? Convert.ToInt32(sdrReader["SIN_ESTADO"]) : 0, SIN_USUARIO_CREA = (sdrReader["SIN_USUARIO_CREA"] != DBNull.Value) ? Convert.ToString(sdrReader["SIN_USUARIO_CREA"]) : "", SIN_FECHA_CREA = (sdrReader["SIN_FECHA_CREA"] != DBNull.Value) ? Convert.ToDateTime(sdrReader["SIN_FECHA_CREA"]) : DateTime.Today, SIN_USUARIO_MODIFICA = (sdrReader["SIN_USUARIO_MODIFICA"] != DBNull.Value) ? Convert.ToString(sdrReader["SIN_USUARIO_MODIFICA"]) : "", SIN_FECHA_MODIFICA = (sdrReader["SIN_FECHA_MODIFICA"] != DBNull.Value) ? Convert.ToDateTime(sdrReader["SIN_FECHA_MODIFICA"]) : DateTime.Today };
        }

        /// <summary>
        /// Reads only id and description; code stays null, state 0 and dates DateTime.MinValue, so
        /// passing such an object to funUpdateMan would send a null code and state 0.
        /// </summary>
        private static clsSintoma funMakeCombo(SqlDataReader sdrReader)
        {
            return new clsSintoma { SIN_ID = Convert.ToInt32(sdrReader["SIN_ID"]), SIN_DESCRIPCION = (sdrReader["SIN_DESCRIPCION"] != DBNull.Value) ? Convert.ToString(sdrReader["SIN_DESCRIPCION"]) : "" };
        }

        /// <summary>
        /// Maps link rows: SIN_ID is required, a null SIP_ID or PRD_ID becomes 0, and code and
        /// audit columns are not read.
        /// </summary>
        private static clsSintoma funMakeProductoSintoma(SqlDataReader sdrReader)
        {
            return new clsSintoma { SIN_ID = Convert.ToInt32(sdrReader["SIN_ID"]), SIP_ID = (sdrReader["SIP_ID"] != DBNull.Value) ? Convert.ToInt32(sdrReader["SIP_ID"]) : 0, PRD_ID = (sdrReader["PRD_ID"] != DBNull.Value) ? Convert.ToInt32(sdrReader["PRD_ID"]) : 0, SIN_DESCRIPCION = (sdrReader["SIN_DESCRIPCION"] != DBNull.Value) ? Convert.ToString(sdrReader["SIN_DESCRIPCION"]) : "", SIN_ESTADO = (sdrReader["SIN_ESTADO"] != DBNull.Value) ? Convert.ToInt32(sdrReader["SIN_ESTADO"]) : 0 };
        }

        public clsSintoma()
        {
        }

        public clsSintoma(int SIN_ID)
        {
            this.SIN_ID = SIN_ID;
        }

        /// <summary>
        /// Fills only the catalogue fields; SIN_EMP_ID, PRD_ID and SIP_ID stay 0.
        /// </summary>
        public clsSintoma(int SIN_ID, string SIN_CODIGO, string SIN_DESCRIPCION, int SIN_ESTADO, string SIN_USUARIO_CREA, DateTime SIN_FECHA_CREA, string SIN_USUARIO_MOD, DateTime SIN_FECHA_MOD)
        {
            this.SIN_ID = SIN_ID;
            this.SIN_CODIGO = SIN_CODIGO;
            this.SIN_DESCRIPCION = SIN_DESCRIPCION;
            this.SIN_ESTADO = SIN_ESTADO;
            this.SIN_USUARIO_CREA = SIN_USUARIO_CREA;
            this.SIN_FECHA_CREA = SIN_FECHA_CREA;
            this.SIN_USUARIO_MODIFICA = SIN_USUARIO_MOD;
            this.SIN_FECHA_MODIFICA = SIN_FECHA_MOD;
        }

        public int SIN_EMP_ID { get; set; }

        public int SIN_ID { get; set; }

        public string SIN_CODIGO { get; set; }

        public string SIN_DESCRIPCION { get; set; }

        public int SIN_ESTADO { get; set; }

        public string SIN_USUARIO_CREA { get; set; }

        public DateTime SIN_FECHA_CREA { get; set; }

        public string SIN_USUARIO_MODIFICA { get; set; }

        public DateTime SIN_FECHA_MODIFICA { get; set; }

        public int PRD_ID { get; set; }

        /// <summary>
        /// Link row id; it is 0 on objects not built by funMakeProductoSintoma or set by hand.
        /// </summary>
        public int SIP_ID { get; set; }
    }
}
