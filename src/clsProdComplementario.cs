/*
 * Reads and writes rows that link a product to a complementary product in the point-of-sale
 * database, all through one stored procedure whose @varSentencia value picks the operation. Static
 * select methods fill a parameter array, open a reader with Datos.SqlData.Reader and turn each row
 * into an object with funMake or the narrower funMakeCombo. Instance insert and update methods
 * send the object's own properties and return the procedure's scalar result as an int. They run
 * inside the caller's transaction when one is passed. Calls share no state except the constant
 * procedure name.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace InventarioLogica
{
    [Serializable]
    public class clsProdComplementario
    {
        private const string strSP = "prc_ptv_mantenimiento_complementario";

        public int PCO_EMP_ID { get; set; }
        public int PCO_ID { get; set; }
        public int PRD_ID { get; set; }
        public int PCO_PRD_ID_COMP { get; set; }
        /// <summary>
        /// Filled from the PRD_COMPLEMENTARIO column on reads, but funInsert and funUpdate never
        /// send it.
        /// </summary>
        public string PRD_COMPLEMENTARIO { get; set; }
        public int PCO_ESTADO { get; set; }
        public string PCO_USUARIO_CREA { get; set; }
        public DateTime PCO_FECHA_CREA { get; set; }
        /// <summary>
        /// This property and PCO_FECHA_MODIFICA are only filled on reads. Neither write method
        /// sends them.
        /// </summary>
        public string PCO_USUARIO_MODIFICA { get; set; }
        public DateTime PCO_FECHA_MODIFICA { get; set; }

        public clsProdComplementario() { }

        public clsProdComplementario(int PCO_ID)
        {
            this.PCO_ID = PCO_ID;
        }


        /// <summary>
        /// Returns the SELECT_ACTIVOS rows for the given state and company, each fully mapped by
        /// funMake. The list is empty, not null, when no rows come back.
        /// </summary>
        public static List<clsProdComplementario> funSelectActivos(int intEstado, int intEmpID)
        {
            List<clsProdComplementario> lstDevuelve = new List<clsProdComplementario>();
            // The array holds exactly three parameters. intIndice starts at -1 and is incremented
            // before each assignment, so the slots fill 0, 1 and 2 in order. Adding a parameter
            // without enlarging the array throws IndexOutOfRangeException.
            SqlParameter[] spaParametros = new SqlParameter[3];
            int intIndice = -1;

            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@varSentencia", "SELECT_ACTIVOS");
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@intEstado", intEstado);
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@intEmpID", intEmpID);
            // The using block disposes the reader after the loop, even if mapping a row throws.
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA,
                strSP, spaParametros))
            {
                while (sdrReader.Read())
                {
                    clsProdComplementario objDatos = funMake(sdrReader);
                    lstDevuelve.Add(objDatos);
                }
            }

            return lstDevuelve;
        }


        /// <summary>
        /// Takes the same parameters as funSelectActivos but sends SELECT_TIPO and maps rows with
        /// funMakeCombo. Only PCO_ID and PRD_COMPLEMENTARIO get set; the other properties keep
        /// their defaults (0, null, DateTime.MinValue).
        /// </summary>
        public static List<clsProdComplementario> funSelectTipo(int intEstado, int intEmpID)
        {
            List<clsProdComplementario> lstDevuelve = new List<clsProdComplementario>();
            SqlParameter[] spaParametros = new SqlParameter[3];
            int intIndice = -1;

            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@varSentencia", "SELECT_TIPO");
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@intEstado", intEstado);
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA,
                strSP, spaParametros))
            {
                while (sdrReader.Read())
                {
                    clsProdComplementario objDatos = funMakeCombo(sdrReader);
                    lstDevuelve.Add(objDatos);
                }
            }

            return lstDevuelve;
        }

        public static List<clsProdComplementario> funSelectTodos(int intIdProducto, int intEmpID)
        {
            List<clsProdComplementario> lstDevuelve = new List<clsProdComplementario>();
            SqlParameter[] spaParametros = new SqlParameter[3];
            int intIndice = -1;

            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@varSentencia", "SELECT_POR_PRODUCTO");
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@intPrdID", intIdProducto);
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA,
                strSP, spaParametros))
            {
                while (sdrReader.Read())
                {
                    clsProdComplementario objDatos = funMake(sdrReader);
                    lstDevuelve.Add(objDatos);
                }
            }

            return lstDevuelve;
        }


        /// <summary>
        /// When no row matches, this returns a new empty object rather than null, so PCO_ID comes
        /// back as 0. If several rows come back, only the first is mapped.
        /// </summary>
        public static clsProdComplementario funSelectUno(int intId, int intEmpID)
        {
            clsProdComplementario objDatos = new clsProdComplementario();
            SqlParameter[] spaParametros = new SqlParameter[3];
            int intIndice = -1;

            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@varSentencia", "SELECT_UNO");
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@intID", intId);
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA,
                strSP, spaParametros))
            {
                if (sdrReader.Read())
                {
                    objDatos = funMake(sdrReader);
                }
            }

            return objDatos;
        }


        /// <summary>
        /// Sends six properties. PCO_ID, PRD_COMPLEMENTARIO and the dates are not sent.
        /// Convert.ToInt32 turns a null scalar into 0 but throws InvalidCastException on DBNull.
        /// </summary>
        public int funInsert(SqlTransaction tran)
        {
            int intDevuelve = 0;
            SqlParameter[] spaParametros = new SqlParameter[6];
            int intIndice = -1;

            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@varSentencia", "INSERT");
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@intPrdID", PRD_ID);
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@intPrdIDComp", PCO_PRD_ID_COMP);
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@intEstado", PCO_ESTADO);
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@varUsuarioCrea", PCO_USUARIO_CREA);
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@intEmpID", PCO_EMP_ID);
            // With a null transaction the call runs against the BDD_PUNTO_VENTA database.
            // Otherwise it runs on the caller's transaction, so the insert commits or rolls back
            // with the caller's other work.
            if (tran == null)
            {
                intDevuelve = Convert.ToInt32(Datos.SqlData.
                    Scalar(Datos.Constantes.BDD_PUNTO_VENTA, strSP,
                spaParametros));
            }
            else
            {
                intDevuelve = Convert.ToInt32(Datos.SqlData.
                    Scalar(tran, strSP,
                spaParametros));
            }

            return intDevuelve;
        }


        /// <summary>
        /// Finds the row by PCO_ID and sends only state, user and company. PRD_ID and
        /// PCO_PRD_ID_COMP cannot be changed through this method.
        /// </summary>
        public int funUpdate(SqlTransaction tran)
        {
            int intDevuelve = 0;
            SqlParameter[] spaParametros = new SqlParameter[5];
            int intIndice = -1;

            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@varSentencia", "UPDATE");
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@intID", PCO_ID);
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@intEstado", PCO_ESTADO);
            intIndice++;
            // The user is taken from PCO_USUARIO_CREA and sent under the @varUsuarioCrea name, so
            // callers must set that property before updating.
            spaParametros[intIndice] = new SqlParameter("@varUsuarioCrea", PCO_USUARIO_CREA);
            intIndice++;
            spaParametros[intIndice] = new SqlParameter("@intEmpID", PCO_EMP_ID);
            if (tran == null)
            {
                intDevuelve = Convert.ToInt32(Datos.SqlData.
                    Scalar(Datos.Constantes.BDD_PUNTO_VENTA, strSP,
                spaParametros));
            }
            else
            {
                intDevuelve = Convert.ToInt32(Datos.SqlData.
                    Scalar(tran, strSP,
                spaParametros));
            }

            return intDevuelve;
        }


        /// <summary>
        /// The reader must expose every column named below, or the indexer throws
        /// IndexOutOfRangeException. The first four IDs are converted without a DBNull check, so a
        /// NULL in any of them throws InvalidCastException.
        /// </summary>
        private static clsProdComplementario funMake(SqlDataReader sdrReader)
        {
            clsProdComplementario objDatos = new clsProdComplementario();

            objDatos.PCO_ID = Convert.ToInt32(sdrReader["PCO_ID"]);
            objDatos.PRD_ID = Convert.ToInt32(sdrReader["PRD_ID"]);
            objDatos.PCO_EMP_ID = Convert.ToInt32(sdrReader["PCO_EMP_ID"]);
            objDatos.PCO_PRD_ID_COMP = Convert.ToInt32(sdrReader["PCO_PRD_ID_COMP"]);
            // Nullable text and state columns fall back to an empty string or 0 instead of null.
            objDatos.PRD_COMPLEMENTARIO = sdrReader["PRD_COMPLEMENTARIO"] != DBNull.Value ? Convert.ToString(
                sdrReader["PRD_COMPLEMENTARIO"]) : "";
            objDatos.PCO_ESTADO = sdrReader["PCO_ESTADO"] != DBNull.Value ? Convert.ToInt32(
                sdrReader["PCO_ESTADO"]) : 0;
            objDatos.PCO_USUARIO_CREA = sdrReader["PCO_USUARIO_CREA"] != DBNull.Value ? Convert.ToString(
                sdrReader["PCO_USUARIO_CREA"]) : "";
            // A NULL date becomes today's date at midnight. For example, a row with no creation
            // date read today gets the same value as a real record created today, so the two
            // cannot be told apart.
            objDatos.PCO_FECHA_CREA = sdrReader["PCO_FECHA_CREA"] != DBNull.Value ? Convert.ToDateTime(
                sdrReader["PCO_FECHA_CREA"]) : System.DateTime.Today;
            objDatos.PCO_USUARIO_MODIFICA = sdrReader["PCO_USUARIO_MODIFICA"] != DBNull.Value ? Convert.ToString(
                sdrReader["PCO_USUARIO_MODIFICA"]) : "";
            objDatos.PCO_FECHA_MODIFICA = sdrReader["PCO_FECHA_MODIFICA"] != DBNull.Value ? Convert.ToDateTime(
                sdrReader["PCO_FECHA_MODIFICA"]) : System.DateTime.Today;

            return objDatos;
        }

        /// <summary>
        /// Reads only PCO_ID and PRD_COMPLEMENTARIO, so it works on the narrower SELECT_TIPO result
        /// that funMake's fixed column list might not fit.
        /// </summary>
        private static clsProdComplementario funMakeCombo(SqlDataReader sdrReader)
        {
            clsProdComplementario objDatos = new clsProdComplementario();
            objDatos.PCO_ID = Convert.ToInt32(sdrReader["PCO_ID"]);
            objDatos.PRD_COMPLEMENTARIO = sdrReader["PRD_COMPLEMENTARIO"] != DBNull.Value ? Convert.ToString(
                sdrReader["PRD_COMPLEMENTARIO"]) : "";
            return objDatos;
        }
    }
}
