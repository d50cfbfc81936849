/*
 * Maps brand rows from a point-of-sale database to clsMarca objects and writes them back, sending
 * every call through the single stored procedure in strSP with an @varSentencia value that picks
 * the operation. The static selectors build a named parameter array, open a reader through
 * Datos.SqlData.Reader and turn each row into an object. funMake fills all mapped fields, while
 * funMakeCombo fills only the ID and description. funInsert and funUpdate send the instance's own
 * properties and run either on their own or inside a caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace InventarioLogica 
{
    /// <summary>
    /// Objects filled by funMakeCombo carry only MAR_ID and MAR_DESCRIPCION; their other properties
    /// keep the type defaults: null strings, zero numbers and DateTime.MinValue dates.
    /// </summary>
    [Serializable]
    public class clsMarca
    {
        private const string strSP = "prc_ptv_mantenimiento_marca";
        public int MAR_EMP_ID { get; set; }
        public int MAR_ID { get; set; }
        public string MAR_CODIGO { get; set; }
        public string MAR_DESCRIPCION { get; set; }
        public string MAR_SIGLA { get; set; }
        public int MAR_ESTADO { get; set; }
        public string MAR_USUARIO_CREA { get; set; }
        public DateTime MAR_FECHA_CREA { get; set; }
        public string MAR_USUARIO_MODIFICA { get; set; }
        public DateTime MAR_FECHA_MODIFICA { get; set; }
        public int MAR_DIAS_DEVOLUCION { get; set; }
        /// <summary>
        /// Left null when the row set lacks this column, because funMake swallows the lookup
        /// failure; the ten-value constructor does not set it either.
        /// </summary>
        public string MAR_CODIGO_SAP { get; set; }

        public clsMarca() { }

        public clsMarca(int MAR_ID)
        {
            this.MAR_ID = MAR_ID;
        }

        /// <summary>
        /// Does not set MAR_EMP_ID or MAR_CODIGO_SAP, so callers that write the object with
        /// funInsert or funUpdate must assign those separately. The MAR_USUARIO_MOD and
        /// MAR_FECHA_MOD arguments go to the MODIFICA properties.
        /// </summary>
        public clsMarca(int MAR_ID, string MAR_CODIGO, string MAR_DESCRIPCION, string MAR_SIGLA, int MAR_ESTADO, string MAR_USUARIO_CREA, DateTime MAR_FECHA_CREA, string MAR_USUARIO_MOD, DateTime MAR_FECHA_MOD, int MAR_DIAS_DEVOLUCION)
        {
            this.MAR_ID = MAR_ID;
            this.MAR_CODIGO = MAR_CODIGO;
            this.MAR_DESCRIPCION = MAR_DESCRIPCION;
            this.MAR_SIGLA = MAR_SIGLA;
            this.MAR_ESTADO = MAR_ESTADO;
            this.MAR_USUARIO_CREA = MAR_USUARIO_CREA;
            this.MAR_FECHA_CREA = MAR_FECHA_CREA;
            this.MAR_USUARIO_MODIFICA = MAR_USUARIO_MOD;
            this.MAR_FECHA_MODIFICA = MAR_FECHA_MOD;
            this.MAR_DIAS_DEVOLUCION = MAR_DIAS_DEVOLUCION;
        }

        /// <summary>
        /// Returns every row the SELECT_ACTIVOS operation yields for the given state and company,
        /// each fully mapped by funMake; the result is an empty list, not null, when no row comes
        /// back.
        /// </summary>
        public static List<clsMarca> funSelectActivos(int intEstado, int intEmpID)
        {
            List<clsMarca> lisMarca = new List<clsMarca>();

            SqlParameter[] objParametros = new SqlParameter[3];
            // The index starts at -1 and is incremented before each slot, so the three parameters
            // land in slots 0, 1 and 2. Adding a parameter requires enlarging the array, or the
            // extra assignment throws IndexOutOfRangeException.
            int i = -1;
            i++;
            objParametros[i] = new SqlParameter("@varSentencia", "SELECT_ACTIVOS");
            i++;
            objParametros[i] = new SqlParameter("@intEstado", intEstado);
            i++;
            objParametros[i] = new SqlParameter("@intEmpID", intEmpID);
            // The using block disposes the reader once the loop finishes or an exception escapes,
            // so reading has ended before the list is returned.
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, objParametros))
            {
                while (sdrReader.Read())
                {
                    clsMarca objMarca = funMake(sdrReader);
                    lisMarca.Add(objMarca);
                }
            }
            return lisMarca;
        }

        /// <summary>
        /// Takes the same inputs as funSelectActivos but asks for SELECT_TIPO and maps with
        /// funMakeCombo, so each item carries only MAR_ID and MAR_DESCRIPCION.
        /// </summary>
        public static List<clsMarca> funSelectTipo(int intEstado, int intEmpID)
        {
            List<clsMarca> lisMarca = new List<clsMarca>();

            SqlParameter[] objParametros = new SqlParameter[3];
            int i = -1;
            i++;
            objParametros[i] = new SqlParameter("@varSentencia", "SELECT_TIPO");
            i++;
            objParametros[i] = new SqlParameter("@intEstado", intEstado);
            i++;
            objParametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, objParametros))
            {
                while (sdrReader.Read())
                {
                    clsMarca objMarca = funMakeCombo(sdrReader);
                    lisMarca.Add(objMarca);
                }
            }
            return lisMarca;
        }

        /// <summary>
        /// Sends SELECT_TODOS filtered by code and maps only ID and description. funSelectTodosMan
        /// sends the identical request but maps every column with funMake, so choose between them
        /// by how many fields the caller reads.
        /// </summary>
        public static List<clsMarca> funSelectTodos(string strCodigo, int intEmpID)
        {
            List<clsMarca> lisMarca = new List<clsMarca>();

            SqlParameter[] objParametros = new SqlParameter[3];
            int i = -1;
            i++;
            objParametros[i] = new SqlParameter("@varSentencia", "SELECT_TODOS");
            i++;
            objParametros[i] = new SqlParameter("@varCodigo", strCodigo);
            i++;
            objParametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, objParametros))
            {
                while (sdrReader.Read())
                {
                    clsMarca objMarca = funMakeCombo(sdrReader);
                    lisMarca.Add(objMarca);
                }
            }
            return lisMarca;
        }
        /// <summary>
        /// Fully mapped counterpart of funSelectTodos: the rows must include every column funMake
        /// reads except MAR_CODIGO_SAP, or the reader's indexer throws.
        /// </summary>
        public static List<clsMarca> funSelectTodosMan(string strCodigo, int intEmpID)
        {
            List<clsMarca> lisMarca = new List<clsMarca>();

            SqlParameter[] objParametros = new SqlParameter[3];
            int i = -1;
            i++;
            objParametros[i] = new SqlParameter("@varSentencia", "SELECT_TODOS");
            i++;
            objParametros[i] = new SqlParameter("@varCodigo", strCodigo);
            i++;
            objParametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, objParametros))
            {
                while (sdrReader.Read())
                {
                    clsMarca objMarca = funMake(sdrReader);
                    lisMarca.Add(objMarca);
                }
            }
            return lisMarca;
        }
        /// <summary>
        /// Searches by description with SELECT_DESC and returns ID-and-description items.
        /// funSelectDescMan sends SELECT_DESC_MAN with the same inputs and maps full objects.
        /// </summary>
        public static List<clsMarca> funSelectDesc(string strDesc, int intEmpID)
        {
            List<clsMarca> lisMarca = new List<clsMarca>();

            SqlParameter[] objParametros = new SqlParameter[3];
            int i = -1;
            i++;
            objParametros[i] = new SqlParameter("@varSentencia", "SELECT_DESC");
            i++;
            objParametros[i] = new SqlParameter("@varDescripcion", strDesc);
            i++;
            objParametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, objParametros))
            {
                while (sdrReader.Read())
                {
                    clsMarca objMarca = funMakeCombo(sdrReader);
                    lisMarca.Add(objMarca);
                }
            }
            return lisMarca;
        }
        /// <summary>
        /// Sends the description under the SELECT_SMP operation and maps only ID and description.
        /// </summary>
        public static List<clsMarca> funSelectSMP(string strDesc, int intEmpID)
        {
            List<clsMarca> lisMarca = new List<clsMarca>();

            SqlParameter[] objParametros = new SqlParameter[3];
            int i = -1;
            i++;
            objParametros[i] = new SqlParameter("@varSentencia", "SELECT_SMP");
            i++;
            objParametros[i] = new SqlParameter("@varDescripcion", strDesc);
            i++;
            objParametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, objParametros))
            {
                while (sdrReader.Read())
                {
                    clsMarca objMarca = funMakeCombo(sdrReader);
                    lisMarca.Add(objMarca);
                }
            }
            return lisMarca;
        }
        public static List<clsMarca> funSelectDescMan(string strDesc, int intEmpID)
        {
            List<clsMarca> lisMarca = new List<clsMarca>();

            SqlParameter[] objParametros = new SqlParameter[3];
            int i = -1;
            i++;
            objParametros[i] = new SqlParameter("@varSentencia", "SELECT_DESC_MAN");
            i++;
            objParametros[i] = new SqlParameter("@varDescripcion", strDesc);
            i++;
            objParametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, objParametros))
            {
                while (sdrReader.Read())
                {
                    clsMarca objMarca = funMake(sdrReader);
                    lisMarca.Add(objMarca);
                }
            }
            return lisMarca;
        }

        /// <summary>
        /// Parameters are matched by name, so their order in the array (description before code
        /// here) need not follow the argument order. The six slots match the six assignments below.
        /// </summary>
        public static List<clsMarca> funSelectParam(string strCodigo, string strDesc, string strSigla, int intEstado, int intEmpID)
        {
            List<clsMarca> lisMarca = new List<clsMarca>();

            SqlParameter[] objParametros = new SqlParameter[6];
            int i = -1;
            i++;
            objParametros[i] = new SqlParameter("@varSentencia", "SELECT_PARAM");
            i++;
            objParametros[i] = new SqlParameter("@varDescripcion", strDesc);
            i++;
            objParametros[i] = new SqlParameter("@varCodigo", strCodigo);
            i++;
            objParametros[i] = new SqlParameter("@varSigla", strSigla);
            i++;
            objParametros[i] = new SqlParameter("@intEstado", intEstado);
            i++;
            objParametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, objParametros))
            {
                while (sdrReader.Read())
                {
                    clsMarca objMarca = funMake(sdrReader);
                    lisMarca.Add(objMarca);
                }
            }
            return lisMarca;
        }


        /// <summary>
        /// Returns a list even though it asks for one ID, adding an item for each row
        /// SELECT_UN_COMBO yields; an ID with no match gives an empty list.
        /// </summary>
        public static List<clsMarca> funSelectUnoCombo(int intId, int intEmpID)
        {
            List<clsMarca> lisMarca = new List<clsMarca>();
            SqlParameter[] objParametros = new SqlParameter[3];
            int i = -1;
            i++;
            objParametros[i] = new SqlParameter("@varSentencia", "SELECT_UN_COMBO");
            i++;
            objParametros[i] = new SqlParameter("@intID", intId);
            i++;
            objParametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, objParametros))
            {
                while (sdrReader.Read())
                {
                    clsMarca objMarca = funMakeCombo(sdrReader);
                    lisMarca.Add(objMarca);
                }
            }
            return lisMarca;
        }

        /// <summary>
        /// Returns null when no row matches. When several rows come back, only the first is mapped
        /// and the rest are left unread.
        /// </summary>
        public static clsMarca funSelectUno(int intId, int intEmpID)
        {
            clsMarca objMarca = null;
            SqlParameter[] objParametros = new SqlParameter[3];
            int i = -1;
            i++;
            objParametros[i] = new SqlParameter("@varSentencia", "SELECT_UNO");
            i++;
            objParametros[i] = new SqlParameter("@intID", intId);
            i++;
            objParametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, objParametros))
            {
                if (sdrReader.Read())
                {
                    objMarca = funMake(sdrReader);
                }
            }
            return objMarca;
        }

        /// <summary>
        /// Sends the current property values with the INSERT operation and returns the procedure's
        /// scalar result converted to int. MAR_ID is not sent, and Convert.ToInt32 turns a null
        /// result into 0.
        /// </summary>
        public int funInsert(SqlTransaction tran)
        {
            int intRsp = 0;
            SqlParameter[] objParametros = new SqlParameter[9];
            int i = -1;
            i++;
            objParametros[i] = new SqlParameter("@varSentencia", "INSERT");
            i++;
            objParametros[i] = new SqlParameter("@intEmpID", MAR_EMP_ID);
            i++;
            objParametros[i] = new SqlParameter("@varCodigo", MAR_CODIGO);
            i++;
            objParametros[i] = new SqlParameter("@varDescripcion", MAR_DESCRIPCION);
            i++;
            objParametros[i] = new SqlParameter("@varSigla", MAR_SIGLA);
            i++;
            objParametros[i] = new SqlParameter("@intEstado", MAR_ESTADO);
            i++;
            objParametros[i] = new SqlParameter("@varUsuarioCrea", MAR_USUARIO_CREA);
            i++;
            objParametros[i] = new SqlParameter("@intDias", MAR_DIAS_DEVOLUCION);
            i++;
            objParametros[i] = new SqlParameter("@varCodigoSap", MAR_CODIGO_SAP);
            // With no transaction, the call goes to the point-of-sale database by its constant.
            // With one, it runs on that transaction, so the insert commits or rolls back together
            // with the caller's other work.
            if (tran == null)
            {
                intRsp = Convert.ToInt32(Datos.SqlData.Scalar(Datos.Constantes.BDD_PUNTO_VENTA, strSP, objParametros));
            }
            else
            {
                intRsp = Convert.ToInt32(Datos.SqlData.Scalar(tran, strSP, objParametros));
            }
            return intRsp;
        }

        public void funUpdate(SqlTransaction tran)
        {
            SqlParameter[] objParametros = new SqlParameter[10];
            int i = -1;
            i++;
            objParametros[i] = new SqlParameter("@varSentencia", "UPDATE");
            i++;
            objParametros[i] = new SqlParameter("@intID", MAR_ID);
            i++;
            objParametros[i] = new SqlParameter("@intEmpID", MAR_EMP_ID);
            i++;
            objParametros[i] = new SqlParameter("@varCodigo", MAR_CODIGO);
            i++;
            objParametros[i] = new SqlParameter("@varDescripcion", MAR_DESCRIPCION);
            i++;
            objParametros[i] = new SqlParameter("@varSigla", MAR_SIGLA);
            i++;
            objParametros[i] = new SqlParameter("@intEstado", MAR_ESTADO);
            i++;
            objParametros[i] = new SqlParameter("@varUsuarioCrea", MAR_USUARIO_CREA);
            i++;
            objParametros[i] = new SqlParameter("@intDias", MAR_DIAS_DEVOLUCION);
            i++;
            objParametros[i] = new SqlParameter("@varCodigoSap", MAR_CODIGO_SAP);
            // Same transaction choice as funInsert: pass the caller's transaction to group this
            // update with other writes.
            if (tran == null)
            {
                Datos.SqlData.Scalar(Datos.Constantes.BDD_PUNTO_VENTA, strSP, objParametros);
            }
            else
            {
                Datos.SqlData.Scalar(tran, strSP, objParametros);
            }
        }

        /// <summary>
        /// Reads one row into a full object. MAR_ID is converted without a null check, so a DBNull
        /// there throws. Null text columns become empty strings, null numbers become 0 and null
        /// dates become today's date, so a row with a null MAR_FECHA_MODIFICA yields DateTime.Today
        /// in that property.
        /// </summary>
        private static clsMarca funMake(SqlDataReader sdrReader)
        {
            clsMarca objMarca = new clsMarca();
            objMarca.MAR_ID = Convert.ToInt32(sdrReader["MAR_ID"]);
            // Convert.ToString turns DBNull into an empty string, so Trim never sees null here; a
            // padded value such as "AB  " becomes "AB".
            objMarca.MAR_CODIGO = Convert.ToString(sdrReader["MAR_CODIGO"]).Trim();
            objMarca.MAR_DESCRIPCION = sdrReader["MAR_DESCRIPCION"] != System.DBNull.Value ? Convert.ToString(sdrReader["MAR_DESCRIPCION"]) : "";
            objMarca.MAR_SIGLA = sdrReader["MAR_SIGLA"] != System.DBNull.Value ? Convert.ToString(sdrReader["MAR_SIGLA"]) : "";
            objMarca.MAR_ESTADO = sdrReader["MAR_ESTADO"] != System.DBNull.Value ? Convert.ToInt32(sdrReader["MAR_ESTADO"]) : 0;
            objMarca.MAR_USUARIO_CREA = sdrReader["MAR_USUARIO_CREA"] != System.DBNull.Value ? Convert.ToString(sdrReader["MAR_USUARIO_CREA"]) : "";
            objMarca.MAR_FECHA_CREA = sdrReader["MAR_FECHA_CREA"] != System.DBNull.Value ? Convert.ToDateTime(sdrReader["MAR_FECHA_CREA"]) : System.DateTime.Today;
            objMarca.MAR_USUARIO_MODIFICA = sdrReader["MAR_USUARIO_MODIFICA"] != System.DBNull.Value ? Convert.ToString(sdrReader["MAR_USUARIO_MODIFICA"]) : "";
            objMarca.MAR_FECHA_MODIFICA = sdrReader["MAR_FECHA_MODIFICA"] != System.DBNull.Value ? Convert.ToDateTime(sdrReader["MAR_FECHA_MODIFICA"]) : System.DateTime.Today;
            objMarca.MAR_DIAS_DEVOLUCION = sdrReader["MAR_DIAS_DEVOLUCION"] != System.DBNull.Value ? Convert.ToInt32(sdrReader["MAR_DIAS_DEVOLUCION"]) : 0;
            // If the row set lacks this column, the indexer throws and the empty catch swallows
            // it, leaving MAR_CODIGO_SAP null rather than empty.
            try
            {
                objMarca.MAR_CODIGO_SAP = sdrReader["MAR_CODIGO_SAP"] != System.DBNull.Value ? Convert.ToString(sdrReader["MAR_CODIGO_SAP"]) : "";

            }
            catch { }
            return objMarca;
        }

        /// <summary>
        /// Reads only MAR_ID and MAR_DESCRIPCION, so the row set needs just those two columns; a
        /// DBNull in MAR_ID throws, as in funMake.
        /// </summary>
        private static clsMarca funMakeCombo(SqlDataReader sdrReader)
        {
            clsMarca objMarca = new clsMarca();
            objMarca.MAR_ID = Convert.ToInt32(sdrReader["MAR_ID"]);
            objMarca.MAR_DESCRIPCION = sdrReader["MAR_DESCRIPCION"] != System.DBNull.Value ? Convert.ToString(sdrReader["MAR_DESCRIPCION"]) : "";
            return objMarca;
        }
    }
}
