/*
 * Runs one fixed query through a shared stored procedure and turns each result row into an
 * instance of this class. funSelectProductoComprasReporteMaxMin builds thirteen SQL parameters,
 * the first a fixed @varSentencia value and the rest the caller's filters. It opens a reader
 * through SqlData.Reader and hands each row to funMake. funMake copies every named column into the
 * matching property and skips SQL NULLs, so those properties keep their defaults. No state is
 * shared between calls, and each returned object is an independent row.
 */
using System;
using System.Collections.Generic;
using Datos;
using System.Data.SqlClient;

namespace InventarioLogica
{
    /// <summary>
    /// Plain data holder marked serializable, so every field below is written along with the
    /// instance; the class has no behaviour apart from the two static methods at the end.
    /// </summary>
    [Serializable]
    public class clsCompraReporteMaximosMinimos
    {
        private const string strSP = "prc_ptv_mantenimiento_compra";

        /// <summary>
        /// DateTime is not nullable here, so a NULL FECHA_INICIO or FECHA_FIN column leaves the
        /// property at DateTime.MinValue rather than marking it as missing.
        /// </summary>
        public DateTime FECHA_INICIO { get; set; }
        public DateTime FECHA_FIN { get; set; }

        /// <summary>
        /// Each int and decimal field below defaults to 0 on a new instance, and a NULL column
        /// leaves it there, so 0 can mean either a real zero or no value.
        /// </summary>
        private int dias_analizar; 
        public int DIAS_ANALIZAR
        {
            get { return dias_analizar; }
            set { dias_analizar = value; }
        }

        private int abstecimiento_analizar_ta; 
        public int ABSTECIMIENTO_ANALIZAR_TA
        {
            get { return abstecimiento_analizar_ta; }
            set { abstecimiento_analizar_ta = value; }
        }

        private int diasllegarpedido_analizar_tr; 
        public int DIASLLEGARPEDIDO_ANALIZAR_TR
        {
            get { return diasllegarpedido_analizar_tr; }
            set { diasllegarpedido_analizar_tr = value; }
        }

        /// <summary>
        /// String fields stay null when their column is NULL, because funMake only assigns non-null
        /// values; callers should not assume an empty string.
        /// </summary>
        private string mar_descripcion; 
        public string MAR_DESCRIPCION
        {
            get { return mar_descripcion; }
            set { mar_descripcion = value; }
        }

        private string prd_descripcion; 
        public string PRD_DESCRIPCION
        {
            get { return prd_descripcion; }
            set { prd_descripcion = value; }
        }

        private string udm_medida_com; 
        public string UDM_MEDIDA_COM
        {
            get { return udm_medida_com; }
            set { udm_medida_com = value; }
        }

        /// <summary>
        /// The report carries each figure twice, once in units (_UNIDAD) and once in boxes
        /// (_CAJAS); funMake fills both sets independently from separate columns and never converts
        /// one into the other.
        /// </summary>
        private decimal venta_promedio_mensual_vpm_unidad; 
        public decimal VENTA_PROMEDIO_MENSUAL_VPM_UNIDAD
        {
            get { return venta_promedio_mensual_vpm_unidad; }
            set { venta_promedio_mensual_vpm_unidad = value; }
        }

        private decimal venta_promedio_diario_cpr_unidad; 
        public decimal VENTA_PROMEDIO_DIARIO_CPR_UNIDAD
        {
            get { return venta_promedio_diario_cpr_unidad; }
            set { venta_promedio_diario_cpr_unidad = value; }
        }

        private int inv_existencia_actual_unidad; 
        public int INV_EXISTENCIA_ACTUAL_UNIDAD
        {
            get { return inv_existencia_actual_unidad; }
            set { inv_existencia_actual_unidad = value; }
        }

        private int inv_existencia_minima_unidad; 
        public int INV_EXISTENCIA_MINIMA_UNIDAD
        {
            get { return inv_existencia_minima_unidad; }
            set { inv_existencia_minima_unidad = value; }
        }

        private int inv_existencia_maxima_unidad; 
        public int INV_EXISTENCIA_MAXIMA_UNIDAD
        {
            get { return inv_existencia_maxima_unidad; }
            set { inv_existencia_maxima_unidad = value; }
        }

        private int cantidad_pedido_unidad; 
        public int CANTIDAD_PEDIDO_UNIDAD
        {
            get { return cantidad_pedido_unidad; }
            set { cantidad_pedido_unidad = value; }
        }

        /// <summary>
        /// Box-based counterparts of the unit figures above; they are read straight from the result
        /// set, not derived here.
        /// </summary>
        private decimal venta_promedio_mensual_vpm_cajas; 
        public decimal VENTA_PROMEDIO_MENSUAL_VPM_CAJAS
        {
            get { return venta_promedio_mensual_vpm_cajas; }
            set { venta_promedio_mensual_vpm_cajas = value; }
        }

        private decimal venta_promedio_diario_cpr_cajas; 
        public decimal VENTA_PROMEDIO_DIARIO_CPR_CAJAS
        {
            get { return venta_promedio_diario_cpr_cajas; }
            set { venta_promedio_diario_cpr_cajas = value; }
        }

        private int inv_existencia_actual_cajas; 
        public int INV_EXISTENCIA_ACTUAL_CAJAS
        {
            get { return inv_existencia_actual_cajas; }
            set { inv_existencia_actual_cajas = value; }
        }

        private int inv_existencia_minima_cajas; 
        public int INV_EXISTENCIA_MINIMA_CAJAS
        {
            get { return inv_existencia_minima_cajas; }
            set { inv_existencia_minima_cajas = value; }
        }

        private int inv_existencia_maxima_cajas; 
        public int INV_EXISTENCIA_MAXIMA_CAJAS
        {
            get { return inv_existencia_maxima_cajas; }
            set { inv_existencia_maxima_cajas = value; }
        }

        private int cantidad_pedido_cajas; 
        public int CANTIDAD_PEDIDO_CAJAS
        {
            get { return cantidad_pedido_cajas; }
            set { cantidad_pedido_cajas = value; }
        }

        private int dias_stock_ds; 
        public int DIAS_STOCK_DS
        {
            get { return dias_stock_ds; }
            set { dias_stock_ds = value; }
        }

        //constructor
public clsCompraReporteMaximosMinimos(){}

        /// <summary>
        /// Returns a new list, empty when the query yields no rows; the arguments are passed
        /// straight to the database and are not checked in this method.
        /// </summary>
        public static List<clsCompraReporteMaximosMinimos> funSelectProductoComprasReporteMaxMin(string strCodigo, string strCodigoBarras, int intTipoProd, string strDescripcion, int intMarca, string strCategoria, string strTipoUnidad, int intEmpID, int intIDSintoma, int intIDProveedor, int intActualVsSugerido, int intBogId)
        {
            List<clsCompraReporteMaximosMinimos> objLista = new List<clsCompraReporteMaximosMinimos>();

            // The array size must equal the number of parameters added below; adding a parameter
            // without raising 13 throws IndexOutOfRangeException at the extra assignment.
            SqlParameter[] parametros = new SqlParameter[13];
            // Starting at -1 with an i++ before each assignment puts the first parameter at index
            // 0 and lets lines be reordered without renumbering.
            int i = -1;

            i++;
            parametros[i] = new SqlParameter("@varSentencia", "SELECT_COMPRAS_REPORTE_MAX_MIN");
            i++;
            parametros[i] = new SqlParameter("@varCodigo", strCodigo);
            i++;
            parametros[i] = new SqlParameter("@varCodigoBarras", strCodigoBarras);
            i++;
            parametros[i] = new SqlParameter("@intTprID", intTipoProd);
            i++;
            parametros[i] = new SqlParameter("@varDescripcion", strDescripcion);
            i++;
            parametros[i] = new SqlParameter("@intMarID", intMarca);
            i++;
            parametros[i] = new SqlParameter("@varCategoria", strCategoria);
            i++;
            // Parameters are bound by name, so their order in the array does not have to match the
            // procedure's parameter order, but each name must match one declared by the procedure.
            parametros[i] = new SqlParameter("@intEmpID", intEmpID);
            i++;
            parametros[i] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            i++;
            parametros[i] = new SqlParameter("@intSinID", intIDSintoma);
            i++;
            parametros[i] = new SqlParameter("@intProID", intIDProveedor);
            i++;
            // The intActualVsSugerido argument is sent under the name @intMinMax, and intBogId
            // below goes out as @intBodID, so the C# and SQL names differ.
            parametros[i] = new SqlParameter("@intMinMax", intActualVsSugerido);
            i++;
            parametros[i] = new SqlParameter("@intBodID", intBogId);

            // The using block disposes the reader when the loop ends or an exception is thrown,
            // including one from funMake.
            using (SqlDataReader dr = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, parametros))
            {
                while (dr.Read())
                {
                    // Rows are mapped one at a time while the reader is positioned on them, and
                    // each mapped row is added in the order the procedure returns it.
                    clsCompraReporteMaximosMinimos nuevo = funMake(dr);
                    objLista.Add(nuevo);
                }
            }
            return objLista;
        }

        /// <summary>
        /// Reads every column by name, so a result set missing any of these columns makes the
        /// SqlDataReader indexer throw IndexOutOfRangeException for the whole call.
        /// </summary>
        private static clsCompraReporteMaximosMinimos funMake(SqlDataReader dr)
        {
            clsCompraReporteMaximosMinimos nuevo = new clsCompraReporteMaximosMinimos();

            // The DBNull check is needed because Convert.ToDateTime fails on DBNull.Value;
            // skipping it leaves the default value set by the constructor.
            if (dr["FECHA_INICIO"] != DBNull.Value) { nuevo.FECHA_INICIO = Convert.ToDateTime(dr["FECHA_INICIO"]); }

            if (dr["FECHA_FIN"] != DBNull.Value) { nuevo.FECHA_FIN = Convert.ToDateTime(dr["FECHA_FIN"]); }

            if (dr["DIAS_ANALIZAR"] != DBNull.Value) { nuevo.DIAS_ANALIZAR = Convert.ToInt32(dr["DIAS_ANALIZAR"]); }

            if (dr["ABSTECIMIENTO_ANALIZAR_TA"] != DBNull.Value) { nuevo.ABSTECIMIENTO_ANALIZAR_TA = Convert.ToInt32(dr["ABSTECIMIENTO_ANALIZAR_TA"]); }

            if (dr["DIASLLEGARPEDIDO_ANALIZAR_TR"] != DBNull.Value) { nuevo.DIASLLEGARPEDIDO_ANALIZAR_TR = Convert.ToInt32(dr["DIASLLEGARPEDIDO_ANALIZAR_TR"]); }

            // Trim strips leading and trailing whitespace, so values from fixed-width character
            // columns come back without padding.
            if (dr["MAR_DESCRIPCION"] != DBNull.Value) { nuevo.MAR_DESCRIPCION = Convert.ToString(dr["MAR_DESCRIPCION"]).Trim(); }

            if (dr["PRD_DESCRIPCION"] != DBNull.Value) { nuevo.PRD_DESCRIPCION = Convert.ToString(dr["PRD_DESCRIPCION"]).Trim(); }

            if (dr["UDM_MEDIDA_COM"] != DBNull.Value) { nuevo.UDM_MEDIDA_COM = Convert.ToString(dr["UDM_MEDIDA_COM"]).Trim(); }

            if (dr["VENTA_PROMEDIO_MENSUAL_VPM_UNIDAD"] != DBNull.Value) { nuevo.VENTA_PROMEDIO_MENSUAL_VPM_UNIDAD = Convert.ToDecimal(dr["VENTA_PROMEDIO_MENSUAL_VPM_UNIDAD"]); }

            if (dr["VENTA_PROMEDIO_DIARIO_CPR_UNIDAD"] != DBNull.Value) { nuevo.VENTA_PROMEDIO_DIARIO_CPR_UNIDAD = Convert.ToDecimal(dr["VENTA_PROMEDIO_DIARIO_CPR_UNIDAD"]); }

            // If the column arrives as a decimal, Convert.ToInt32 rounds to the nearest integer
            // with halves going to even; for example 2.5 becomes 2 and 3.5 becomes 4.
            if (dr["INV_EXISTENCIA_ACTUAL_UNIDAD"] != DBNull.Value) { nuevo.INV_EXISTENCIA_ACTUAL_UNIDAD = Convert.ToInt32(dr["INV_EXISTENCIA_ACTUAL_UNIDAD"]); }

            if (dr["INV_EXISTENCIA_MINIMA_UNIDAD"] != DBNull.Value) { nuevo.INV_EXISTENCIA_MINIMA_UNIDAD = Convert.ToInt32(dr["INV_EXISTENCIA_MINIMA_UNIDAD"]); }

            if (dr["INV_EXISTENCIA_MAXIMA_UNIDAD"] != DBNull.Value) { nuevo.INV_EXISTENCIA_MAXIMA_UNIDAD = Convert.ToInt32(dr["INV_EXISTENCIA_MAXIMA_UNIDAD"]); }

            if (dr["CANTIDAD_PEDIDO_UNIDAD"] != DBNull.Value) { nuevo.CANTIDAD_PEDIDO_UNIDAD = Convert.ToInt32(dr["CANTIDAD_PEDIDO_UNIDAD"]); }

            if (dr["VENTA_PROMEDIO_MENSUAL_VPM_CAJAS"] != DBNull.Value) { nuevo.VENTA_PROMEDIO_MENSUAL_VPM_CAJAS = Convert.ToDecimal(dr["VENTA_PROMEDIO_MENSUAL_VPM_CAJAS"]); }

            if (dr["VENTA_PROMEDIO_DIARIO_CPR_CAJAS"] != DBNull.Value) { nuevo.VENTA_PROMEDIO_DIARIO_CPR_CAJAS = Convert.ToDecimal(dr["VENTA_PROMEDIO_DIARIO_CPR_CAJAS"]); }

            if (dr["INV_EXISTENCIA_ACTUAL_CAJAS"] != DBNull.Value) { nuevo.INV_EXISTENCIA_ACTUAL_CAJAS = Convert.ToInt32(dr["INV_EXISTENCIA_ACTUAL_CAJAS"]); }

            if (dr["INV_EXISTENCIA_MINIMA_CAJAS"] != DBNull.Value) { nuevo.INV_EXISTENCIA_MINIMA_CAJAS = Convert.ToInt32(dr["INV_EXISTENCIA_MINIMA_CAJAS"]); }

            if (dr["INV_EXISTENCIA_MAXIMA_CAJAS"] != DBNull.Value) { nuevo.INV_EXISTENCIA_MAXIMA_CAJAS = Convert.ToInt32(dr["INV_EXISTENCIA_MAXIMA_CAJAS"]); }

            if (dr["CANTIDAD_PEDIDO_CAJAS"] != DBNull.Value) { nuevo.CANTIDAD_PEDIDO_CAJAS = Convert.ToInt32(dr["CANTIDAD_PEDIDO_CAJAS"]); }

            if (dr["DIAS_STOCK_DS"] != DBNull.Value) { nuevo.DIAS_STOCK_DS = Convert.ToInt32(dr["DIAS_STOCK_DS"]); }

            // The object is fully populated apart from NULL columns, which keep their defaults as
            // described on the fields.
            return nuevo;

        }
    }
}
