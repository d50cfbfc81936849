/*
 * Reads and writes physical stock-count rows through the one stored procedure named in strSP,
 * choosing the operation by the text sent as @varSentencia. The two static selects fill an
 * SqlParameter array, read rows through SqlData.Reader and turn each row into a new instance:
 * funSelect uses funMake and funSelectTipo uses funMakeTipo. The two insert methods send the
 * instance's current property values and return the procedure's scalar result as an int. They run
 * against the connection named by Constantes.BDD_PUNTO_VENTA when no transaction is given, and
 * inside the caller's transaction otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Datos;

namespace InventarioLogica
{
    [Serializable]
    public class clsTomaFisica
    {
        #region CONSTANTES
        const string strSP = "prc_ptv_mantenimiento_tomafisica";
        #endregion CONSTANTES

        #region PROPIEDADES
        public int TFI_ID { get; set; }
        public int PRU_ID { get; set; }
        public string MAR_DESCRIPCION { get; set; }
        public string PRD_PRODUCTO { get; set; }
        public int TFI_EMP_ID { get; set; }
        public DateTime TFI_FECHA_PROCESO { get; set; }
        public string TFI_FECHA_PROCESOSTR { get; set; }
        public int TFI_STOCK_SISTEMA { get; set; }
        public int TFI_STOCK_REAL { get; set; }
        public decimal TFI_DIFERENCIA { get; set; }
        public decimal TFI_COSTO { get; set; }
        public int TFI_ESTADO { get; set; }
        public string TFI_USUARIO_CREA { get; set; }
        public DateTime TFI_FECHA_CREA { get; set; }
        public string TFI_USUARIO_MODIFICA { get; set; }
        public DateTime TFI_FECHA_MODIFICA { get; set; }
        public int TFI_BOG_ID { get; set; }
        public string PRD_TIPO_BANDEJA { get; set; }
        public string PRD_TIPO_PERCHA { get; set; }

        #endregion PROPIEDADES

        #region CONSTRUCTORES
        public clsTomaFisica()
        {
        }

        public clsTomaFisica(int TFI_ID)
        {
            this.TFI_ID = TFI_ID;
        }
        #endregion CONSTRUCTORES

        #region METODOS ESTATICOS
        public static List<clsTomaFisica> funSelect(String strSentencia, DateTime datFechaInicio, DateTime datFechaFin, int intEmpresa, int intBodega, string strUsuario, string strCodigo, int intTipoCodigo)
        {
            List<clsTomaFisica> lst = new List<clsTomaFisica>();
            SqlParameter[] arrParam = new SqlParameter[8];
            // The index starts at -1 and is raised before each assignment, so the eight parameters
            // land in slots 0 to 7. Adding a parameter without enlarging the array throws
            // IndexOutOfRangeException at the ninth assignment.
            Int32 intIndex = -1;
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varSentencia", strSentencia);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@datFechaInicio", datFechaInicio);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@datFechaFin", datFechaFin);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEmpID", intEmpresa);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intIdBog", intBodega);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varUsuarioCrea", strUsuario);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varCodigo", strCodigo);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intReal", intTipoCodigo);
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam))
            {
                while (sdrReader.Read())
                {
                    clsTomaFisica obj = funMake(sdrReader);
                    lst.Add(obj);
                }
            }
            return lst;
        }

        /// <summary>
        /// Sends only the sentence and the company. Rows go through funMakeTipo, so the returned
        /// instances carry BOG_ID in TFI_ID and BOG_DESCRIPCION in MAR_DESCRIPCION rather than
        /// count data.
        /// </summary>
        public static List<clsTomaFisica> funSelectTipo(String strSentencia, int intEmpresa)
        {
            List<clsTomaFisica> lst = new List<clsTomaFisica>();
            SqlParameter[] arrParam = new SqlParameter[2];
            Int32 intIndex = -1;
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varSentencia", strSentencia);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEmpID", intEmpresa);
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam))
            {
                while (sdrReader.Read())
                {
                    clsTomaFisica obj = funMakeTipo(sdrReader);
                    lst.Add(obj);
                }
            }
            return lst;
        }
        #endregion METODOS ESTATICOS

        #region METODOS DE INSTANCIA - SINCRONO
        public int funInsert(SqlTransaction tran)
        {
            Int32 intCodigoUnico = 0;
            SqlParameter[] arrParam = new SqlParameter[10];
            Int32 intIndex = -1;
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varSentencia", "INSERT");
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intPruID", PRU_ID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intSistema", TFI_STOCK_SISTEMA);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intReal", TFI_STOCK_REAL);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intDiferencia", TFI_DIFERENCIA);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@decCosto", TFI_COSTO);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varUsuarioCrea", TFI_USUARIO_CREA);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEmpID", TFI_EMP_ID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEstado", TFI_ESTADO);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intIdDei", TFI_ID);
            // Without a transaction the call uses the BDD_PUNTO_VENTA connection setting. With
            // one, it runs on tran, so its work belongs to the caller's transaction.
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
        /// Same ten parameters, slots and return handling as funInsert; only the sentence
        /// INSERT_LOTE differs, so a change to one parameter list usually has to be mirrored in the
        /// other.
        /// </summary>
        public int funInsertLote(SqlTransaction tran)
        {
            Int32 intCodigoUnico = 0;
            SqlParameter[] arrParam = new SqlParameter[10];
            Int32 intIndex = -1;
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varSentencia", "INSERT_LOTE");
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intPruID", PRU_ID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intSistema", TFI_STOCK_SISTEMA);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intReal", TFI_STOCK_REAL);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intDiferencia", TFI_DIFERENCIA);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@decCosto", TFI_COSTO);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@varUsuarioCrea", TFI_USUARIO_CREA);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEmpID", TFI_EMP_ID);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intEstado", TFI_ESTADO);
            intIndex = intIndex + 1;
            arrParam[intIndex] = new SqlParameter("@intIdDei", TFI_ID);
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
        /// Maps one row. Text columns holding NULL become "" and a NULL TFI_COSTO becomes 0m.
        /// TFI_STOCK_SISTEMA, TFI_STOCK_REAL and TFI_DIFERENCIA are converted without a check, so a
        /// NULL there throws InvalidCastException and aborts funSelect. TFI_ID, PRU_ID, TFI_EMP_ID,
        /// the dates and TFI_ESTADO keep their defaults.
        /// </summary>
        private static clsTomaFisica funMake(SqlDataReader sdrReader)
        {
            clsTomaFisica obj = new clsTomaFisica();
            obj.MAR_DESCRIPCION = sdrReader["MAR_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["MAR_DESCRIPCION"]) : "";
            obj.PRD_PRODUCTO = sdrReader["PRD_PRODUCTO"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_PRODUCTO"]) : "";
            obj.TFI_FECHA_PROCESOSTR = sdrReader["TFI_FECHA_PROCESOSTR"] != DBNull.Value ? Convert.ToString(sdrReader["TFI_FECHA_PROCESOSTR"]) : "";
            obj.TFI_STOCK_SISTEMA = Convert.ToInt32(sdrReader["TFI_STOCK_SISTEMA"]);
            obj.TFI_STOCK_REAL = Convert.ToInt32(sdrReader["TFI_STOCK_REAL"]);
            obj.TFI_DIFERENCIA = Convert.ToDecimal(sdrReader["TFI_DIFERENCIA"]);
            obj.TFI_COSTO = sdrReader["TFI_COSTO"] != DBNull.Value ? Convert.ToDecimal(sdrReader["TFI_COSTO"]) : 0m;
            obj.TFI_USUARIO_MODIFICA = sdrReader["TFI_USUARIO_MODIFICA"] != DBNull.Value ? Convert.ToString(sdrReader["TFI_USUARIO_MODIFICA"]) : "";
            // The reader's indexer throws IndexOutOfRangeException when the result set lacks a
            // column, so this block lets result sets without the two shelf columns still map. Both
            // properties then become a single space, unlike the "" used for NULL. If only
            // PRD_TIPO_BANDEJA is missing, the PRD_TIPO_PERCHA value already read is overwritten
            // too.
            try
            {
                obj.PRD_TIPO_PERCHA = sdrReader["PRD_TIPO_PERCHA"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_TIPO_PERCHA"]) : "";
                obj.PRD_TIPO_BANDEJA = sdrReader["PRD_TIPO_BANDEJA"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_TIPO_BANDEJA"]) : "";
            }
            catch (Exception)
            {
                obj.PRD_TIPO_PERCHA = " ";
                obj.PRD_TIPO_BANDEJA = " ";
            }
            return obj;
        }

        /// <summary>
        /// BOG_ID is converted without a check, so a NULL there throws InvalidCastException; a NULL
        /// BOG_DESCRIPCION becomes "".
        /// </summary>
        private static clsTomaFisica funMakeTipo(SqlDataReader sdrReader)
        {
            clsTomaFisica obj = new clsTomaFisica();
            obj.TFI_ID = Convert.ToInt32(sdrReader["BOG_ID"]);
            obj.MAR_DESCRIPCION = sdrReader["BOG_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["BOG_DESCRIPCION"]) : "";
            return obj;
        }
        #endregion METODOS PRIVADOS
    }
}
