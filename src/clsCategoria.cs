/*
 * Moves product category rows between a stored procedure in the point-of-sale database and
 * in-memory objects. Each query and write calls the same procedure and passes a "@varSentencia"
 * text that selects the operation; the other parameters filter by company, state, parent or id.
 * Read methods open a reader through SqlData.Reader, walk its rows and build objects with one of
 * two mappers: funMake fills every read column, and funMakeCombo fills only the id and
 * description. Writes build their parameters from the instance's properties and run through
 * SqlData.Scalar, either on a connection of its own or inside a transaction the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Datos;

namespace InventarioLogica
{
    /// <summary>
    /// The attribute lets serializers that require it accept instances and lists of categories.
    /// </summary>
    [Serializable()]
    public class clsCategoria
    {

        private const string strSP = "prc_ptv_mantenimiento_categoria";

        public int CAT_EMP_ID { get; set; }
	public int CAT_ID { get; set; }
        /// <summary>
        /// A NULL parent column is read as 0 by funMake.
        /// </summary>
        public int CAT_PADRE { get; set; }
        public string CAT_DESCRIPCION { get; set; }
        public int CAT_ORDEN { get; set; }
        public int CAT_ESTADO {get; set;}
        public string CAT_USUARIO_CREA { get; set; }
        /// <summary>
        /// When the column is NULL, funMake puts DateTime.Today here, so the value is the read date
        /// rather than a stored one. Neither write sends it.
        /// </summary>
        public DateTime CAT_FECHA_CREA { get; set; }
        /// <summary>
        /// This property and CAT_FECHA_MODIFICA are only filled by funMake, and neither funInsert
        /// nor Update sends them.
        /// </summary>
        public string CAT_USUARIO_MODIFICA { get; set; }
        public DateTime CAT_FECHA_MODIFICA { get; set; }
        
        #region constructor
        public clsCategoria()
        {
        }

        /// <summary>
        /// Only CAT_ID is set, and every other property keeps its default (0, null or
        /// DateTime.MinValue). Calling Update on such an object therefore sends those defaults.
        /// </summary>
        public clsCategoria(int CAT_ID)
        {
            this.CAT_ID = CAT_ID;
        }

        #endregion
        #region metodos

        /// <summary>
        /// Returns fully mapped rows that match a description and a company. If no row comes back,
        /// the list is empty, never null.
        /// </summary>
        public static List<clsCategoria> funSelectTodos(string strDescripcion, int intEmpresa)
        {
            List<clsCategoria> lstCategorias = new List<clsCategoria>();
            // The array length must equal the number of parameters filled in by the index steps
            // below. Adding a parameter without growing the array throws IndexOutOfRangeException.
            SqlParameter[] arrParam = new SqlParameter[3];
            int i = -1;
            i++;
            arrParam[i] = new SqlParameter("@varSentencia", "SELECT_TODOS");
            i++;
            arrParam[i] = new SqlParameter("@varDescripcion", strDescripcion);
            i++;
            arrParam[i] = new SqlParameter("@intEmpID", intEmpresa);

            // The reader is put in a using block so it is disposed even if a row fails to map
            // partway through the loop.
            SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam);
            using (sdrReader)
            {
                while (sdrReader.Read())
                {
                    clsCategoria objCategoria = funMake(sdrReader);
                    lstCategorias.Add(objCategoria);
                }
            }
            return lstCategorias;

        }

        /// <summary>
        /// The state passed in is sent as it is, so the caller decides which state value counts.
        /// Rows go through funMake, so the result set must carry all nine mapped columns.
        /// </summary>
        public static List<clsCategoria> funSelectActivos(int intEstado, int intEmpID)
        {
            List<clsCategoria> lstCategorias = new List<clsCategoria>();
            SqlParameter[] arrParam = new SqlParameter[3];
            int i = -1;
            i++;
            arrParam[i] = new SqlParameter("@varSentencia", "SELECT_ACTIVOS");
            i++;
            arrParam[i] = new SqlParameter("@intEstado", intEstado);
            i++;
            arrParam[i] = new SqlParameter("@intEmpID", intEmpID);

            SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam);
            using (sdrReader)
            {
                while (sdrReader.Read())
                {
                    clsCategoria objCategoria = funMake(sdrReader);
                    lstCategorias.Add(objCategoria);
                }
            }
            return lstCategorias;

        }

        /// <summary>
        /// Rows go through funMakeCombo, so only CAT_ID and CAT_DESCRIPCION are filled. For
        /// example, a row with parent 7 still yields CAT_PADRE 0.
        /// </summary>
        public static List<clsCategoria> funSelectTipo(int intEstado, int intEmpID)
        {
            List<clsCategoria> lstCategorias = new List<clsCategoria>();
            SqlParameter[] arrParam = new SqlParameter[3];
            int i = -1;
            i++;
            arrParam[i] = new SqlParameter("@varSentencia", "SELECT_TIPO");
            i++;
            arrParam[i] = new SqlParameter("@intEstado", intEstado);
            i++;
            arrParam[i] = new SqlParameter("@intEmpID", intEmpID);

            SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam);
            using (sdrReader)
            {
                while (sdrReader.Read())
                {
                    clsCategoria objCategoria = funMakeCombo(sdrReader);
                    lstCategorias.Add(objCategoria);
                }
            }
            return lstCategorias;

        }

        /// <summary>
        /// Takes the same parameters as funSelectTipo and differs only in the operation text. The
        /// result is again the id and description only.
        /// </summary>
        public static List<clsCategoria> funSelectHijos(int intEstado, int intEmpID)
        {
            List<clsCategoria> lstCategorias = new List<clsCategoria>();
            SqlParameter[] arrParam = new SqlParameter[3];
            int i = -1;
            i++;
            arrParam[i] = new SqlParameter("@varSentencia", "SELECT_HIJOS");
            i++;
            arrParam[i] = new SqlParameter("@intEstado", intEstado);
            i++;
            arrParam[i] = new SqlParameter("@intEmpID", intEmpID);

            SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam);
            using (sdrReader)
            {
                while (sdrReader.Read())
                {
                    clsCategoria objCategoria = funMakeCombo(sdrReader);
                    lstCategorias.Add(objCategoria);
                }
            }
            return lstCategorias;

        }

        /// <summary>
        /// Five parameters: the parent id and a description narrow the state and company filter.
        /// Results are the id and description only.
        /// </summary>
        public static List<clsCategoria> funSelectPorGrupo(int intEstado, int intEmpID, int intPadre, string strDescripcion)
        {
            List<clsCategoria> lstCategorias = new List<clsCategoria>();
            SqlParameter[] arrParam = new SqlParameter[5];
            int i = -1;
            i++;
            arrParam[i] = new SqlParameter("@varSentencia", "SELECT_POR_GRUPO");
            i++;
            arrParam[i] = new SqlParameter("@intEstado", intEstado);
            i++;
            arrParam[i] = new SqlParameter("@intEmpID", intEmpID);
            i++;
            arrParam[i] = new SqlParameter("@intPadre", intPadre);
            i++;
            arrParam[i] = new SqlParameter("@varDescripcion", strDescripcion);

            SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam);
            using (sdrReader)
            {
                while (sdrReader.Read())
                {
                    clsCategoria objCategoria = funMakeCombo(sdrReader);
                    lstCategorias.Add(objCategoria);
                }
            }
            return lstCategorias;

        }

        public static List<clsCategoria> funSelectGrupo(int intEstado, int intEmpID, int intNodo)
        {
            List<clsCategoria> lstCategorias = new List<clsCategoria>();
            SqlParameter[] arrParam = new SqlParameter[4];
            int i = -1;
            i++;
            arrParam[i] = new SqlParameter("@varSentencia", "SELEC_GRUPO");
            i++;
            arrParam[i] = new SqlParameter("@intEstado", intEstado);
            i++;
            arrParam[i] = new SqlParameter("@intEmpID", intEmpID);
            i++;
            arrParam[i] = new SqlParameter("@intID", intNodo);

            SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam);
            using (sdrReader)
            {
                while (sdrReader.Read())
                {
                    clsCategoria objCategoria = funMakeCombo(sdrReader);
                    lstCategorias.Add(objCategoria);
                }
            }
            return lstCategorias;

        }
  
        public static clsCategoria funSelectUnoByID(string strMenId, int intEmpID)
        {
            clsCategoria objCategoria = null;
            SqlParameter[] arrParam = new SqlParameter[3];
            int i = -1;
            i++;
            arrParam[i] = new SqlParameter("@varSentencia", "SELECT_UNO");
            i++;
            arrParam[i] = new SqlParameter("@intID", strMenId);
            i++;
            arrParam[i] = new SqlParameter("@intEmpID", intEmpID);

            SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam);
            using (sdrReader)
            {

                if (sdrReader.Read())
                {
                    objCategoria = funMake(sdrReader);
                }

            }

            return objCategoria;
        }

        public static List<clsCategoria> funSelectPorPadre(string strPadreId, int intEmpID)
        {
            List<clsCategoria> lstCategorias = new List<clsCategoria>();
            SqlParameter[] arrParam = new SqlParameter[3];
            int i = -1;
            i++;
            arrParam[i] = new SqlParameter("@varSentencia", "SELECT_POR_PADRE");
            i++;
            arrParam[i] = new SqlParameter("@intPadre", strPadreId);
            i++;
            arrParam[i] = new SqlParameter("@intEmpID", intEmpID);

            SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam);
            using (sdrReader)
            {

                while (sdrReader.Read())
                {
                    clsCategoria objCategoria = funMakeCombo(sdrReader);
                    lstCategorias.Add(objCategoria);
                }

            }

            return lstCategorias;
        }

        /// <summary>
        /// Takes the same parameters as funSelectPorPadre. Only the operation text differs, and
        /// rows are mapped through funMakeCombo.
        /// </summary>
        public static List<clsCategoria> funSelectPadreSuperior(string strPadreId, int intEmpID)
        {
            List<clsCategoria> lstCategorias = new List<clsCategoria>();
            SqlParameter[] arrParam = new SqlParameter[3];
            int i = -1;
            i++;
            arrParam[i] = new SqlParameter("@varSentencia", "SELECT_SUPERIOR");
            i++;
            arrParam[i] = new SqlParameter("@intPadre", strPadreId);
            i++;
            arrParam[i] = new SqlParameter("@intEmpID", intEmpID);

            SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam);
            using (sdrReader)
            {

                while (sdrReader.Read())
                {
                    clsCategoria objCategoria = funMakeCombo(sdrReader);
                    lstCategorias.Add(objCategoria);
                }

            }

            return lstCategorias;
        }

        /// <summary>
        /// The only filter is the company, so the array holds just two parameters.
        /// </summary>
        public static List<clsCategoria> funSelectPadres(int intEmpID)
        {
            List<clsCategoria> lstCategorias = new List<clsCategoria>();
            SqlParameter[] arrParam = new SqlParameter[2];
            int i = -1;
            i++;
            arrParam[i] = new SqlParameter("@varSentencia", "SELECT_PADRES");
            i++;
            arrParam[i] = new SqlParameter("@intEmpID", intEmpID);

            SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam);
            using (sdrReader)
            {

                while (sdrReader.Read())
                {
                    clsCategoria objCategoria = funMakeCombo(sdrReader);
                    lstCategorias.Add(objCategoria);
                }

            }

            return lstCategorias;
        }

        /// <summary>
        /// Reads column 0 of the first row as an integer and returns 0 when no row comes back. If
        /// that column holds NULL, Convert.ToInt32 throws instead of returning 0.
        /// </summary>
        public static int funSelectOrden(int intPadreID, int intEmpID)
        {
            int intOrden = 0;
            SqlParameter[] arrParam = new SqlParameter[3];
            int i = -1;
            i++;
            arrParam[i] = new SqlParameter("@varSentencia", "SELECT_ORDEN");
            i++;
            arrParam[i] = new SqlParameter("@intPadre", intPadreID);
            i++;
            arrParam[i] = new SqlParameter("@intEmpID", intEmpID);

            SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, arrParam);
            using (sdrReader)
            {

                // Any rows after the first are ignored.
                if (sdrReader.Read())
                {
                    intOrden = Convert.ToInt32(sdrReader[0]);
                }

            }
            return intOrden;
        }
        
	/// <summary>
	/// Sends the category's fields without an id, dates or modifying user, and returns the first
	/// value the procedure yields, converted to int. If the scalar comes back as a null reference,
	/// Convert.ToInt32 gives 0. If it comes back as DBNull, the conversion throws.
	/// </summary>
	public int funInsert(SqlTransaction tran)
        {
            int intID = 0;

            SqlParameter[] arrParam = new SqlParameter[7];
            int i = -1;
            i++;
            arrParam[i] = new SqlParameter("@varSentencia", "INSERT");
            i++;
            arrParam[i] = new SqlParameter("@intEmpID", this.CAT_EMP_ID);
            i++;
            arrParam[i] = new SqlParameter("@intPadre", this.CAT_PADRE);
            i++;
            arrParam[i] = new SqlParameter("@varDescripcion", this.CAT_DESCRIPCION);
            i++;
            arrParam[i] = new SqlParameter("@intOrden", this.CAT_ORDEN);
            i++;
            arrParam[i] = new SqlParameter("@intEstado", this.CAT_ESTADO);
            i++;
            arrParam[i] = new SqlParameter("@varUsuarioCrea", this.CAT_USUARIO_CREA);

            // With no transaction, SqlData handles the connection itself. With one, the call runs
            // on that transaction, and committing or rolling back stays with the caller.
            if (tran == null)
            {
                intID = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, arrParam));
            }
            else
            {
                intID = Convert.ToInt32(SqlData.Scalar(tran, strSP, arrParam));
            }

            return intID;
        }

	public void Update(SqlTransaction tran)
        {

            SqlParameter[] arrParam = new SqlParameter[8];
            int i = -1;
	    i++;
            arrParam[i] = new SqlParameter("@varSentencia", "UPDATE");
            i++;
            arrParam[i] = new SqlParameter("@intID", this.CAT_ID);
            i++;
            arrParam[i] = new SqlParameter("@intEmpID", this.CAT_EMP_ID);
            i++;
            arrParam[i] = new SqlParameter("@intPadre", this.CAT_PADRE);
            i++;
            arrParam[i] = new SqlParameter("@varDescripcion", this.CAT_DESCRIPCION);
            i++;
            arrParam[i] = new SqlParameter("@intOrden", this.CAT_ORDEN);
            i++;
            arrParam[i] = new SqlParameter("@intEstado", this.CAT_ESTADO);
            i++;
            // The creating user is what this update sends, under the @varUsuarioCrea name.
            // CAT_USUARIO_MODIFICA is not passed.
            arrParam[i] = new SqlParameter("@varUsuarioCrea", this.CAT_USUARIO_CREA);

            // Same split as in funInsert: the method uses its own connection when tran is null and
            // otherwise joins the caller's transaction.
            if (tran == null)
            {
                SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, arrParam);
            }
            else
            {
                SqlData.Scalar(tran, strSP, arrParam);
            }



        }

        #region utils

        /// <summary>
        /// Every named column must be present in the result set, because SqlDataReader's name
        /// indexer throws IndexOutOfRangeException for a missing one. CAT_ID alone is not checked
        /// for DBNull, so a NULL id throws.
        /// </summary>
        private static clsCategoria funMake(SqlDataReader sdrReader)
        {
            clsCategoria objCategoria = new clsCategoria();
            objCategoria.CAT_ID = Convert.ToInt32(sdrReader["CAT_ID"]);
            objCategoria.CAT_PADRE = (sdrReader["CAT_PADRE"] != DBNull.Value) ? Convert.ToInt32(sdrReader["CAT_PADRE"]) : 0;
            objCategoria.CAT_DESCRIPCION = (sdrReader["CAT_DESCRIPCION"] != DBNull.Value) ? Convert.ToString(sdrReader["CAT_DESCRIPCION"]) : "";
            objCategoria.CAT_ORDEN = (sdrReader["CAT_ORDEN"] != DBNull.Value) ? Convert.ToInt32(sdrReader["CAT_ORDEN"]) : 0;
            objCategoria.CAT_ESTADO = (sdrReader["CAT_ESTADO"] != DBNull.Value) ? Convert.ToInt32(sdrReader["CAT_ESTADO"]) : 0;
            objCategoria.CAT_USUARIO_CREA = (sdrReader["CAT_USUARIO_CREA"] != DBNull.Value) ? Convert.ToString(sdrReader["CAT_USUARIO_CREA"]) : "";
            objCategoria.CAT_FECHA_CREA = (sdrReader["CAT_FECHA_CREA"] != DBNull.Value) ? Convert.ToDateTime(sdrReader["CAT_FECHA_CREA"]) : DateTime.Today;
            objCategoria.CAT_USUARIO_MODIFICA = (sdrReader["CAT_USUARIO_MODIFICA"] != DBNull.Value) ? Convert.ToString(sdrReader["CAT_USUARIO_MODIFICA"]) : "";
            objCategoria.CAT_FECHA_MODIFICA = (sdrReader["CAT_FECHA_MODIFICA"] != DBNull.Value) ? Convert.ToDateTime(sdrReader["CAT_FECHA_MODIFICA"]) : DateTime.Today;
            return objCategoria;
        }

        /// <summary>
        /// Needs only the CAT_ID and CAT_DESCRIPCION columns, which lets the operations mapped here
        /// return smaller result sets. All other properties stay at their defaults.
        /// </summary>
        private static clsCategoria funMakeCombo(SqlDataReader sdrReader)
        {
            clsCategoria objCategoria = new clsCategoria();
            objCategoria.CAT_ID = Convert.ToInt32(sdrReader["CAT_ID"]);
            objCategoria.CAT_DESCRIPCION = (sdrReader["CAT_DESCRIPCION"] != DBNull.Value) ? Convert.ToString(sdrReader["CAT_DESCRIPCION"]) : "";
            return objCategoria;
        }
        
        #endregion
        #endregion
    }

}
