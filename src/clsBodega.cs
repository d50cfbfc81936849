/*
 * Models a warehouse row and reads and writes it through one stored procedure, selecting each
 * operation by the @varSentencia name. Static query methods send a sentence plus filters and read
 * the result with a SqlDataReader. They turn each row into a clsBodega, either fully with funMake
 * or with only id and description through funMakeCombo. The instance methods funInsert and
 * funUpdate send the object's own properties, either on the default connection or inside a
 * caller's transaction. Rows read back never fill BOG_EMP_ID, so it must be assigned before an
 * object obtained from a query is saved.
 */
using System;
using System.Collections.Generic;

using System.Data.SqlClient;

namespace InventarioLogica
{
    /// <summary>
    /// With this attribute, serializers that honour it can copy an instance's state, which consists
    /// of the backing fields of its public auto-properties.
    /// </summary>
    [Serializable]
    public class clsBodega
    {
        #region Atributos
        /// <summary>
        /// Every query, insert and update in the class goes through this procedure, and the
        /// sentence parameter decides which branch runs.
        /// </summary>
        private const string strSP = "prc_ptv_mantenimiento_bodega";

        /// <summary>
        /// Company id, sent by funInsert and funUpdate and used as a filter by the queries. Neither
        /// constructor nor funMake sets it, so it stays 0 unless assigned.
        /// </summary>
        public int BOG_EMP_ID { get; set; }
        public int BOG_ID { get; set; }
        public string BOG_DESCRIPCION { get; set; }
        public string BOG_UBICACION { get; set; }
        public string BOG_TIPO_BODEGA { get; set; }
        public int BOG_ESTADO { get; set; }
        public string BOG_USUARIO_CREA { get; set; }
        /// <summary>
        /// When the column is NULL, funMake substitutes DateTime.Today for both date properties.
        /// Objects built by funMakeCombo keep DateTime.MinValue.
        /// </summary>
        public DateTime BOG_FECHA_CREA { get; set; }
        public string BOG_USUARIO_MODIFICA { get; set; }
        public DateTime BOG_FECHA_MODIFICA { get; set; }
        public int BOG_FLAG_VENTA { get; set; }
        #endregion

        #region Metodos del Objeto
        /// <summary>
        /// Used by funMake and funMakeCombo, which assign the properties afterwards.
        /// </summary>
        public clsBodega()
        { }
        /// <summary>
        /// Sets only the id; every other property keeps its default.
        /// </summary>
        public clsBodega(int BOG_ID)
        {
            this.BOG_ID = BOG_ID;            
        }
        /// <summary>
        /// Sets every property except BOG_EMP_ID. BOG_USUARIO_MOD and BOG_FECHA_MOD are stored in
        /// the MODIFICA properties.
        /// </summary>
        public clsBodega(int BOG_ID
                        , string BOG_TIPO_BODEGA
                        , string BOG_DESCRIPCION
                        , string BOG_UBICACION
                        , int BOG_ESTADO
                        , string BOG_USUARIO_CREA
                        , DateTime BOG_FECHA_CREA
                        , string BOG_USUARIO_MOD
                        , DateTime BOG_FECHA_MOD
                        , int BOG_FLAG_VENTA)
        {
            this.BOG_ID = BOG_ID;
            this.BOG_TIPO_BODEGA = BOG_TIPO_BODEGA;
            this.BOG_DESCRIPCION = BOG_DESCRIPCION;
            this.BOG_UBICACION = BOG_UBICACION;
            this.BOG_ESTADO = BOG_ESTADO;
            this.BOG_USUARIO_CREA = BOG_USUARIO_CREA;
            this.BOG_FECHA_CREA = BOG_FECHA_CREA;
            this.BOG_USUARIO_MODIFICA = BOG_USUARIO_MOD;
            this.BOG_FECHA_MODIFICA = BOG_FECHA_MOD;            
            this.BOG_FLAG_VENTA = BOG_FLAG_VENTA;
        }
        #endregion

        #region Funciones SELECT

        #region funSelectActivos
        /// <summary>
        /// Returns every row the SELECT_ACTIVOS branch yields for the given state and company, each
        /// fully built by funMake. When nothing matches, the result is an empty list, never null.
        /// </summary>
        public static List<clsBodega> funSelectActivos(int intEstado, int intEmpID)
        {
            List<clsBodega> Lista = new List<clsBodega>();
            SqlParameter[] paParameters = new SqlParameter[3];
            int i = -1;

            i++; paParameters[i] = new SqlParameter("@varSentencia", "SELECT_ACTIVOS");
            i++; paParameters[i] = new SqlParameter("@intEstado", intEstado);
            i++; paParameters[i] = new SqlParameter("@intEmpID", intEmpID);

            // The using block disposes the reader when the loop ends or throws, so all rows are
            // copied into the list before the method returns.
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, paParameters))
            {
                while (sdrReader.Read())
                {
                    clsBodega c = funMake(sdrReader);
                    Lista.Add(c);
                }
            }
            return Lista;
        }
        #endregion

        #region funSelectTipo
        /// <summary>
        /// Takes the same filters as funSelectActivos but sends SELECT_TIPO and builds rows with
        /// funMakeCombo, so only BOG_ID and BOG_DESCRIPCION are filled.
        /// </summary>
        public static List<clsBodega> funSelectTipo(int intEstado, int intEmpID)
        {
            List<clsBodega> Lista = new List<clsBodega>();
            SqlParameter[] paParameters = new SqlParameter[3];
            int i = -1;

            i++; paParameters[i] = new SqlParameter("@varSentencia", "SELECT_TIPO");
            i++; paParameters[i] = new SqlParameter("@intEstado", intEstado);
            i++; paParameters[i] = new SqlParameter("@intEmpID", intEmpID);

            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, paParameters))
            {
                while (sdrReader.Read())
                {
                    clsBodega c = funMakeCombo(sdrReader);
                    Lista.Add(c);
                }
            }
            return Lista;
        }
        #endregion

        #region funSelectTodos
        public static List<clsBodega> funSelectTodos(string strCodigo, int intEmpID)
        {
            List<clsBodega> Lista = new List<clsBodega>();
            SqlParameter[] paParameters = new SqlParameter[3];
            int i = -1;

            i++; paParameters[i] = new SqlParameter("@varSentencia", "SELECT_TODOS");
            i++; paParameters[i] = new SqlParameter("@varTipoUbicacion", strCodigo);
            i++; paParameters[i] = new SqlParameter("@intEmpID", intEmpID);

            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, paParameters))
            {
                while (sdrReader.Read())
                {
                    clsBodega c = funMakeCombo(sdrReader);
                    Lista.Add(c);
                }
            }
            return Lista;
        }
        #endregion

        #region funSelectTodosMan
        public static List<clsBodega> funSelectTodosMan(string strCodigo, int intEmpID)
        {
            List<clsBodega> Lista = new List<clsBodega>();
            SqlParameter[] paParameters = new SqlParameter[3];
            int i = -1;

            i++; paParameters[i] = new SqlParameter("@varSentencia", "SELECT_TODOS");
            i++; paParameters[i] = new SqlParameter("@varUbicacion", strCodigo);
            i++; paParameters[i] = new SqlParameter("@intEmpID", intEmpID);

            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, paParameters))
            {
                while (sdrReader.Read())
                {
                    clsBodega c = funMake(sdrReader);
                    Lista.Add(c);
                }
            }
            return Lista;
        }
        #endregion

        #region funSelectDesc
        /// <summary>
        /// Searches by description under SELECT_DESC and returns id-and-description objects.
        /// </summary>
        public static List<clsBodega> funSelectDesc(string strDesc, int intEmpID)
        {
            List<clsBodega> Lista = new List<clsBodega>();
            SqlParameter[] paParameters = new SqlParameter[3];
            int i = -1;

            i++; paParameters[i] = new SqlParameter("@varSentencia", "SELECT_DESC");
            i++; paParameters[i] = new SqlParameter("@varDescripcion", strDesc);
            i++; paParameters[i] = new SqlParameter("@intEmpID", intEmpID);

            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, paParameters))
            {
                while (sdrReader.Read())
                {
                    clsBodega c = funMakeCombo(sdrReader);
                    Lista.Add(c);
                }
            }
            return Lista;
        }
        #endregion

        #region funSelectDescMan
        /// <summary>
        /// Searches by description under SELECT_DESC_MAN and returns fully built objects, so that
        /// result set must carry all the columns funMake reads.
        /// </summary>
        public static List<clsBodega> funSelectDescMan(string strDesc, int intEmpID)
        {
            List<clsBodega> Lista = new List<clsBodega>();
            SqlParameter[] paParameters = new SqlParameter[3];
            int i = -1;

            i++; paParameters[i] = new SqlParameter("@varSentencia", "SELECT_DESC_MAN");
            i++; paParameters[i] = new SqlParameter("@varDescripcion", strDesc);
            i++; paParameters[i] = new SqlParameter("@intEmpID", intEmpID);

            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, paParameters))
            {
                while (sdrReader.Read())
                {
                    clsBodega c = funMake(sdrReader);
                    Lista.Add(c);
                }
            }
            return Lista;
        }
        #endregion

        #region funSelectParam
        /// <summary>
        /// Sends description, location, type, state and company together under SELECT_PARAM and
        /// builds full objects. The array lists type before location, the reverse of the argument
        /// order, and each value is tied to its parameter by name.
        /// </summary>
        public static List<clsBodega> funSelectParam(string strDesc
                                                    , string strUbicacion
                                                    , string strTipo
                                                    , int intEstado
                                                    , int intEmpID)
        {
            List<clsBodega> Lista = new List<clsBodega>();
            SqlParameter[] paParameters = new SqlParameter[6];
            int i = -1;

            i++; paParameters[i] = new SqlParameter("@varSentencia", "SELECT_PARAM");
            i++; paParameters[i] = new SqlParameter("@varDescripcion", strDesc);
            i++; paParameters[i] = new SqlParameter("@varTipoBodega", strTipo);
            i++; paParameters[i] = new SqlParameter("@varUbicacion", strUbicacion);
            i++; paParameters[i] = new SqlParameter("@intEstado", intEstado);
            i++; paParameters[i] = new SqlParameter("@intEmpID", intEmpID);

            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, paParameters))
            {
                while (sdrReader.Read())
                {
                    clsBodega c = funMake(sdrReader);
                    Lista.Add(c);
                }
            }
            return Lista;
        }
        #endregion

        #region funSelectUnoCombo
        /// <summary>
        /// Looks up a single id but returns a list of id-and-description objects, which is empty
        /// when the id is not found.
        /// </summary>
        public static List<clsBodega> funSelectUnoCombo(int intId, int intEmpID)
        {
            List<clsBodega> Lista = new List<clsBodega>();

            SqlParameter[] paParameters = new SqlParameter[3];
            int i = -1;

            i++; paParameters[i] = new SqlParameter("@varSentencia", "SELECT_UN_COMBO");
            i++; paParameters[i] = new SqlParameter("@intID", intId);
            i++; paParameters[i] = new SqlParameter("@intEmpID", intEmpID);

            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, paParameters))
            {
                while (sdrReader.Read())
                {
                    clsBodega c = funMakeCombo(sdrReader);
                    Lista.Add(c);
                }
            }

            return Lista;
        }
        #endregion

        #region funSelectUno
        /// <summary>
        /// Returns one fully built object, or null when SELECT_UNO yields no row, so callers must
        /// check for null.
        /// </summary>
        public static clsBodega funSelectUno(int intId, int intEmpID)
        {
            clsBodega c = null;

            SqlParameter[] paParameters = new SqlParameter[3];
            int i = -1;

            i++; paParameters[i] = new SqlParameter("@varSentencia", "SELECT_UNO");
            i++; paParameters[i] = new SqlParameter("@intID", intId);
            i++; paParameters[i] = new SqlParameter("@intEmpID", intEmpID);

            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, paParameters))
            {
                // Reads only the first row; any further rows are discarded when the reader is
                // disposed.
                if (sdrReader.Read())
                {
                    c = funMake(sdrReader);
                }
            }

            return c;
        }
        #endregion

        #endregion

        #region Funciones INSERT

        #region funInsert
        /// <summary>
        /// Inserta un registro en la base
        /// </summary>
        /// <param name="tran">
        /// Transaccion existente en la que se registra la operacion; en caso de ser null se usa la conexion por defecto
        /// </param>
        /// <returns>int el nuevo id generado</returns>
        public int funInsert(SqlTransaction tran)
        {
            int intIdentity = 0;

            // BOG_ID and the date and modification properties are not sent, so their values are
            // ignored here. The procedure's scalar is returned as the id, but it is not written
            // back into BOG_ID, so the caller must assign it to keep using this object.
            SqlParameter[] paParameters = new SqlParameter[8];
            int i = -1;

            i++; paParameters[i] = new SqlParameter("@varSentencia", "INSERT");
            i++; paParameters[i] = new SqlParameter("@intEmpID", BOG_EMP_ID);
            i++; paParameters[i] = new SqlParameter("@varTipoBodega", BOG_TIPO_BODEGA);
            i++; paParameters[i] = new SqlParameter("@varDescripcion", BOG_DESCRIPCION);
            i++; paParameters[i] = new SqlParameter("@varUbicacion", BOG_UBICACION);
            i++; paParameters[i] = new SqlParameter("@intEstado", BOG_ESTADO);
            i++; paParameters[i] = new SqlParameter("@varUsuarioCrea", BOG_USUARIO_CREA);
            i++; paParameters[i] = new SqlParameter("@intFlagVenta", BOG_FLAG_VENTA);

            if (tran == null)
            {
                intIdentity = Convert.ToInt32(Datos.SqlData.Scalar(Datos.Constantes.BDD_PUNTO_VENTA, strSP, paParameters));
            }
            else
            {
                intIdentity = Convert.ToInt32(Datos.SqlData.Scalar(tran, strSP, paParameters));
            }
            return intIdentity;
        }
        #endregion

        #endregion

        #region Funciones UPDATE

        #region funUpdate
        public void funUpdate(SqlTransaction tran)
        {
            SqlParameter[] paParameters = new SqlParameter[9];
            int i = -1;

            i++; paParameters[i] = new SqlParameter("@varSentencia", "UPDATE");
            i++; paParameters[i] = new SqlParameter("@intID", BOG_ID);
            i++; paParameters[i] = new SqlParameter("@intEmpID", BOG_EMP_ID);
            i++; paParameters[i] = new SqlParameter("@varTipoBodega", BOG_TIPO_BODEGA);
            i++; paParameters[i] = new SqlParameter("@varDescripcion", BOG_DESCRIPCION);
            i++; paParameters[i] = new SqlParameter("@varUbicacion", BOG_UBICACION);
            i++; paParameters[i] = new SqlParameter("@intEstado", BOG_ESTADO);
            i++; paParameters[i] = new SqlParameter("@varUsuarioCrea", BOG_USUARIO_CREA);
            i++; paParameters[i] = new SqlParameter("@intFlagVenta", BOG_FLAG_VENTA);

            if (tran == null)
            {
                Datos.SqlData.Scalar(Datos.Constantes.BDD_PUNTO_VENTA, strSP, paParameters);
            }
            else
            {
                Datos.SqlData.Scalar(tran, strSP, paParameters);
            }
        }
        #endregion

        #endregion

        #region Funciones AUXILIARES
        #region funMake
        /// <summary>
        /// Builds a full object from the reader's current row, so the reader must already be
        /// positioned by Read(). NULL columns become an empty string, 0 or DateTime.Today. BOG_ID
        /// has no NULL check, so a NULL id throws InvalidCastException.
        /// </summary>
        private static clsBodega funMake(SqlDataReader sdrReader)
        {

            clsBodega c = new clsBodega();

            c.BOG_ID = Convert.ToInt32(sdrReader["BOG_ID"]);
            // Only this string is trimmed, so trailing spaces in the column are removed before the
            // value reaches callers or is sent back by funInsert or funUpdate. A NULL becomes an
            // empty string through Convert.ToString.
            c.BOG_TIPO_BODEGA = Convert.ToString(sdrReader["BOG_TIPO_BODEGA"]).Trim();
            c.BOG_DESCRIPCION = sdrReader["BOG_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["BOG_DESCRIPCION"]) : "";
            c.BOG_UBICACION = sdrReader["BOG_UBICACION"] != DBNull.Value ? Convert.ToString(sdrReader["BOG_UBICACION"]) : "";
            c.BOG_ESTADO = sdrReader["BOG_ESTADO"] != DBNull.Value ? Convert.ToInt32(sdrReader["BOG_ESTADO"]) : 0;
            c.BOG_USUARIO_CREA = sdrReader["BOG_USUARIO_CREA"] != DBNull.Value ? Convert.ToString(sdrReader["BOG_USUARIO_CREA"]) : "";
            c.BOG_FECHA_CREA = sdrReader["BOG_FECHA_CREA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["BOG_FECHA_CREA"]) : DateTime.Today;
            c.BOG_USUARIO_MODIFICA = sdrReader["BOG_USUARIO_MODIFICA"] != DBNull.Value ? Convert.ToString(sdrReader["BOG_USUARIO_MODIFICA"]) : "";
            c.BOG_FECHA_MODIFICA = sdrReader["BOG_FECHA_MODIFICA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["BOG_FECHA_MODIFICA"]) : DateTime.Today;
            c.BOG_FLAG_VENTA = sdrReader["BOG_FLAG_VENTA"] != DBNull.Value ? Convert.ToInt32(sdrReader["BOG_FLAG_VENTA"]) : 0;

            return c;
        }
        #endregion
        #region funMakeCombo
        /// <summary>
        /// Reads only BOG_ID and BOG_DESCRIPCION, so the sentences that use it may return just
        /// those columns. All other properties keep null, 0 or DateTime.MinValue, and calling
        /// funUpdate on such an object sends those defaults.
        /// </summary>
        private static clsBodega funMakeCombo(SqlDataReader sdrReader)
        {

            clsBodega c = new clsBodega();

            c.BOG_ID = Convert.ToInt32(sdrReader["BOG_ID"]);
            c.BOG_DESCRIPCION = sdrReader["BOG_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["BOG_DESCRIPCION"]) : "";

            return c;
        }
        #endregion
        #endregion

        #region Funciones GENERALES
        #endregion
    }    
}
