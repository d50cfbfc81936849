/*
 * Maps one product-supplier relation and moves it to and from the database through the single
 * stored procedure strSP, whose "@varSentencia" value picks the operation. Each static read builds
 * a parameter array, opens a reader with SqlData.Reader on Constantes.BDD_PUNTO_VENTA, and turns
 * rows into objects with funMakeCombo (supplier id and name only) or funMake (the fuller record).
 * funInsert and funUpdate send the instance's own property values and return the procedure's
 * scalar result as an int, either on a new connection or inside a transaction the caller passes.
 * The reader is disposed when its using block ends, so rows are copied into objects before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Datos;

namespace InventarioLogica
{
    /// <summary>
    /// Marked serializable so the runtime's serializers can copy an instance with all its property
    /// values.
    /// </summary>
    [Serializable]
    public class clsProductoProveedor
    {
        #region "Properties"
        public int PPR_EMP_ID { get; set; }
        public int PPR_ID { get; set; }
        public int PRD_ID { get; set; }
        public int TER_ID { get; set; }
        /// <summary>
        /// Filled from query rows but not sent by funInsert or funUpdate.
        /// </summary>
        public string TER_RAZONSOCIAL { get; set; }
        public string PPR_CODIGO_PROVEEDOR { get; set; }
        /// <summary>
        /// Price, discount and bonus are set by neither parameterized constructor; they come from
        /// funMake, where a NULL column reads as 0, or from direct assignment.
        /// </summary>
        public decimal PPR_PVF { get; set; }
        public decimal PPR_PTJE_DESCUENTO { get; set; }
        public int PPR_BONIFICACION { get; set; }
        public int PPR_ESTADO { get; set; }
        /// <summary>
        /// The four audit properties are never filled by funMake or funMakeCombo, so read objects
        /// keep null strings and DateTime.MinValue.
        /// </summary>
        public String PPR_USUARIO_CREA { get; set; }
        public DateTime PPR_FECHA_CREA { get; set; }
        public String PPR_USUARIO_MODIFICA { get; set; }
        public DateTime PPR_FECHA_MODIFICA { get; set; }
        #endregion "Properties"

        // Stored procedure
        private const string strSP = "prc_ptv_mantenimiento_prov_prod";

        // Default constructor
        public clsProductoProveedor()
        {
        }

        /// <summary>
        /// Constructor con un solo dato
        /// </summary>
        /// <param name="PPR_ID"></param>
        public clsProductoProveedor(int PPR_ID)
        {
            // Only the key is set; every other property keeps its default (0, null or
            // DateTime.MinValue).
            this.PPR_ID = PPR_ID;
        }

        /// <summary>
        /// Constructor con parametros
        /// </summary>
        /// <param name="PPR_EMP_ID"></param>
        /// <param name="PPR_ID"></param>
        /// <param name="PRD_ID"></param>
        /// <param name="TER_ID"></param>
        /// <param name="TER_RAZONSOCIAL"></param>
        /// <param name="PPR_CODIGO_PROVEEDOR"></param>
        /// <param name="PPR_ESTADO"></param>
        /// <param name="PPR_USUARIO_CREA"></param>
        /// <param name="PPR_FECHA_CREA"></param>
        /// <param name="PPR_USUARIO_MODIFICA"></param>
        /// <param name="PPR_FECHA_MODIFICA"></param>
        public clsProductoProveedor(int PPR_EMP_ID, int PPR_ID, int PRD_ID, int TER_ID, String TER_RAZONSOCIAL, string PPR_CODIGO_PROVEEDOR,
                                    int PPR_ESTADO, String PPR_USUARIO_CREA, DateTime PPR_FECHA_CREA,
                                    String PPR_USUARIO_MODIFICA, DateTime PPR_FECHA_MODIFICA)
        {
            // PPR_PVF, PPR_PTJE_DESCUENTO and PPR_BONIFICACION are not parameters here and stay 0
            // until set separately, which funInsert would then send as 0.
            this.PPR_EMP_ID = PPR_EMP_ID;
            this.PPR_ID = PPR_ID;
            this.PRD_ID = PRD_ID;
            this.TER_ID = TER_ID;
            this.TER_RAZONSOCIAL = TER_RAZONSOCIAL;
            this.PPR_CODIGO_PROVEEDOR = PPR_CODIGO_PROVEEDOR;
            this.PPR_ESTADO = PPR_ESTADO;
            this.PPR_USUARIO_CREA = PPR_USUARIO_CREA;
            this.PPR_FECHA_CREA = PPR_FECHA_CREA;
            this.PPR_USUARIO_MODIFICA = PPR_USUARIO_MODIFICA;
            this.PPR_FECHA_MODIFICA = PPR_FECHA_MODIFICA;
        }

        #region "Static Methods"
        /// <summary>
        /// Obtenemos todos los registros por el estado seleccionado
        /// </summary>
        public static List<clsProductoProveedor> funSelectTipo(int intEstado, int intEmpID)
        {
            // The list is never null; a query with no rows returns it empty.
            var lstProductoProveedor = new List<clsProductoProveedor>();
            // The array length must match the number of parameters added below: i starts at -1 and
            // each i++ fills the next slot from 0 to 2, so a fourth parameter without enlarging
            // the array throws IndexOutOfRangeException.
            SqlParameter[] arrParam = new SqlParameter[3];

            int i = -1;
            i++; arrParam[i] = new SqlParameter("@varSentencia", "SELECT_TIPO");
            i++; arrParam[i] = new SqlParameter("@intEstado", intEstado);
            i++; arrParam[i] = new SqlParameter("@intEmpID", intEmpID);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam))
            {
                while (sdrReader.Read())
                {
                    // funMakeCombo reads only TER_ID and TER_RAZONSOCIAL, so each object in this
                    // list has every other property at its default.
                    var pro = funMakeCombo(sdrReader);
                    lstProductoProveedor.Add(pro);
                }
            }

            return lstProductoProveedor;
        }    // Método

        /// <summary>
        /// Obtenemos todos los registros por descripción
        /// </summary>
        public static List<clsProductoProveedor> funSelectDescripcion(string strRazonSocial, int intEmpID)
        {
            var lstProductoProveedor = new List<clsProductoProveedor>();
            SqlParameter[] arrParam = new SqlParameter[3];

            int i = -1;
            i++; arrParam[i] = new SqlParameter("@varSentencia", "SELECT_DESC");
            // The text is passed unchanged; how it is matched against names is decided in the
            // procedure.
            i++; arrParam[i] = new SqlParameter("@varRazonSocial", strRazonSocial);
            i++; arrParam[i] = new SqlParameter("@intEmpID", intEmpID);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam))
            {
                while (sdrReader.Read())
                {
                    var pro = funMakeCombo(sdrReader);
                    lstProductoProveedor.Add(pro);
                }
            }

            return lstProductoProveedor;
        }    // Método

        /// <summary>
        /// Obtenemos todos los registros por sentencia y parametros
        /// </summary>
        /// <param name="strSentencia">Sentencia</param>
        /// <returns></returns>
        public static List<clsProductoProveedor> funSelectDescripcionAll(string strSentencia, string strRazonSocial, int intEmpID)
        {
            var lstProductoProveedor = new List<clsProductoProveedor>();
            SqlParameter[] arrParam = new SqlParameter[3];

            int i = -1;
            // The caller picks the branch, so whatever rows it returns must carry TER_ID and
            // TER_RAZONSOCIAL columns; funMakeCombo reads them by name and a missing column makes
            // the reader throw IndexOutOfRangeException.
            i++; arrParam[i] = new SqlParameter("@varSentencia", strSentencia);
            i++; arrParam[i] = new SqlParameter("@varRazonSocial", strRazonSocial);
            i++; arrParam[i] = new SqlParameter("@intEmpID", intEmpID);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam))
            {
                while (sdrReader.Read())
                {
                    var pro = funMakeCombo(sdrReader);
                    lstProductoProveedor.Add(pro);
                }
            }

            return lstProductoProveedor;
        }    // Método

        /// <summary>
        /// Obtenemos los registros del tercero seleccionado
        /// </summary>
        public static List<clsProductoProveedor> funSelectUnoCombo(int intTerId, int intEmpID)
        {
            var lstProductoProveedor = new List<clsProductoProveedor>();
            SqlParameter[] arrParam = new SqlParameter[3];

            int i = -1;
            i++; arrParam[i] = new SqlParameter("@varSentencia", "SELECT_UN_COMBO");
            // Filters by supplier id instead of by state or name, but still fills only id and name
            // per row.
            i++; arrParam[i] = new SqlParameter("@intTerID", intTerId);
            i++; arrParam[i] = new SqlParameter("@intEmpID", intEmpID);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam))
            {
                while (sdrReader.Read())
                {
                    var pro = funMakeCombo(sdrReader);
                    lstProductoProveedor.Add(pro);
                }
            }

            return lstProductoProveedor;
        }    // Método

        /// <summary>
        /// Obtenemos todos los registros del producto seleccionado
        /// </summary>
        public static List<clsProductoProveedor> funSelectPorProducto(int intProdId, int intEmpID)
        {
            var lstProductoProveedor = new List<clsProductoProveedor>();
            SqlParameter[] arrParam = new SqlParameter[3];

            int i = -1;
            i++; arrParam[i] = new SqlParameter("@varSentencia", "SELECT_POR_PRODUCTO");
            // This read uses funMake, so the branch must return every column funMake reads, not
            // just the supplier id and name.
            i++; arrParam[i] = new SqlParameter("@intPrdID", intProdId);
            i++; arrParam[i] = new SqlParameter("@intEmpID", intEmpID);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam))
            {
                while (sdrReader.Read())
                {
                    var pro = funMake(sdrReader);
                    lstProductoProveedor.Add(pro);
                }
            }

            return lstProductoProveedor;
        }    // Método

        /// <summary>
        /// Obtenemos el registro seleccionado
        /// </summary>
        public static clsProductoProveedor funSelectUno(int intID, int intEmpID)
        {
            // Stays null when no row matches, so callers must check the result before use.
            clsProductoProveedor objProductoProveedor = null;
            SqlParameter[] arrParam = new SqlParameter[3];

            int i = -1;
            i++; arrParam[i] = new SqlParameter("@varSentencia", "SELECT_UNO");
            i++; arrParam[i] = new SqlParameter("@intID", intID);
            i++; arrParam[i] = new SqlParameter("@intEmpID", intEmpID);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam))
            {
                // Only the first row is read; any further rows are ignored.
                if (sdrReader.Read())
                {
                    objProductoProveedor = funMake(sdrReader);
                }
            }

            return objProductoProveedor;
        }    // Método

        /// <summary>
        /// Registramos la relación producto proveedor
        /// </summary>
        public int funInsert(SqlTransaction tran)
        {
            int intResult = 0;
            // Ten values: everything in the update except @intID, since the record's key is not
            // sent on insert.
            SqlParameter[] arrParam = new SqlParameter[10];

            int i = -1;
            i++; arrParam[i] = new SqlParameter("@varSentencia", "INSERT_PROD_PROV");
            i++; arrParam[i] = new SqlParameter("@intPrdID", PRD_ID);
            i++; arrParam[i] = new SqlParameter("@intTerID", TER_ID);
            i++; arrParam[i] = new SqlParameter("@varCodigo", PPR_CODIGO_PROVEEDOR);
            i++; arrParam[i] = new SqlParameter("@intEstado", PPR_ESTADO);
            i++; arrParam[i] = new SqlParameter("@varUsuarioCrea", PPR_USUARIO_CREA);
            i++; arrParam[i] = new SqlParameter("@intEmpID", PPR_EMP_ID);
            i++; arrParam[i] = new SqlParameter("@decPVF", PPR_PVF);
            i++; arrParam[i] = new SqlParameter("@decDescuento", PPR_PTJE_DESCUENTO);
            i++; arrParam[i] = new SqlParameter("@intBonificacion", PPR_BONIFICACION);

            // With no transaction the call runs on its own connection; otherwise it runs inside
            // the caller's transaction and is committed or rolled back with the caller's other
            // statements.
            if (tran == null)
            {
                // Convert.ToInt32 turns a null scalar into 0 but throws InvalidCastException on
                // DBNull; what the returned number means is set by the procedure.
                intResult = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, arrParam));
            }
            else
            {
                intResult = Convert.ToInt32(SqlData.Scalar(tran, strSP, arrParam));
            }

            return intResult;
        }  // Método

        /// <summary>
        /// Modificamos el registro seleccionado
        /// </summary>
        public int funUpdate(SqlTransaction tran)
        {
            int intResult = 0;
            // Eleven values: the ten insert parameters plus @intID, which identifies the row to
            // change.
            SqlParameter[] arrParam = new SqlParameter[11];

            int i = -1;
            i++; arrParam[i] = new SqlParameter("@varSentencia", "UPDATE");
            i++; arrParam[i] = new SqlParameter("@intID", PPR_ID);
            i++; arrParam[i] = new SqlParameter("@intPrdID", PRD_ID);
            i++; arrParam[i] = new SqlParameter("@intTerID", TER_ID);
            i++; arrParam[i] = new SqlParameter("@varCodigo", PPR_CODIGO_PROVEEDOR);
            i++; arrParam[i] = new SqlParameter("@intEstado", PPR_ESTADO);
            i++; arrParam[i] = new SqlParameter("@varUsuarioCrea", PPR_USUARIO_CREA);
            i++; arrParam[i] = new SqlParameter("@intEmpID", PPR_EMP_ID);
            i++; arrParam[i] = new SqlParameter("@decPVF", PPR_PVF);
            i++; arrParam[i] = new SqlParameter("@decDescuento", PPR_PTJE_DESCUENTO);
            i++; arrParam[i] = new SqlParameter("@intBonificacion", PPR_BONIFICACION);

            // Same connection choice as funInsert: a null transaction opens its own call, a
            // non-null one joins the caller's unit of work.
            if (tran == null)
            {
                intResult = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, arrParam));
            }
            else
            {
                intResult = Convert.ToInt32(SqlData.Scalar(tran, strSP, arrParam));
            }

            return intResult;
        }  // Método
        #endregion "Static methods"

        #region "Private Methods"
        /// <summary>
        /// Estructura para completar los datos del objeto
        /// </summary>
        /// <param name="sdrReader">SqlDataReader</param>
        /// <returns>clsProductoProveedor</returns>
        private static clsProductoProveedor funMake(SqlDataReader sdrReader)
        {
            clsProductoProveedor pro = new clsProductoProveedor();

            // PPR_ID, PRD_ID and TER_ID are converted without a NULL check, so a NULL in any of
            // them throws InvalidCastException.
            pro.PPR_ID = Convert.ToInt32(sdrReader["PPR_ID"]);
            pro.PRD_ID = Convert.ToInt32(sdrReader["PRD_ID"]);
            pro.TER_ID = Convert.ToInt32(sdrReader["TER_ID"]);
            // A NULL name becomes "" through Convert.ToString, and Trim strips padding, for
            // example "Proveedor   " becomes "Proveedor".
            pro.TER_RAZONSOCIAL = Convert.ToString(sdrReader["TER_RAZONSOCIAL"]).Trim();
            // The remaining columns may be NULL and fall back to 0 or "", so a missing state reads
            // the same as state 0.
            pro.PPR_ESTADO = sdrReader["PPR_ESTADO"] != DBNull.Value ? Convert.ToInt32(sdrReader["PPR_ESTADO"]) : 0;
            pro.PPR_CODIGO_PROVEEDOR = sdrReader["PPR_CODIGO_PROVEEDOR"] != DBNull.Value ? Convert.ToString(sdrReader["PPR_CODIGO_PROVEEDOR"]) : "";
            pro.PPR_PVF = sdrReader["PPR_PVF"] != DBNull.Value ? Convert.ToDecimal(sdrReader["PPR_PVF"]) : 0;
            pro.PPR_PTJE_DESCUENTO = sdrReader["PPR_PTJE_DESCUENTO"] != DBNull.Value ? Convert.ToDecimal(sdrReader["PPR_PTJE_DESCUENTO"]) : 0;
            pro.PPR_BONIFICACION = sdrReader["PPR_BONIFICACION"] != DBNull.Value ? Convert.ToInt32(sdrReader["PPR_BONIFICACION"]) : 0;

            return pro;
        }  // Método

        /// <summary>
        /// Estructura para completar los datos del objeto
        /// </summary>
        /// <param name="sdrReader">SqlDataReader</param>
        /// <returns>TER_ID, TER_RAZONSOCIAL</returns>
        private static clsProductoProveedor funMakeCombo(SqlDataReader sdrReader)
        {
            clsProductoProveedor pro = new clsProductoProveedor();

            // TER_ID must not be NULL here; unlike funMake the name is not trimmed, so padded
            // values keep their trailing spaces.
            pro.TER_ID = Convert.ToInt32(sdrReader["TER_ID"]);
            pro.TER_RAZONSOCIAL = sdrReader["TER_RAZONSOCIAL"] != DBNull.Value ? Convert.ToString(sdrReader["TER_RAZONSOCIAL"]) : "";

            return pro;
        }  // Método
        #endregion "Private Methods"
    }    // Clase
}
