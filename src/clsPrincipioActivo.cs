/*
 * Reads and writes an active-ingredient catalog, and the links between products and ingredients,
 * through one stored procedure. Each call passes an "@varSentencia" string that picks the
 * operation. Static select methods build a parameter array and open a reader via SqlData.Reader on
 * Constantes.BDD_PUNTO_VENTA. Each row becomes a new instance through one of three private
 * mappers, and each mapper fills a different set of properties. Instance insert and update methods
 * send the object's own properties and return the procedure's scalar as an int, inside the
 * caller's transaction when one is given.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Datos;


namespace InventarioLogica
{
    /// <summary>
    /// The attribute lets instances go through .NET serialization; every property is an
    /// auto-property of a serializable type, so no extra handling is needed.
    /// </summary>
    [Serializable()]
    public class clsPrincipioActivo
    {
        const string strSP = "prc_ptv_mantenimiento_p_activo";

        #region (Atributos)
        public int PRA_EMP_ID { get; set; }
        public int PRA_ID { get; set; }        
        public string PRA_CODIGO { get; set; }
        public string PRA_DESCRIPCION { get; set; }
        public int PRA_ESTADO { get; set; }
        public string PRA_USUARIO_CREA { get; set; }
        public DateTime PRA_FECHA_CREA { get; set; }
        public string PRA_USUARIO_MODIFICA { get; set; }
        public DateTime PRA_FECHA_MODIFICA { get; set; }

        /// <summary>
        /// These three are filled only by funMakeProductoPrincipio and sent only by funInsert and
        /// funUpdate; the catalog methods (funInsertMan, funUpdateMan, funMake) ignore them.
        /// </summary>
        public int PRD_ID { get; set; }
        public int PRP_ID { get; set; }        
        public string PRP_CONCENTRACION { get; set; }
        #endregion

        #region (Constructor)

        /// <summary>
        /// Leaves all properties at their defaults: strings null, ints 0, dates DateTime.MinValue.
        /// </summary>
        public clsPrincipioActivo()
        { 
            
        }

        /// <summary>
        /// Sets only the identifier; every other property keeps its default value.
        /// </summary>
        public clsPrincipioActivo(int PRA_ID)
        {
            this.PRA_ID = PRA_ID;
        }

        /// <summary>
        /// The PRA_USUARIO_MOD and PRA_FECHA_MOD arguments go into the MODIFICA properties.
        /// PRA_EMP_ID and the product-link fields stay at 0 or null here.
        /// </summary>
        public clsPrincipioActivo(int PRA_ID, string PRA_CODIGO, string PRA_DESCRIPCION, int PRA_ESTADO, string PRA_USUARIO_CREA, DateTime PRA_FECHA_CREA, string PRA_USUARIO_MOD, DateTime PRA_FECHA_MOD)
        {
            this.PRA_ID = PRA_ID;
            this.PRA_CODIGO = PRA_CODIGO;
            this.PRA_DESCRIPCION = PRA_DESCRIPCION;
            this.PRA_ESTADO = PRA_ESTADO;
            this.PRA_USUARIO_CREA = PRA_USUARIO_CREA;
            this.PRA_FECHA_CREA = PRA_FECHA_CREA;
            this.PRA_USUARIO_MODIFICA = PRA_USUARIO_MOD;
            this.PRA_FECHA_MODIFICA = PRA_FECHA_MOD;
        }
        #endregion

        #region (Metodos)
        #region combo
        /// <summary>
        /// Runs SELECT_ACTIVOS filtered by state and company and maps rows with funMake, so each
        /// entry carries code, description, state and audit fields. Returns an empty list when no
        /// rows come back.
        /// </summary>
        public static List<InventarioLogica.clsPrincipioActivo> funSelectActivos(int intEstado, int intEmpID){
           List<InventarioLogica.clsPrincipioActivo> lisPrincipioActivo = new List<InventarioLogica.clsPrincipioActivo>();

            // Each method sizes its array to exactly the number of parameters it adds. intPos
            // starts at -1 and is incremented before each assignment, so the first parameter lands
            // at index 0. Adding a parameter without enlarging the array throws
            // IndexOutOfRangeException.
            SqlParameter[] arrParam = new SqlParameter[ 3]; 
            int intPos = -1; 
            
            intPos++; arrParam[intPos] = new SqlParameter("@varSentencia", "SELECT_ACTIVOS" ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEstado", intEstado ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEmpID", intEmpID ); 
            
            // The using block disposes the reader when the loop ends or an exception leaves the
            // block.
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP,   arrParam )) 
            { 
                while (sdrReader.Read()) 
                { 
                    InventarioLogica.clsPrincipioActivo PrincipioActivo = funMake (sdrReader); 
                    lisPrincipioActivo.Add(PrincipioActivo); 
                } 
            } 
            return lisPrincipioActivo; 
        }

        /// <summary>
        /// Takes the same inputs as funSelectActivos but sends SELECT_TIPO and maps with
        /// funMakeCombo. Only PRA_ID and PRA_DESCRIPCION are filled in each entry.
        /// </summary>
        public static List<InventarioLogica.clsPrincipioActivo> funSelectTipo(int intEstado, int intEmpID) {
           List<InventarioLogica.clsPrincipioActivo> lisPrincipioActivo = new List<InventarioLogica.clsPrincipioActivo>();

            SqlParameter[] arrParam = new SqlParameter[ 3]; 
            int intPos = -1; 
            
            intPos++; arrParam[intPos] = new SqlParameter("@varSentencia", "SELECT_TIPO" ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEstado", intEstado ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEmpID", intEmpID ); 
            
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP,   arrParam )) 
            { 
                while (sdrReader.Read()) 
                { 
                    InventarioLogica.clsPrincipioActivo PrincipioActivo = funMakeCombo (sdrReader); 
                    lisPrincipioActivo.Add(PrincipioActivo); 
                } 
            } 
            return lisPrincipioActivo; 
        }

        /// <summary>
        /// Sends SELECT_TODOS with a code filter. It sends exactly the same parameters as
        /// funSelectTodosMan; the only difference is that this one uses funMakeCombo, so only id
        /// and description are filled.
        /// </summary>
        public static List<InventarioLogica.clsPrincipioActivo> funSelectTodos(string strCodigo, int intEmpID) {
           List<InventarioLogica.clsPrincipioActivo> lisPrincipioActivo = new List<InventarioLogica.clsPrincipioActivo>();

            SqlParameter[] arrParam = new SqlParameter[ 3]; 
            int intPos = -1; 
            
            intPos++; arrParam[intPos] = new SqlParameter("@varSentencia", "SELECT_TODOS" ); 
            intPos++; arrParam[intPos] = new SqlParameter("@varCodigo", strCodigo ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEmpID", intEmpID ); 
            
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP,   arrParam )) 
            { 
                while (sdrReader.Read()) 
                { 
                    InventarioLogica.clsPrincipioActivo PrincipioActivo = funMakeCombo (sdrReader); 
                    lisPrincipioActivo.Add(PrincipioActivo); 
                } 
            } 
            return lisPrincipioActivo; 
        }

        /// <summary>
        /// Searches by description with SELECT_DESC and the combo mapper. funSelectDescMan uses a
        /// different sentence, SELECT_DESC_MAN, and the full mapper.
        /// </summary>
        public static List<InventarioLogica.clsPrincipioActivo> funSelectDesc(string strDesc, int intEmpID) {
           List<InventarioLogica.clsPrincipioActivo> lisPrincipioActivo = new List<InventarioLogica.clsPrincipioActivo>();

            SqlParameter[] arrParam = new SqlParameter[ 3]; 
            int intPos = -1; 
            
            intPos++; arrParam[intPos] = new SqlParameter("@varSentencia", "SELECT_DESC" ); 
            intPos++; arrParam[intPos] = new SqlParameter("@varDescripcion", strDesc ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEmpID", intEmpID ); 
            
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP,   arrParam )) 
            { 
                while (sdrReader.Read()) 
                { 
                    InventarioLogica.clsPrincipioActivo PrincipioActivo = funMakeCombo (sdrReader); 
                    lisPrincipioActivo.Add(PrincipioActivo); 
                } 
            } 
            return lisPrincipioActivo; 
        }

        public static List<InventarioLogica.clsPrincipioActivo> funSelectUnoCombo(int intId, int intEmpID) {
           List<InventarioLogica.clsPrincipioActivo> lisPrincipioActivo = new List<InventarioLogica.clsPrincipioActivo>();

            SqlParameter[] arrParam = new SqlParameter[ 3]; 
            int intPos = -1; 
            
            intPos++; arrParam[intPos] = new SqlParameter("@varSentencia", "SELECT_UN_COMBO" ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intID", intId ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEmpID", intEmpID ); 
            
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP,   arrParam )) 
            { 
                while (sdrReader.Read()) 
                { 
                    InventarioLogica.clsPrincipioActivo PrincipioActivo = funMakeCombo (sdrReader); 
                    lisPrincipioActivo.Add(PrincipioActivo); 
                } 
            } 
            return lisPrincipioActivo; 
        }

        #endregion

        /// <summary>
        /// Full-row counterpart of funSelectTodos: same SELECT_TODOS sentence and parameters, but
        /// maps rows with funMake, so code, state and audit fields are also filled.
        /// </summary>
        public static List<InventarioLogica.clsPrincipioActivo> funSelectTodosMan(string strCodigo, int intEmpID) {
           List<InventarioLogica.clsPrincipioActivo> lisPrincipioActivo = new List<InventarioLogica.clsPrincipioActivo>();

            SqlParameter[] arrParam = new SqlParameter[ 3]; 
            int intPos = -1; 
            
            intPos++; arrParam[intPos] = new SqlParameter("@varSentencia", "SELECT_TODOS" ); 
            intPos++; arrParam[intPos] = new SqlParameter("@varCodigo", strCodigo ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEmpID", intEmpID ); 
            
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP,   arrParam )) 
            { 
                while (sdrReader.Read()) 
                { 
                    InventarioLogica.clsPrincipioActivo PrincipioActivo = funMake (sdrReader); 
                    lisPrincipioActivo.Add(PrincipioActivo); 
                } 
            } 
            return lisPrincipioActivo; 
        }

        /// <summary>
        /// Uses the SELECT_DESC_MAN sentence, not SELECT_DESC, and the full mapper.
        /// </summary>
        public static List<InventarioLogica.clsPrincipioActivo> funSelectDescMan(string strDesc, int intEmpID) {
           List<InventarioLogica.clsPrincipioActivo> lisPrincipioActivo = new List<InventarioLogica.clsPrincipioActivo>();

            SqlParameter[] arrParam = new SqlParameter[ 3]; 
            int intPos = -1; 
            
            intPos++; arrParam[intPos] = new SqlParameter("@varSentencia", "SELECT_DESC_MAN" ); 
            intPos++; arrParam[intPos] = new SqlParameter("@varDescripcion", strDesc ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEmpID", intEmpID ); 
            
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP,   arrParam )) 
            { 
                while (sdrReader.Read()) 
                { 
                    InventarioLogica.clsPrincipioActivo PrincipioActivo = funMake (sdrReader); 
                    lisPrincipioActivo.Add(PrincipioActivo); 
                } 
            } 
            return lisPrincipioActivo; 
        }

        /// <summary>
        /// Combines code, description, state and company filters in one SELECT_PARAM call and
        /// returns full rows. A null strCodigo or strDesc leaves that SqlParameter's Value null,
        /// which ADO.NET does not send as a value, rather than as an explicit DBNull.
        /// </summary>
        public static List<InventarioLogica.clsPrincipioActivo> funSelectParam(string strCodigo, string strDesc, int intEstado, int intEmpID) {
           List<InventarioLogica.clsPrincipioActivo> lisPrincipioActivo = new List<InventarioLogica.clsPrincipioActivo>();

            SqlParameter[] arrParam = new SqlParameter[ 5]; 
            int intPos = -1; 
            
            intPos++; arrParam[intPos] = new SqlParameter("@varSentencia", "SELECT_PARAM" ); 
            intPos++; arrParam[intPos] = new SqlParameter("@varDescripcion", strDesc ); 
            intPos++; arrParam[intPos] = new SqlParameter("@varCodigo", strCodigo ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEstado", intEstado ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEmpID", intEmpID ); 
            
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP,   arrParam )) 
            { 
                while (sdrReader.Read()) 
                { 
                    InventarioLogica.clsPrincipioActivo PrincipioActivo = funMake (sdrReader); 
                    lisPrincipioActivo.Add(PrincipioActivo); 
                } 
            } 
            return lisPrincipioActivo; 
        }

        /// <summary>
        /// Never returns null. When the reader yields no row, the caller gets the blank instance
        /// created below, with PRA_ID 0 and null strings, so test PRA_ID to detect "not found".
        /// Only the first row is read; any further rows are ignored.
        /// </summary>
        public static InventarioLogica.clsPrincipioActivo funSelectUno(int intId, int intEmpID) { 
            InventarioLogica.clsPrincipioActivo PrincipioActivo= new InventarioLogica.clsPrincipioActivo();
            
            SqlParameter[] arrParam = new SqlParameter[ 3]; 
            int intPos = -1; 
            
            intPos++; arrParam[intPos] = new SqlParameter("@varSentencia", "SELECT_UNO" ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intID", intId ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEmpID", intEmpID ); 
            
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP,   arrParam )) 
            { 
                if (sdrReader.Read()) 
                { 
                    // Replaces the placeholder instance with a freshly mapped one rather than
                    // filling the existing object.
                    PrincipioActivo = funMake (sdrReader); 
                } 
            } 
            return PrincipioActivo; 
        }

        public static InventarioLogica.clsPrincipioActivo funSelectUnoProdPActivo(int intId, int intEmpID) { 
            InventarioLogica.clsPrincipioActivo PrincipioActivo= new InventarioLogica.clsPrincipioActivo();
            
            SqlParameter[] arrParam = new SqlParameter[ 3]; 
            int intPos = -1; 
            
            intPos++; arrParam[intPos] = new SqlParameter("@varSentencia", "SELECT_UN_PROD_PACT" ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intPrpID", intId ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEmpID", intEmpID ); 
            
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP,   arrParam )) 
            { 
                if (sdrReader.Read()) 
                { 
                    PrincipioActivo = funMakeProductoPrincipio (sdrReader); 
                } 
            } 
            return PrincipioActivo; 
        }

        public static List<InventarioLogica.clsPrincipioActivo> funSelectProdPActivo(int intPrdId, int intEmpID) {
           List<InventarioLogica.clsPrincipioActivo> lisPrincipioActivo = new List<InventarioLogica.clsPrincipioActivo>();

            SqlParameter[] arrParam = new SqlParameter[ 3]; 
            int intPos = -1; 
            
            intPos++; arrParam[intPos] = new SqlParameter("@varSentencia", "SELECT_ALL_PROD_PACT" ); 
            intPos++; arrParam[intPos] = new SqlParameter("@intPrdID", intPrdId); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEmpID", intEmpID ); 
            
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP,   arrParam )) 
            { 
                while (sdrReader.Read()) 
                { 
                    InventarioLogica.clsPrincipioActivo PrincipioActivo = funMakeProductoPrincipio (sdrReader); 
                    lisPrincipioActivo.Add(PrincipioActivo); 
                } 
            } 
            return lisPrincipioActivo; 
        }

        /// <summary>
        /// Sends INSERT_PROD_PACTIVO with the product, ingredient, state, creating user, company
        /// and concentration taken from this instance; PRP_ID is not sent. The scalar goes through
        /// Convert.ToInt32: a null scalar yields 0, and a DBNull scalar throws
        /// InvalidCastException.
        /// </summary>
        public int funInsert(SqlTransaction tran) {
            int intResutado = 0;
            SqlParameter[] arrParam = new SqlParameter[7]; 
            int intPos = -1; 
            
            intPos++; arrParam[intPos] = new SqlParameter("@varSentencia", "INSERT_PROD_PACTIVO"); 
            intPos++; arrParam[intPos] = new SqlParameter("@intPrdID", PRD_ID); 
            intPos++; arrParam[intPos] = new SqlParameter("@intID", PRA_ID); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEstado", PRA_ESTADO); 
            intPos++; arrParam[intPos] = new SqlParameter("@varUsuarioCrea", PRA_USUARIO_CREA); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEmpID", PRA_EMP_ID);
            intPos++; arrParam[intPos] = new SqlParameter("@varConcentracion", PRP_CONCENTRACION);
            
            // With no transaction, the call runs on its own against the configured database. With
            // one, it runs on the transaction's connection, so it commits or rolls back together
            // with the caller's other steps.
            if (tran == null) {
                intResutado = System.Convert.ToInt32 (SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, arrParam));
            } else {
                intResutado = System.Convert.ToInt32 (SqlData.Scalar(tran, strSP, arrParam));
            }

            return intResutado; 
        }

        public int funUpdate(SqlTransaction tran) {
            int intResutado = 0;
            SqlParameter[] arrParam = new SqlParameter[8];
            int intPos = -1; 
            
            intPos++; arrParam[intPos] = new SqlParameter("@varSentencia", "UPDATE_PROD_PACTIVO"); 
            intPos++; arrParam[intPos] = new SqlParameter("@intPrpID", PRP_ID); 
            intPos++; arrParam[intPos] = new SqlParameter("@intPrdID", PRD_ID); 
            intPos++; arrParam[intPos] = new SqlParameter("@intID", PRA_ID); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEstado", PRA_ESTADO); 
            intPos++; arrParam[intPos] = new SqlParameter("@varUsuarioCrea", PRA_USUARIO_CREA); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEmpID", PRA_EMP_ID);
            intPos++; arrParam[intPos] = new SqlParameter("@varConcentracion", PRP_CONCENTRACION);
            
            if (tran == null) {
                intResutado = System.Convert.ToInt32 (SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, arrParam));
            } else {
                intResutado = System.Convert.ToInt32 (SqlData.Scalar(tran, strSP, arrParam));
            }

            return intResutado; 
        }

        /// <summary>
        /// Catalog insert with the INSERT sentence: code, description, state, creating user and
        /// company. No identifier is sent; the int returned is whatever scalar the procedure
        /// produces, converted as in funInsert.
        /// </summary>
        public int funInsertMan(SqlTransaction tran) {
            int intResutado = 0;
            SqlParameter[] arrParam = new SqlParameter[ 6]; 
            int intPos = -1; 
            
            intPos++; arrParam[intPos] = new SqlParameter("@varSentencia", "INSERT"); 
            intPos++; arrParam[intPos] = new SqlParameter("@varCodigo", PRA_CODIGO); 
            intPos++; arrParam[intPos] = new SqlParameter("@varDescripcion", PRA_DESCRIPCION); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEstado", PRA_ESTADO); 
            intPos++; arrParam[intPos] = new SqlParameter("@varUsuarioCrea", PRA_USUARIO_CREA); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEmpID", PRA_EMP_ID); 
            
            if (tran == null) {
                intResutado = System.Convert.ToInt32 (SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, arrParam));
            } else {
                intResutado = System.Convert.ToInt32 (SqlData.Scalar(tran, strSP, arrParam));
            }

            return intResutado; 
        }

        public int funUpdateMan(SqlTransaction tran) {
            int intResutado = 0;
            SqlParameter[] arrParam = new SqlParameter[ 7]; 
            int intPos = -1; 
            
            intPos++; arrParam[intPos] = new SqlParameter("@varSentencia", "UPDATE"); 
            intPos++; arrParam[intPos] = new SqlParameter("@intID", PRA_ID); 
            intPos++; arrParam[intPos] = new SqlParameter("@varCodigo", PRA_CODIGO); 
            intPos++; arrParam[intPos] = new SqlParameter("@varDescripcion", PRA_DESCRIPCION); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEstado", PRA_ESTADO); 
            intPos++; arrParam[intPos] = new SqlParameter("@varUsuarioCrea", PRA_USUARIO_CREA); 
            intPos++; arrParam[intPos] = new SqlParameter("@intEmpID", PRA_EMP_ID); 
            
            if (tran == null) {
                intResutado = System.Convert.ToInt32 (SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, arrParam));
            } else {
                intResutado = System.Convert.ToInt32 (SqlData.Scalar(tran, strSP, arrParam));
            }

            return intResutado; 
        }

        /// <summary>
        /// Full mapper. Every column named below must be in the result set, or the reader's indexer
        /// throws IndexOutOfRangeException. PRA_ID has no DBNull check, so a NULL id throws
        /// InvalidCastException. A NULL code becomes "", because Convert.ToString returns "" for
        /// DBNull, and the code is trimmed while the description is not.
        /// </summary>
        private static InventarioLogica.clsPrincipioActivo funMake(SqlDataReader sdrReader)
        {
            InventarioLogica.clsPrincipioActivo PrincipioActivo = new InventarioLogica.clsPrincipioActivo();
            PrincipioActivo.PRA_ID = Convert.ToInt32(sdrReader["PRA_ID"]);
            PrincipioActivo.PRA_CODIGO = Convert.ToString (sdrReader["PRA_CODIGO"]).Trim();
            PrincipioActivo.PRA_DESCRIPCION = (sdrReader["PRA_DESCRIPCION"] != DBNull.Value? Convert.ToString(sdrReader["PRA_DESCRIPCION"]): "");
			PrincipioActivo.PRA_ESTADO = (sdrReader["PRA_ESTADO"] != DBNull.Value? Convert.ToInt32(sdrReader["PRA_ESTADO"]): 0);
			PrincipioActivo.PRA_USUARIO_CREA = (sdrReader["PRA_USUARIO_CREA"] != DBNull.Value? Convert.ToString(sdrReader["PRA_USUARIO_CREA"]): "");
			// A NULL date becomes DateTime.Today, midnight of the current day. A missing date
			// therefore reads the same as one stored as today at 00:00.
			PrincipioActivo.PRA_FECHA_CREA = (sdrReader["PRA_FECHA_CREA"] != DBNull.Value? Convert.ToDateTime(sdrReader["PRA_FECHA_CREA"]): DateTime.Today);
			PrincipioActivo.PRA_USUARIO_MODIFICA = (sdrReader["PRA_USUARIO_MODIFICA"] != DBNull.Value? Convert.ToString(sdrReader["PRA_USUARIO_MODIFICA"]): "");
			PrincipioActivo.PRA_FECHA_MODIFICA = (sdrReader["PRA_FECHA_MODIFICA"] != DBNull.Value? Convert.ToDateTime(sdrReader["PRA_FECHA_MODIFICA"]): DateTime.Today);
            return PrincipioActivo;
        }

        /// <summary>
        /// Reads only PRA_ID and PRA_DESCRIPCION, so the combo sentences need return just those two
        /// columns. The remaining properties keep their defaults: code null, state 0, dates
        /// DateTime.MinValue.
        /// </summary>
        private static InventarioLogica.clsPrincipioActivo funMakeCombo(SqlDataReader sdrReader)
        {
            InventarioLogica.clsPrincipioActivo PrincipioActivo = new InventarioLogica.clsPrincipioActivo();
            PrincipioActivo.PRA_ID = Convert.ToInt32(sdrReader["PRA_ID"]);
			PrincipioActivo.PRA_DESCRIPCION = (sdrReader["PRA_DESCRIPCION"] != DBNull.Value? Convert.ToString(sdrReader["PRA_DESCRIPCION"]): "");
            return PrincipioActivo;
        }

        /// <summary>
        /// PRA_ID must be non-null. A NULL PRP_ID or PRD_ID becomes 0 and a NULL concentration
        /// becomes "", so a row whose link id maps to 0 cannot be told apart from one with no link.
        /// </summary>
        private static InventarioLogica.clsPrincipioActivo funMakeProductoPrincipio(SqlDataReader sdrReader)
        {
            InventarioLogica.clsPrincipioActivo PrincipioActivo = new InventarioLogica.clsPrincipioActivo();
            PrincipioActivo.PRA_ID = Convert.ToInt32(sdrReader["PRA_ID"]);
            PrincipioActivo.PRP_ID = (sdrReader["PRP_ID"] != DBNull.Value ? Convert.ToInt32(sdrReader["PRP_ID"]) : 0);
            PrincipioActivo.PRD_ID = (sdrReader["PRD_ID"] != DBNull.Value ? Convert.ToInt32(sdrReader["PRD_ID"]) : 0);
			PrincipioActivo.PRA_DESCRIPCION = (sdrReader["PRA_DESCRIPCION"] != DBNull.Value? Convert.ToString(sdrReader["PRA_DESCRIPCION"]): "");
			PrincipioActivo.PRA_ESTADO = (sdrReader["PRA_ESTADO"] != DBNull.Value? Convert.ToInt32(sdrReader["PRA_ESTADO"]): 0);
            PrincipioActivo.PRP_CONCENTRACION = (sdrReader["PRP_CONCENTRACION"] != DBNull.Value ? Convert.ToString(sdrReader["PRP_CONCENTRACION"]) : "");
            return PrincipioActivo;
        }
        #endregion

    }
} 
