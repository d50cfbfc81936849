/*
 * Maps unit-of-measure rows from one stored procedure into clsUMedida objects. Each static select
 * fills a SqlParameter array whose @varSentencia value picks the procedure's branch, then opens a
 * reader through SqlData.Reader and turns each row into an object with funMakeCombo. funMake maps
 * every column and substitutes defaults for nulls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Datos;

namespace InventarioLogica
{
    [Serializable]
    public class clsUMedida
    {
        private const string strSP = "prc_ptv_mantenimiento_u_medida";

        /*Propiedades de la tabla*/
        public Int32 UDM_EMP_ID { get; set; }
        public Int32 UDM_ID { get; set; }
        public String UDM_DESCRIPCION { get; set; }
        public Int32 UDM_ESTADO { get; set; }
        public String UDM_USUARIO_CREA { get; set; }
        public DateTime UDM_FECHA_CREA { get; set; }
        public String UDM_USUARIO_MODIFICA { get; set; }
        public DateTime UDM_FECHA_MODIFICA { get; set; }


        public clsUMedida() { }
        public clsUMedida(int UDM_ID)
        {
            this.UDM_ID = UDM_ID;
        }
        /// <summary>
        /// UDM_EMP_ID is not a parameter here, so it stays 0 unless set afterwards.
        /// </summary>
        public clsUMedida( int UDM_ID, String UDM_DESCRIPCION, int UDM_ESTADO,
            String UDM_USUARIO_CREA, DateTime UDM_FECHA_CREA, String UDM_USUARIO_MOD, DateTime UDM_FECHA_MOD )
        {
            this.UDM_ID = UDM_ID;
            this.UDM_DESCRIPCION = UDM_DESCRIPCION;
            this.UDM_ESTADO = UDM_ESTADO;
            this.UDM_USUARIO_CREA = UDM_USUARIO_CREA;
            this.UDM_FECHA_CREA = UDM_FECHA_CREA;
            this.UDM_USUARIO_MODIFICA = UDM_USUARIO_MOD;
            this.UDM_FECHA_MODIFICA = UDM_FECHA_MOD;
        }

        /// <summary>
        /// Each returned item carries only UDM_ID and UDM_DESCRIPTION. With no matching rows the
        /// list is empty, not null.
        /// </summary>
        public static List<clsUMedida> funSelectTipo(int intEstado, int intEmpID)
        {
            List<clsUMedida> lstUMedida = new List<clsUMedida>();
            SqlParameter[] ParCol = new SqlParameter[3];

            // The counter starts at -1 and is incremented before each assignment, so the three
            // parameters fill slots 0 to 2. Adding a parameter needs a larger array, or the
            // assignment throws IndexOutOfRangeException.
            int intContador = -1;
            intContador++; ParCol[intContador] = new SqlParameter("@varSentencia", "SELECT_TIPO");
            intContador++; ParCol[intContador] = new SqlParameter("@intEstado", intEstado);
            intContador++; ParCol[intContador] = new SqlParameter("@intEmpID", intEmpID);

            // The reader is disposed when the block ends, so the list must be fully built inside
            // it.
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, ParCol))
            {
                while (sdrReader.Read())
                {
                    clsUMedida objTipo = clsUMedida.funMakeCombo(sdrReader);
                    lstUMedida.Add(objTipo);
                }
            }
            return lstUMedida;
        }

        public static List<clsUMedida> funSelectPorProducto(int intEstado, int intIDProducto, int intEmpID)
        {
            List<clsUMedida> lstUMedida = new List<clsUMedida>();
            SqlParameter[] ParCol = new SqlParameter[4];

            int intContador = -1;
            intContador++; ParCol[intContador] = new SqlParameter("@varSentencia", "SELECT_POR_PRODUCTO");
            intContador++; ParCol[intContador] = new SqlParameter("@intEstado", intEstado);
            // The product id is passed under the generic @intID name.
            intContador++; ParCol[intContador] = new SqlParameter("@intID", intIDProducto);
            intContador++; ParCol[intContador] = new SqlParameter("@intEmpID", intEmpID);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, ParCol))
            {
                while (sdrReader.Read())
                {
                    clsUMedida objTipo = clsUMedida.funMakeCombo(sdrReader);
                    lstUMedida.Add(objTipo);
                }
            }
            return lstUMedida;
        }

        /// <summary>
        /// Null text columns become "", a null state becomes 0 and null dates become
        /// DateTime.Today. UDM_ID has no null check, so a DBNull there makes Convert.ToInt32 throw.
        /// UDM_EMP_ID is never read and keeps 0.
        /// </summary>
        private static clsUMedida funMake(SqlDataReader sdrReader)
        {
            clsUMedida objUMedida = new clsUMedida();

            objUMedida.UDM_ID = Convert.ToInt32(sdrReader["UDM_ID"]);
            objUMedida.UDM_DESCRIPCION = sdrReader["UDM_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["UDM_DESCRIPCION"]) : "";
            objUMedida.UDM_ESTADO = sdrReader["UDM_ESTADO"] != DBNull.Value ? Convert.ToInt32(sdrReader["UDM_ESTADO"]) : 0;
            objUMedida.UDM_USUARIO_CREA = sdrReader["UDM_USUARIO_CREA"] != DBNull.Value ? Convert.ToString(sdrReader["UDM_USUARIO_CREA"]) : "";
            objUMedida.UDM_FECHA_CREA = sdrReader["UDM_FECHA_CREA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["UDM_FECHA_CREA"]) : DateTime.Today;
            objUMedida.UDM_USUARIO_MODIFICA = sdrReader["UDM_USUARIO_MODIFICA"] != DBNull.Value ? Convert.ToString(sdrReader["UDM_USUARIO_MODIFICA"]) : "";
            objUMedida.UDM_FECHA_MODIFICA = sdrReader["UDM_FECHA_MODIFICA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["UDM_FECHA_MODIFICA"]) : DateTime.Today;

            return objUMedida;
        }

        /// <summary>
        /// Only the ID and description are read. The other properties keep their defaults: null
        /// strings, 0 and DateTime.MinValue. Because of this, items from the selects do not carry
        /// audit data.
        /// </summary>
        private static clsUMedida funMakeCombo(SqlDataReader sdrReader)
        {
            clsUMedida objUMedida = new clsUMedida();

            objUMedida.UDM_ID = Convert.ToInt32(sdrReader["UDM_ID"]);
            objUMedida.UDM_DESCRIPCION = sdrReader["UDM_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["UDM_DESCRIPCION"]) : "";

            return objUMedida;
        }
    }
}
