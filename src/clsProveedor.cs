/*
 * Reads supplier rows through the command named by strSP, choosing the operation with
 * @varSentencia in the same way the product class does. funSelectTipo is the only public query,
 * and it builds each result with funMakeCombo. Callers therefore get only PRV_ID and
 * PRV_RAZONSOCIAL, while funMake can fill every property from a fuller row.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace InventarioLogica
{
    /// <summary>
    /// Serializable like clsProducto; it holds only row values, with no connection state.
    /// </summary>
    [Serializable]
    public class clsProveedor
    {
        #region VARIABLES

        /// <summary>
        /// One command name serves every supplier operation; the sentence parameter selects what
        /// runs.
        /// </summary>
        const string strSP = "prc_gen_mantenimiento_proveedor";

        /// <summary>
        /// Neither builder nor either constructor sets this, so it stays 0 unless a caller assigns
        /// it.
        /// </summary>
        public int PRV_EMRESA_ID { get; set; }
        public int PRV_ID{ get; set; }
        public string PRV_CODIGO{ get; set; }
        public string PRV_IDENTIFICACION{ get; set; }
        public string PRV_RAZONSOCIAL{ get; set; }
        public int PRV_ESTADO{ get; set; }
        public string PRV_USUARIO_CREA { get; set; }
        public DateTime PRV_FECHA_CREA { get; set; }
        public string PRV_USUARIO_MODIFICA { get; set; }
        public DateTime PRV_FECHA_MODIFICA { get; set; }
        #endregion VARIABLES

        public clsProveedor()
        {
        }

        //Consulta por codigo

        public clsProveedor(int PRV_ID)
        {
            this.PRV_ID = PRV_ID;
        }

        /// <summary>
        /// The _MOD arguments feed the _MODIFICA properties; PRV_EMRESA_ID is left at 0.
        /// </summary>
        public clsProveedor(int PRV_ID, string PRV_CODIGO, string PRV_IDENTIFICACION, string PRV_RAZONSOCIAL, int PRV_ESTADO, string PRV_USUARIO_CREA, DateTime PRV_FECHA_CREA, string PRV_USUARIO_MOD, DateTime PRV_FECHA_MOD)
        {
            this.PRV_ID = PRV_ID;
            this.PRV_CODIGO = PRV_CODIGO;
            this.PRV_IDENTIFICACION = PRV_IDENTIFICACION;
            this.PRV_RAZONSOCIAL = PRV_RAZONSOCIAL;
            this.PRV_ESTADO = PRV_ESTADO;
            this.PRV_USUARIO_CREA = PRV_USUARIO_CREA;
            this.PRV_FECHA_CREA = PRV_FECHA_CREA;
            this.PRV_USUARIO_MODIFICA = PRV_USUARIO_MOD;
            this.PRV_FECHA_MODIFICA = PRV_FECHA_MOD;
        }

        #region FUNCIONES

        /// <summary>
        /// Sends only the sentence and the state filter, with no company parameter. Each row
        /// becomes an object through funMakeCombo, and an empty result gives an empty list.
        /// </summary>
        public static List<clsProveedor> funSelectTipo(int intEstado)
        {
            List<clsProveedor> LISTA = new List<clsProveedor>();
            SqlParameter[] parametros = new SqlParameter[2];
            int i = -1;
            i++; parametros[i] = new SqlParameter("@varSentencia", "SELECT_TIPO");
            i++; parametros[i] = new SqlParameter("@intEstado", intEstado);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, parametros))
            {
                while (sdrReader.Read())
                {
                    clsProveedor tipo = funMakeCombo(sdrReader);
                    LISTA.Add(tipo);
                }
            }
            return LISTA;
        }
        #endregion FUNCIONES

        /// <summary>
        /// Full builder: PRV_ID is read without a DBNull check, so a null id throws
        /// InvalidCastException; other null columns fall back to "", 0 or DateTime.Today.
        /// </summary>
        private static clsProveedor funMake(SqlDataReader sdrReader)
        {
            clsProveedor tipo = new clsProveedor();
            tipo.PRV_ID = Convert.ToInt32(sdrReader["PRV_ID"]);
            tipo.PRV_CODIGO = sdrReader["PRV_CODIGO"] != DBNull.Value ? Convert.ToString(sdrReader["PRV_CODIGO"]) : "";
            tipo.PRV_IDENTIFICACION = sdrReader["PRV_IDENTIFICACION"] != DBNull.Value ? Convert.ToString(sdrReader["PRV_IDENTIFICACION"]) : "";
            tipo.PRV_RAZONSOCIAL = sdrReader["PRV_RAZONSOCIAL"] != DBNull.Value ? Convert.ToString(sdrReader["PRV_RAZONSOCIAL"]) : "";
            tipo.PRV_ESTADO = sdrReader["PRV_ESTADO"] != DBNull.Value ? Convert.ToInt32(sdrReader["PRV_ESTADO"]) : 0;
            tipo.PRV_USUARIO_CREA = sdrReader["PRV_USUARIO_CREA"] != DBNull.Value ? Convert.ToString(sdrReader["PRV_USUARIO_CREA"]) : "";
            tipo.PRV_FECHA_CREA = sdrReader["PRV_FECHA_CREA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["PRV_FECHA_CREA"]) : DateTime.Today;
            tipo.PRV_USUARIO_MODIFICA = sdrReader["PRV_USUARIO_MODIFICA"] != DBNull.Value ? Convert.ToString(sdrReader["PRV_USUARIO_MODIFICA"]) : "";
            tipo.PRV_FECHA_MODIFICA = sdrReader["PRV_FECHA_MODIFICA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["PRV_FECHA_MODIFICA"]) : DateTime.Today;
            return tipo;
        }

        /// <summary>
        /// Fills only PRV_ID and PRV_RAZONSOCIAL, using an empty string for a null name; every
        /// other property keeps its default.
        /// </summary>
        private static clsProveedor funMakeCombo(SqlDataReader sdrReader)
        {
            clsProveedor tipo = new clsProveedor();
            tipo.PRV_ID = Convert.ToInt32(sdrReader["PRV_ID"]);
            tipo.PRV_RAZONSOCIAL = sdrReader["PRV_RAZONSOCIAL"] != DBNull.Value ? Convert.ToString(sdrReader["PRV_RAZONSOCIAL"]) : "";
            return tipo;
        }

    }

}
