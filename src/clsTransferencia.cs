/*
 * Reads, inserts and updates stock transfer rows through the one stored procedure in strSP,
 * picking the operation by the @varSentencia value. Every select builds its parameter array, reads
 * rows through SqlData.Reader and converts each row with the shared funMake. Every result set a
 * select sentence returns must therefore carry all the columns funMake reads. The list selects
 * return every row, possibly none, while funSelectUnoBodega returns the first row or null. The two
 * instance methods send the current property values and return the procedure's scalar as an int.
 * They run on the connection named by Constantes.BDD_PUNTO_VENTA, or inside a transaction the
 * caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Datos;

namespace InventarioLogica
{
    [Serializable]
    public class clsTransferencia
    {
        #region CONSTANTES
        const string strSP = "prc_ptv_mantenimiento_transferencia";
        #endregion CONSTANTES

        #region PROPIEDADES
        public int TRI_ID { get; set; }
        public int TRI_EMP_ID { get; set; }
        public int TRI_PRU_ID { get; set; }
        public string TRI_LOTE { get; set; }
        public DateTime TRI_FECHA_ELABORACION { get; set; }
        public DateTime TRI_FECHA_CADUCIDAD { get; set; }
        public int TRI_CANTIDAD { get; set; }
        public decimal TRI_COSTO { get; set; }
        public decimal TRI_PVF { get; set; }
        public decimal TRI_MARGEN { get; set; }
        public int TRI_ESTADO_TRANSFERENCIA { get; set; }
        public int TRI_ID_ORIGEN { get; set; }
        public int TRI_ID_DESTINO { get; set; }
        public string TRI_SEC_TRANSF { get; set; }
        public string TRI_USUARIO_CREA { get; set; }
        public DateTime TRI_FECHA_CREA { get; set; }
        public string TRI_USUARIO_MODIFICA { get; set; }
        public DateTime TRI_FECHA_MODIFICA { get; set; }
        public string PRD_DESCRIPCION { get; set; }
        public string RTO_DESCRIPCION { get; set; }
        public string TRI_ESTADO { get; set; }
        /// <summary>
        /// Sent on update next to TRI_CANTIDAD; funMake turns a NULL in this column into 0.
        /// </summary>
        public int TRI_CANTIDAD_RECIBIDA { get; set; }
        #endregion PROPIEDADES

        #region CONSTRUCTORES
        public clsTransferencia()
        {
        }

        /// <summary>
        /// Only the key is set; funUpdateTransferencia sends TRI_ID plus several other properties,
        /// which keep their defaults (0, null or DateTime.MinValue) unless assigned first.
        /// </summary>
        public clsTransferencia(int TRI_ID)
        {
            this.TRI_ID = TRI_ID;
        }
        #endregion CONSTRUCTORES

        #region METODOS ESTATICOS
        /// <summary>
        /// The company id is the only filter and the sentence is fixed to SELECT_PENDIENTES. No
        /// matching rows yields an empty list.
        /// </summary>
        public static List<clsTransferencia> funSelectPendientes(int intEmpID)
        {
            List<clsTransferencia> lst = new List<clsTransferencia>();
            // intIndex goes -1, 0, 1, so the two parameters fill slots 0 and 1 exactly. Every
            // method here follows this pattern, so each array length must equal its number of
            // assignments or the extra assignment throws IndexOutOfRangeException.
            SqlParameter[] arrParam = new SqlParameter[2];
            Int32 intIndex = -1;
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varSentencia", "SELECT_PENDIENTES");
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam))
            {
                while (sdrReader.Read())
                {
                    clsTransferencia obj = funMake(sdrReader);
                    lst.Add(obj);
                }
            }
            return lst;
        }

        public static List<clsTransferencia> funSelectPorLote(int intEmpID, string strLote, int intPruID, int intBodega)
        {
            List<clsTransferencia> lst = new List<clsTransferencia>();
            SqlParameter[] arrParam = new SqlParameter[5];
            Int32 intIndex = -1;
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varSentencia", "SELECT_LOTE");
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEmpID", intEmpID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varLote", strLote);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intPruID", intPruID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intOrigenID", intBodega);
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam))
            {
                while (sdrReader.Read())
                {
                    clsTransferencia obj = funMake(sdrReader);
                    lst.Add(obj);
                }
            }
            return lst;
        }

        /// <summary>
        /// Same five parameters and slots as funSelectPorLote, but the caller chooses the sentence.
        /// The chosen branch must return every column funMake reads, or mapping throws.
        /// </summary>
        public static List<clsTransferencia> funSelectPorLoteAdv(int intEmpID, string strLote, int intPruID, int intBodega, string strSentencia)
        {
            List<clsTransferencia> lst = new List<clsTransferencia>();
            SqlParameter[] arrParam = new SqlParameter[5];
            Int32 intIndex = -1;
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varSentencia", strSentencia);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEmpID", intEmpID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varLote", strLote);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intPruID", intPruID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intOrigenID", intBodega);
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam))
            {
                while (sdrReader.Read())
                {
                    clsTransferencia obj = funMake(sdrReader);
                    lst.Add(obj);
                }
            }
            return lst;
        }

        public static List<clsTransferencia> funSelectPorLoteCantidad(int intEmpID, string strLote, int intPruID, int intBodega, int intFactura, string strSentencia)
        {
            List<clsTransferencia> lst = new List<clsTransferencia>();
            SqlParameter[] arrParam = new SqlParameter[6];
            Int32 intIndex = -1;
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varSentencia", strSentencia);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEmpID", intEmpID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varLote", strLote);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intPruID", intPruID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intOrigenID", intBodega);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intDestinoID", intFactura);
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam))
            {
                while (sdrReader.Read())
                {
                    clsTransferencia obj = funMake(sdrReader);
                    lst.Add(obj);
                }
            }
            return lst;
        }

        public static List<clsTransferencia> funSelectDevImpr(int intEmpID, DateTime dtInicio, DateTime datFin, string strSentencia,string strUsuario, int intTerID, int intID)
        {
            List<clsTransferencia> lst = new List<clsTransferencia>();
            SqlParameter[] arrParam = new SqlParameter[7];
            Int32 intIndex = -1;
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varSentencia", strSentencia);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEmpID", intEmpID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@datFechaElabora", dtInicio);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@datFechaCaduca", datFin);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varUsuarioCrea", strUsuario);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intID", intID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intPruID", intTerID);
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam))
            {
                while (sdrReader.Read())
                {
                    clsTransferencia obj = funMake(sdrReader);
                    lst.Add(obj);
                }
            }
            return lst;
        }

        /// <summary>
        /// Reads at most one row. If the reader has none, obj stays null and null is returned; any
        /// later rows are ignored. Callers must check for null before using the result.
        /// </summary>
        public static clsTransferencia funSelectUnoBodega(int intID, int intEmpID)
        {
            clsTransferencia obj = null;
            SqlParameter[] arrParam = new SqlParameter[3];
            Int32 intIndex = -1;
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varSentencia", "SELECT_UNO_BODEGA");
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intID", intID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEMPID", intEmpID);
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam))
            {
                if (sdrReader.Read())
                {
                    obj = funMake(sdrReader);
                }
            }
            return obj;
        }

        /// <summary>
        /// Takes the same id and company as funSelectUnoBodega, but with a caller-chosen sentence,
        /// and returns every row in a list instead of only the first.
        /// </summary>
        public static List<clsTransferencia> funSelectUnaDevolucion(int intID, int intEmpID, string strSentencia)
        {
            List<clsTransferencia> lst = new List<clsTransferencia>();
            SqlParameter[] arrParam = new SqlParameter[3];
            Int32 intIndex = -1;
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varSentencia", strSentencia);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intID", intID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEMPID", intEmpID);
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam))
            {
                while(sdrReader.Read())
                {
                    clsTransferencia obj = funMake(sdrReader);
                    lst.Add(obj);
                }
            }
            return lst;
        }
        #endregion METODOS ESTATICOS

        #region METODOS DE INSTANCIA - SINCRONO

        public int funUpdateTransferencia(SqlTransaction tran)
        {
            Int32 intCodigoUnico = 0;
            SqlParameter[] arrParam = new SqlParameter[9];
            Int32 intIndex = -1;
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varSentencia", "UPDATE");
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intID", TRI_ID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intCantidad", TRI_CANTIDAD);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intCantidadRecibida", TRI_CANTIDAD_RECIBIDA);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varUsuarioCrea", TRI_USUARIO_CREA);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEmpID", TRI_EMP_ID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEstadoTransferencia", TRI_ESTADO_TRANSFERENCIA);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varLote", TRI_LOTE);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varObservacion", TRI_USUARIO_MODIFICA);
            // Without a transaction the call uses the BDD_PUNTO_VENTA connection setting. With
            // one, the update runs on tran and belongs to the caller's transaction.
            if (tran == null)
            {
                intCodigoUnico = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, arrParam));
            }
            else 
            {
                intCodigoUnico = Convert.ToInt32(SqlData.Scalar(tran, strSP, arrParam));
            }
            return intCodigoUnico;
        }

        /// <summary>
        /// Sends fifteen values under sentence INSERT_BODEGA. TRI_ID is not among them, so it needs
        /// no value before calling. The procedure's scalar result is returned as an int, with the
        /// same null and DBNull behaviour as the update.
        /// </summary>
        public int funInsertBodega(SqlTransaction tran)
        {
            Int32 intCodigoUnico = 0;
            // Fifteen slots for fifteen assignments: intIndex reaches 14 at @varSecTrans.
            SqlParameter[] arrParam = new SqlParameter[15];
            Int32 intIndex = -1;
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varSentencia", "INSERT_BODEGA");
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEmpID", TRI_EMP_ID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intPruID", TRI_PRU_ID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varLote", TRI_LOTE);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@datFechaElabora", TRI_FECHA_ELABORACION);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@datFechaCaduca", TRI_FECHA_CADUCIDAD);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intCantidad", TRI_CANTIDAD);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@decCosto", TRI_COSTO);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@decPVF", TRI_PVF);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@decMargen", TRI_MARGEN);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEstadoTransferencia", TRI_ESTADO_TRANSFERENCIA);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intOrigenID", TRI_ID_ORIGEN);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intDestinoID", TRI_ID_DESTINO);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varUsuarioCrea", TRI_USUARIO_CREA);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varSecTrans", TRI_SEC_TRANSF);
            // Same transaction choice as the update: tran null uses the configured connection,
            // otherwise the insert joins the caller's transaction.
            if (tran == null)
            {
                intCodigoUnico = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, arrParam));
            }
            else
            {
                intCodigoUnico = Convert.ToInt32(SqlData.Scalar(tran, strSP, arrParam));
            }
            return intCodigoUnico;
        }
        #endregion METODOS DE INSTANCIA - SINCRONO

        #region METODOS PRIVADOS
        /// <summary>
        /// Seven integer columns are converted without a NULL check: TRI_ID, TRI_EMP_ID,
        /// TRI_PRU_ID, TRI_CANTIDAD, TRI_ESTADO_TRANSFERENCIA, TRI_ID_ORIGEN and TRI_ID_DESTINO. A
        /// NULL in any of them throws InvalidCastException. Every other column falls back to "", 0,
        /// 0m or DateTime.Today. Unlike clsTomaFisica.funMake there is no catch, so a missing
        /// column throws IndexOutOfRangeException and the whole select fails.
        /// </summary>
        private static clsTransferencia funMake(SqlDataReader sdrReader)
        {
            clsTransferencia obj = new clsTransferencia();
            obj.TRI_ID = Convert.ToInt32(sdrReader["TRI_ID"]);
            obj.TRI_EMP_ID = Convert.ToInt32(sdrReader["TRI_EMP_ID"]);
            obj.TRI_PRU_ID = Convert.ToInt32(sdrReader["TRI_PRU_ID"]);
            obj.TRI_LOTE = sdrReader["TRI_LOTE"] != DBNull.Value ? Convert.ToString(sdrReader["TRI_LOTE"]) : "";
            // A NULL date becomes today's local date at midnight. After mapping, a missing
            // elaboration, expiry, creation or modification date cannot be told apart from a real
            // date of today.
            obj.TRI_FECHA_ELABORACION = sdrReader["TRI_FECHA_ELABORACION"] != DBNull.Value ? Convert.ToDateTime(sdrReader["TRI_FECHA_ELABORACION"]) : DateTime.Today;
            obj.TRI_FECHA_CADUCIDAD = sdrReader["TRI_FECHA_CADUCIDAD"] != DBNull.Value ? Convert.ToDateTime(sdrReader["TRI_FECHA_CADUCIDAD"]) : DateTime.Today;
            obj.TRI_CANTIDAD = Convert.ToInt32(sdrReader["TRI_CANTIDAD"]);
            obj.TRI_COSTO = sdrReader["TRI_COSTO"] != DBNull.Value ? Convert.ToDecimal(sdrReader["TRI_COSTO"]) : 0m;
            obj.TRI_PVF = sdrReader["TRI_PVF"] != DBNull.Value ? Convert.ToDecimal(sdrReader["TRI_PVF"]) : 0m;
            obj.TRI_MARGEN = sdrReader["TRI_MARGEN"] != DBNull.Value ? Convert.ToDecimal(sdrReader["TRI_MARGEN"]) : 0m;
            obj.TRI_ESTADO_TRANSFERENCIA = Convert.ToInt32(sdrReader["TRI_ESTADO_TRANSFERENCIA"]);
            obj.TRI_ID_ORIGEN = Convert.ToInt32(sdrReader["TRI_ID_ORIGEN"]);
            obj.TRI_ID_DESTINO = Convert.ToInt32(sdrReader["TRI_ID_DESTINO"]);
            obj.TRI_SEC_TRANSF = sdrReader["TRI_SEC_TRANSF"] != DBNull.Value ? Convert.ToString(sdrReader["TRI_SEC_TRANSF"]) : "";
            obj.TRI_USUARIO_CREA = sdrReader["TRI_USUARIO_CREA"] != DBNull.Value ? Convert.ToString(sdrReader["TRI_USUARIO_CREA"]) : "";
            obj.TRI_FECHA_CREA = sdrReader["TRI_FECHA_CREA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["TRI_FECHA_CREA"]) : DateTime.Today;
            obj.TRI_USUARIO_MODIFICA = sdrReader["TRI_USUARIO_MODIFICA"] != DBNull.Value ? Convert.ToString(sdrReader["TRI_USUARIO_MODIFICA"]) : "";
            obj.TRI_FECHA_MODIFICA = sdrReader["TRI_FECHA_MODIFICA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["TRI_FECHA_MODIFICA"]) : DateTime.Today;
            obj.PRD_DESCRIPCION = sdrReader["PRD_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_DESCRIPCION"]) : "";
            obj.RTO_DESCRIPCION = sdrReader["RTO_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["RTO_DESCRIPCION"]) : "";
            obj.TRI_ESTADO = sdrReader["TRI_ESTADO"] != DBNull.Value ? Convert.ToString(sdrReader["TRI_ESTADO"]) : "";
            // A NULL received quantity becomes 0, so "nothing received yet" and "not recorded" map
            // to the same value.
            obj.TRI_CANTIDAD_RECIBIDA = sdrReader["TRI_CANTIDAD_RECIBIDA"] != DBNull.Value ? Convert.ToInt32(sdrReader["TRI_CANTIDAD_RECIBIDA"]) :0;

            return obj;
        }
        #endregion METODOS PRIVADOS
    }
}
