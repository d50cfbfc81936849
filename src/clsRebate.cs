/*
 * Holds one rebate record, with header values and per-product line values in the same object, and
 * moves it to and from the point-of-sale database through one stored procedure. Each operation
 * builds a fixed-size SqlParameter array whose first entry, @varSentencia, tells the procedure
 * which action to run. The write methods run either outside any caller transaction or inside a
 * caller-supplied SqlTransaction, and return the procedure's scalar result as an int. The two
 * select methods read every row from a SqlDataReader and map each one into a new instance through
 * a private mapper. Writes that belong together can share one transaction by passing the same tran
 * to each call, with REH_ID set on every object first.
 */
using System;
using Datos;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace InventarioLogica
{
    /// <summary>
    /// Marked Serializable so instances can be copied by .NET serialization; every field is a
    /// number, string or DateTime, so the whole record goes with the copy.
    /// </summary>
    [Serializable]
    public class clsRebate
    {
        #region Constantes
        private const string strSP = "prc_ptv_mantenimiento_rebate";
        #endregion

        #region Variables Detalle
        /// <summary>
        /// Backing fields for the public properties below. funInsert sends the reh_ values along
        /// with rem_empresa and rem_usuario_crea, and funInsertLine sends reh_id with the rem_ line
        /// values. reh_fecha_crea is read back by both mappers but sent by none of the inserts.
        /// </summary>
        private int reh_id;
        private int reh_ter_id;
        private int reh_estado;
        private string reh_factura;
        private decimal reh_monto_total;
        private int rem_empresa;
        private string rem_codigo_prod;
        private string rem_producto;
        private decimal rem_monto_nc;
        private int rem_stock_actual;
        private decimal rem_costo_unitario;
        private int rem_factor;
        private decimal rem_costo_total;
        private decimal rem_nuevo_costo_total;
        private decimal rem_nuevo_costo_unitario;
        private int rem_pru_id;
        private int rem_prd_id;
        private string rem_usuario_crea;
        private DateTime reh_fecha_crea;

        private int dei_id;
        private decimal rdi_costo;
        private decimal rdi_pvf;
        private decimal rdi_costo_nuevo;
        private decimal rdi_pvf_nuevo;
        private int rdi_cantidad_saldo;

        /// <summary>
        /// Filled from a TER_RAZONSOCIAL column that both row mappers expect in every result row;
        /// no insert sends it back.
        /// </summary>
        private String ter_razon_social;
        #endregion

        #region Propiedades
        /// <summary>
        /// The properties are plain pass-throughs with no validation, so negative amounts, zero ids
        /// or null strings reach the procedure unchanged.
        /// </summary>
        public int REH_ID
        {
            get { return reh_id; }
            set { reh_id = value; }
        }
        public int REH_TER_ID
        {
            get { return reh_ter_id; }
            set { reh_ter_id = value; }
        }
        public int REH_ESTADO
        {
            get { return reh_estado; }
            set { reh_estado = value; }
        }
        public string REH_FACTURA
        {
            get { return reh_factura; }
            set { reh_factura = value; }
        }
        public decimal REH_MONTO_TOTAL
        {
            get { return reh_monto_total; }
            set { reh_monto_total = value; }
        }
        public int REM_EMPRESA
        {
            get { return rem_empresa; }
            set { rem_empresa = value; }
        }
        public string REM_CODIGO_PROD
        {
            get { return rem_codigo_prod; }
            set { rem_codigo_prod = value; }
        }
        public string REM_PRODUCTO
        {
            get { return rem_producto; }
            set { rem_producto = value; }
        }
        public decimal REM_MONTO_NC
        {
            get { return rem_monto_nc; }
            set { rem_monto_nc = value; }
        }
        public int REM_STOCK_ACTUAL
        {
            get { return rem_stock_actual; }
            set { rem_stock_actual = value; }
        }
        public decimal REM_COSTO_UNITARIO
        {
            get { return rem_costo_unitario; }
            set { rem_costo_unitario = value; }
        }
        public int REM_FACTOR
        {
            get { return rem_factor; }
            set { rem_factor = value; }
        }
        public decimal REM_COSTO_TOTAL
        {
            get { return rem_costo_total; }
            set { rem_costo_total = value; }
        }
        public decimal REM_NUEVO_COSTO_TOTAL
        {
            get { return rem_nuevo_costo_total; }
            set { rem_nuevo_costo_total = value; }
        }
        public decimal REM_NUEVO_COSTO_UNITARIO
        {
            get { return rem_nuevo_costo_unitario; }
            set { rem_nuevo_costo_unitario = value; }
        }
        public int REM_PRU_ID
        {
            get { return rem_pru_id; }
            set { rem_pru_id = value; }
        }
        public int REM_PRD_ID
        {
            get { return rem_prd_id; }
            set { rem_prd_id = value; }
        }
        public string REM_USUARIO_CREA
        {
            get { return rem_usuario_crea; }
            set { rem_usuario_crea = value; }
        }
        public DateTime REH_FECHA_CREA
        {
            get { return reh_fecha_crea; }
            set { reh_fecha_crea = value; }
        }

        public int DEI_ID
        {
            get { return dei_id; }
            set { dei_id = value; }
        }
        public decimal RDI_COSTO
        {
            get { return rdi_costo; }
            set { rdi_costo = value; }
        }
        public decimal RDI_PVF
        {
            get { return rdi_pvf; }
            set { rdi_pvf = value; }
        }
        public decimal RDI_COSTO_NUEVO
        {
            get { return rdi_costo_nuevo; }
            set { rdi_costo_nuevo = value; }
        }
        public decimal RDI_PVF_NUEVO
        {
            get { return rdi_pvf_nuevo; }
            set { rdi_pvf_nuevo = value; }
        }
        public int RDI_CANTIDAD_SALDO
        {
            get { return rdi_cantidad_saldo; }
            set { rdi_cantidad_saldo = value; }
        }

        public string TER_RAZONSOCIAL
        {
            get { return ter_razon_social; }
            set { ter_razon_social = value; }
        }
        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Constructor para la clase
        /// </summary>
        public clsRebate()
        {
            
        }

        /// <summary>
        /// Metodo para insertar 
        /// </summary>
        /// <param name="tran"></param>
        /// <returns></returns>
        public int funInsert(SqlTransaction tran)
        {
            int res = 0;
            // Exactly eight slots for the eight parameters below; adding a parameter without
            // enlarging the array throws IndexOutOfRangeException at the ninth ++inpar.
            SqlParameter[] pars = new SqlParameter[8];

            // Starts at -1 because every assignment pre-increments, so the first parameter lands
            // in slot 0 and the eighth in slot 7.
            int inpar = -1;

            // INSERT makes the procedure write the header. REH_ID is sent as well, so whatever the
            // object holds goes with it, which is 0 on a freshly constructed instance.
            pars[++inpar] = new SqlParameter("@varSentencia", "INSERT");
            pars[++inpar] = new SqlParameter("@REH_ID", REH_ID);
            pars[++inpar] = new SqlParameter("@REH_TER_ID", REH_TER_ID);
            pars[++inpar] = new SqlParameter("@REH_ESTADO", REH_ESTADO);
            pars[++inpar] = new SqlParameter("@REM_EMPRESA", REM_EMPRESA);
            pars[++inpar] = new SqlParameter("@REH_FACTURA", REH_FACTURA);
            pars[++inpar] = new SqlParameter("@REH_MONTO_TOTAL", REH_MONTO_TOTAL);
            pars[++inpar] = new SqlParameter("@REM_USUARIO_CREA", REM_USUARIO_CREA);

            // A null tran runs the call against the database named by Constantes.BDD_PUNTO_VENTA,
            // outside any caller transaction; passing tran runs it inside the caller's
            // transaction, so it commits or rolls back with the caller's other statements.
            if (tran == null)
            {               
                res = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, pars));
            }
            else
            {
                res = Convert.ToInt32(SqlData.Scalar(tran, strSP, pars));
            }
            // The int is whatever SqlData.Scalar returned, converted by Convert.ToInt32, which
            // yields 0 for a null result and throws InvalidCastException for DBNull.
            return res;
        }

        /// <summary>
        /// Metodo para insertar 
        /// </summary>
        /// <param name="tran"></param>
        /// <returns></returns>
        public int funInsertLine(SqlTransaction tran)
        {
            int res = 0;
            // Fifteen slots match the fifteen parameters: the sentencia, REH_ID, and the thirteen
            // REM_ line values.
            SqlParameter[] pars = new SqlParameter[15];

            int inpar = -1;

            // INSERT_LINE writes one product line. REH_ID is the only header key sent, so it has
            // to hold the header's id before this call, for example the value funInsert returned
            // if the procedure returns the new id.
            pars[++inpar] = new SqlParameter("@varSentencia", "INSERT_LINE");
            pars[++inpar] = new SqlParameter("@REH_ID", REH_ID);
            pars[++inpar] = new SqlParameter("@REM_EMPRESA", REM_EMPRESA);
            pars[++inpar] = new SqlParameter("@REM_CODIGO_PROD", REM_CODIGO_PROD);
            pars[++inpar] = new SqlParameter("@REM_PRODUCTO", REM_PRODUCTO);
            pars[++inpar] = new SqlParameter("@REM_MONTO_NC", REM_MONTO_NC);
            pars[++inpar] = new SqlParameter("@REM_STOCK_ACTUAL", REM_STOCK_ACTUAL);
            // The cost fields go out exactly as set and nothing is computed here, so
            // REM_COSTO_TOTAL, REM_NUEVO_COSTO_TOTAL and REM_NUEVO_COSTO_UNITARIO have to be
            // filled by the caller.
            pars[++inpar] = new SqlParameter("@REM_COSTO_UNITARIO", REM_COSTO_UNITARIO);
            pars[++inpar] = new SqlParameter("@REM_FACTOR", REM_FACTOR);
            pars[++inpar] = new SqlParameter("@REM_COSTO_TOTAL", REM_COSTO_TOTAL);
            pars[++inpar] = new SqlParameter("@REM_NUEVO_COSTO_TOTAL", REM_NUEVO_COSTO_TOTAL);
            pars[++inpar] = new SqlParameter("@REM_NUEVO_COSTO_UNITARIO", REM_NUEVO_COSTO_UNITARIO);
            pars[++inpar] = new SqlParameter("@REM_PRU_ID", REM_PRU_ID);
            pars[++inpar] = new SqlParameter("@REM_PRD_ID", REM_PRD_ID);
            pars[++inpar] = new SqlParameter("@REM_USUARIO_CREA", REM_USUARIO_CREA);

            // Same transaction choice as funInsert; passing the tran used for the header lets the
            // header and all its lines commit or roll back together.
            if (tran == null)
            {
                res = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, pars));
            }
            else
            {
                res = Convert.ToInt32(SqlData.Scalar(tran, strSP, pars));
            }
            return res;
        }

        /// <summary>
        /// Metodo para insertar 
        /// </summary>
        /// <param name="tran"></param>
        /// <returns></returns>
        public int funInsertDet(SqlTransaction tran)
        {
            int res = 0;
            SqlParameter[] pars = new SqlParameter[5];

            int inpar = -1;

            // INSERT_DETALLE identifies its row by REH_ID and REM_PRD_ID and sends the creating
            // user, so both ids have to be set on the object first.
            pars[++inpar] = new SqlParameter("@varSentencia", "INSERT_DETALLE");
            pars[++inpar] = new SqlParameter("@REH_ID", REH_ID);
            pars[++inpar] = new SqlParameter("@REM_PRD_ID", REM_PRD_ID);
            // The @RDI_COSTO parameter takes its value from REM_NUEVO_COSTO_UNITARIO, so setting
            // the RDI_COSTO property has no effect on this call.
            pars[++inpar] = new SqlParameter("@RDI_COSTO", REM_NUEVO_COSTO_UNITARIO);
            pars[++inpar] = new SqlParameter("@REM_USUARIO_CREA", REM_USUARIO_CREA);

            if (tran == null)
            {
                res = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, pars));
            }
            else
            {
                res = Convert.ToInt32(SqlData.Scalar(tran, strSP, pars));
            }
            return res;
        }

        /// <summary>
        /// Metodo que borra una cabecera y su lines
        /// </summary>
        /// <param name="tran"></param>
        /// <param name="strSentencia"></param>
        /// <param name="intRehID"></param>
        /// <returns></returns>
        public static int funBorrar(SqlTransaction tran, string strSentencia, int intRehID, int intIdEmpresa)
        {
            // Static, so no instance is needed. What the procedure does with the given REH_ID and
            // REM_EMPRESA depends on strSentencia, which is passed through as given.
            int res = 0;
            SqlParameter[] pars = new SqlParameter[3];

            int inpar = -1;

            pars[++inpar] = new SqlParameter("@varSentencia", strSentencia);
            pars[++inpar] = new SqlParameter("@REH_ID", intRehID);
            pars[++inpar] = new SqlParameter("@REM_EMPRESA", intIdEmpresa);

            // As with the inserts, a null tran runs the call outside any transaction, and a given
            // tran runs it inside the caller's transaction.
            if (tran == null)
            {
                res = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, pars));
            }
            else
            {
                res = Convert.ToInt32(SqlData.Scalar(tran, strSP, pars));
            }
            return res;
        }

        /// <summary>
        /// metodo para seleccionar
        /// </summary>
        /// <param name="strSentencia"></param>
        /// <param name="intTerId"></param>
        /// <returns></returns>
        public static List<clsRebate> funSelect(string strSentencia, int intTerId, string strFactura, int intIdEmpresa, int intEstado)
        {
            // An empty list, not null, is returned when the procedure yields no rows.
            List<clsRebate> lstGeneral = new List<clsRebate>();
            SqlParameter[] pars = new SqlParameter[5];

            int inpar = -1;

            // All five filters are always sent, including a zero id, a null factura or a zero
            // estado, so how each of those values narrows the rows is decided by the procedure.
            pars[++inpar] = new SqlParameter("@varSentencia", strSentencia);
            pars[++inpar] = new SqlParameter("@REH_TER_ID", intTerId);
            pars[++inpar] = new SqlParameter("@REH_FACTURA", strFactura);
            pars[++inpar] = new SqlParameter("@REM_EMPRESA", intIdEmpresa);
            pars[++inpar] = new SqlParameter("@REH_ESTADO", intEstado);
            
            // The using block disposes the reader only after every row has been copied into
            // objects, so the returned list does not depend on an open reader. This method takes
            // no transaction, so it always reads outside any caller transaction.
            using (SqlDataReader drReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, pars))
            {
                while (drReader.Read())
                {
                    // funMakePendientes maps only header-level columns, so line fields such as
                    // REM_CODIGO_PROD stay null or 0, and REH_ESTADO stays 0 even though it is
                    // sent as a filter.
                    clsRebate objRebate = funMakePendientes(drReader);
                    lstGeneral.Add(objRebate);
                }
            }
            return lstGeneral;
        }

        /// <summary>
        /// metodo para seleccionar
        /// </summary>
        /// <param name="strSentencia"></param>
        /// <param name="intRehId"></param>
        /// <returns></returns>
        public static List<clsRebate> funSelectUno(string strSentencia, int intRehId, string strFactura)
        {
            // Same pattern as funSelect, but filtered by REH_ID and factura, with each row mapped
            // by funMake.
            List<clsRebate> lstGeneral = new List<clsRebate>();
            SqlParameter[] pars = new SqlParameter[3];

            int inpar = -1;

            pars[++inpar] = new SqlParameter("@varSentencia", strSentencia);
            pars[++inpar] = new SqlParameter("@REH_ID", intRehId);
            pars[++inpar] = new SqlParameter("@REH_FACTURA", strFactura);

            using (SqlDataReader drReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, pars))
            {
                while (drReader.Read())
                {
                    clsRebate objRebate = funMake(drReader);
                    lstGeneral.Add(objRebate);
                }
            }
            return lstGeneral;
        }

        #endregion

        #region Metodos Privados

        /// <summary>
        /// Metodo privado para llenar dr
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private static clsRebate funMakePendientes(SqlDataReader dr)
        {
            // Each column is copied only when it is not DBNull, so a null column leaves the
            // property at its default: 0, null or DateTime.MinValue. Indexing a column the result
            // set lacks throws IndexOutOfRangeException, so any sentencia used with funSelect has
            // to return all nine columns named here.
            clsRebate objRebate = new clsRebate();
            if (dr["REH_ID"] != DBNull.Value)
            {
                objRebate.REH_ID = Convert.ToInt32(dr["REH_ID"]);
            }

            if (dr["REH_TER_ID"] != DBNull.Value)
            {
                objRebate.REH_TER_ID = Convert.ToInt32(dr["REH_TER_ID"]);
            }

            if (dr["REH_FACTURA"] != DBNull.Value)
            {
                // Strings are trimmed, so padded values from fixed-width columns come back shorter
                // than they are stored.
                objRebate.REH_FACTURA = Convert.ToString(dr["REH_FACTURA"]).Trim();
            }

            if (dr["REH_MONTO_TOTAL"] != DBNull.Value)
            {
                objRebate.REH_MONTO_TOTAL = Convert.ToDecimal(dr["REH_MONTO_TOTAL"]);
            }

            if (dr["REH_FECHA_CREA"] != DBNull.Value)
            {
                objRebate.REH_FECHA_CREA = Convert.ToDateTime(dr["REH_FECHA_CREA"]);
            }

            if (dr["REM_EMPRESA"] != DBNull.Value)
            {
                objRebate.REM_EMPRESA = Convert.ToInt32(dr["REM_EMPRESA"]);
            }
            if (dr["REM_FACTOR"] != DBNull.Value)
            {
                objRebate.REM_FACTOR = Convert.ToInt32(dr["REM_FACTOR"]);
            }
            if (dr["REM_USUARIO_CREA"] != DBNull.Value)
            {
                objRebate.REM_USUARIO_CREA = Convert.ToString(dr["REM_USUARIO_CREA"]).Trim();
            }           

            //POST JOIN
            if (dr["TER_RAZONSOCIAL"] != DBNull.Value)
            {
                objRebate.TER_RAZONSOCIAL = Convert.ToString(dr["TER_RAZONSOCIAL"]).Trim();
            }

            return objRebate;
        }

        /// <summary>
        /// Metodo privado para llenar dr
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private static clsRebate funMake(SqlDataReader dr)
        {
            // Maps every column that funInsert and funInsertLine write, plus REH_FECHA_CREA and
            // TER_RAZONSOCIAL, under the same DBNull rule as funMakePendientes. Results used with
            // funSelectUno therefore have to carry all twenty columns read here, or the indexer
            // throws.
            clsRebate objRebate = new clsRebate();
            if (dr["REH_ID"] != DBNull.Value)
            {
                objRebate.REH_ID = Convert.ToInt32(dr["REH_ID"]);
            }

            if (dr["REH_TER_ID"] != DBNull.Value)
            {
                objRebate.REH_TER_ID = Convert.ToInt32(dr["REH_TER_ID"]);
            }

            if (dr["REH_ESTADO"] != DBNull.Value)
            {
                // REH_ESTADO is read here but not in funMakePendientes, so only objects from
                // funSelectUno carry the state.
                objRebate.REH_ESTADO = Convert.ToInt32(dr["REH_ESTADO"]);
            }

            if (dr["REH_FACTURA"] != DBNull.Value)
            {
                objRebate.REH_FACTURA = Convert.ToString(dr["REH_FACTURA"]).Trim();
            }

            if (dr["REH_MONTO_TOTAL"] != DBNull.Value)
            {
                objRebate.REH_MONTO_TOTAL = Convert.ToDecimal(dr["REH_MONTO_TOTAL"]);
            }

            if (dr["REH_FECHA_CREA"] != DBNull.Value)
            {
                objRebate.REH_FECHA_CREA = Convert.ToDateTime(dr["REH_FECHA_CREA"]);
            }

            if (dr["REM_EMPRESA"] != DBNull.Value)
            {
                objRebate.REM_EMPRESA = Convert.ToInt32(dr["REM_EMPRESA"]);
            }
            if (dr["REM_CODIGO_PROD"] != DBNull.Value)
            {
                objRebate.REM_CODIGO_PROD = Convert.ToString(dr["REM_CODIGO_PROD"]).Trim();
            }
            if (dr["REM_PRODUCTO"] != DBNull.Value)
            {
                objRebate.REM_PRODUCTO = Convert.ToString(dr["REM_PRODUCTO"]).Trim();
            }
            if (dr["REM_MONTO_NC"] != DBNull.Value)
            {
                objRebate.REM_MONTO_NC = Convert.ToDecimal(dr["REM_MONTO_NC"]);
            }
            if (dr["REM_STOCK_ACTUAL"] != DBNull.Value)
            {
                // Convert.ToInt32 throws OverflowException when the stored value is beyond int
                // range. A decimal value is rounded to the nearest even integer, so 2.5 becomes 2
                // and 3.5 becomes 4.
                objRebate.REM_STOCK_ACTUAL = Convert.ToInt32(dr["REM_STOCK_ACTUAL"]);
            }
            if (dr["REM_COSTO_UNITARIO"] != DBNull.Value)
            {
                objRebate.REM_COSTO_UNITARIO = Convert.ToDecimal(dr["REM_COSTO_UNITARIO"]);
            }
            if (dr["REM_FACTOR"] != DBNull.Value)
            {
                objRebate.REM_FACTOR = Convert.ToInt32(dr["REM_FACTOR"]);
            }
            if (dr["REM_COSTO_TOTAL"] != DBNull.Value)
            {
                objRebate.REM_COSTO_TOTAL = Convert.ToDecimal(dr["REM_COSTO_TOTAL"]);
            }
            if (dr["REM_NUEVO_COSTO_TOTAL"] != DBNull.Value)
            {
                objRebate.REM_NUEVO_COSTO_TOTAL = Convert.ToDecimal(dr["REM_NUEVO_COSTO_TOTAL"]);
            }
            if (dr["REM_NUEVO_COSTO_UNITARIO"] != DBNull.Value)
            {
                objRebate.REM_NUEVO_COSTO_UNITARIO = Convert.ToDecimal(dr["REM_NUEVO_COSTO_UNITARIO"]);
            }
            if (dr["REM_PRU_ID"] != DBNull.Value)
            {
                objRebate.REM_PRU_ID = Convert.ToInt32(dr["REM_PRU_ID"]);
            }
            if (dr["REM_PRD_ID"] != DBNull.Value)
            {
                objRebate.REM_PRD_ID = Convert.ToInt32(dr["REM_PRD_ID"]);
            }
            if (dr["REM_USUARIO_CREA"] != DBNull.Value)
            {
                objRebate.REM_USUARIO_CREA = Convert.ToString(dr["REM_USUARIO_CREA"]).Trim();
            }

            //POST JOIN
            if (dr["TER_RAZONSOCIAL"] != DBNull.Value)
            {
                objRebate.TER_RAZONSOCIAL = Convert.ToString(dr["TER_RAZONSOCIAL"]).Trim();
            }

            return objRebate;
        }
        #endregion
    }
}
