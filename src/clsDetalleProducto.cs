/*
 * Reads and writes product detail rows (unit, conversion factor, sale price, discount, status and
 * audit users) through one SQL Server stored procedure, picking the operation by the text sent in
 * @varSentencia. The static select methods run the procedure through SqlData.Reader and turn each
 * row into an object with funMake, which needs every column it reads to be present in the result.
 * The instance write methods send the object's current property values through SqlData.Scalar and
 * return the scalar converted to int. Each write runs either on its own connection or inside a
 * transaction the caller passes in. The classes share no state except the constant procedure name.
 */
using System;
using System.Collections.Generic;
using Datos;
using System.Data;
using System.Data.SqlClient;

namespace InventarioLogica
{
    /// <summary>
    /// Marked serializable so the .NET serializers can store or copy instances. Every property is
    /// an int, decimal, string or DateTime, so nothing extra is needed for that.
    /// </summary>
    [Serializable]
    public class clsDetalleProducto
    {
        /*-----------------------Store procedures---------------*/
        private const string strSP = "prc_ptv_mantenimiento_det_producto";

        #region "Propiedades"

        public int PRU_EMP_ID { get; set; }
        public int PRU_ID { get; set; }
        public int PRD_ID { get; set; }
        public string PRD_DESCRIPCION { get; set; }
        public int UDM_ID { get; set; }
        /// <summary>
        /// Read-only in practice: funMake trims it and no write method sends it.
        /// </summary>
        public string UDM_DESCRIPCION { get; set; }
        /// <summary>
        /// A NULL column reads as an empty string. Unlike the two descriptions it is not trimmed,
        /// so any trailing spaces from the database stay in the value.
        /// </summary>
        public string PRU_TIPO_UNIDAD { get; set; }
        public decimal PPC_PVP { get; set; }
        public decimal PPC_PORCENTAJE_DESCUENTO { get; set; }
        public int PRU_FACTOR { get; set; }
        public decimal PRU_ESTADO { get; set; }
        /// <summary>
        /// Filled only by funMake, with NULL read as 0. No write method sends it.
        /// </summary>
        public int PPC_ESTADO { get; set; }
        public string PPC_USUARIO_CREA { get; set; }
        /// <summary>
        /// A NULL column reads as DateTime.Today, so a missing date looks the same as a row created
        /// today. No write sends this value.
        /// </summary>
        public DateTime PPC_FECHA_CREA { get; set; }
        public string PPC_USUARIO_MODIFICA { get; set; }
        /// <summary>
        /// A NULL column reads as DateTime.Today, the same as the creation date. No write sends it.
        /// </summary>
        public DateTime PPC_FECHA_MODIFICA { get; set; }
        public int PPC_ID { get; set; }

        #endregion "Propiedades"
        #region "Constructor

        /// <summary>
        /// Leaves every property at its default value. funMake starts from this and then assigns
        /// all seventeen properties.
        /// </summary>
        public clsDetalleProducto()
        {

        }

        /// <summary>
        /// Sets only the key, so every other property stays at its default. Any write called on
        /// such an instance sends those defaults unless the caller sets the properties that write
        /// reads first.
        /// </summary>
        public clsDetalleProducto(int PRU_ID)
        {
            this.PRU_ID = PRU_ID;
        }

        #endregion "constructor"

        #region "Metodos para la manipulacion de datos"

        /// <summary>
        /// Lists the detail rows of one product within a company (operation SELECT_POR_PRODUCTO).
        /// An empty result gives an empty list, never null. If funMake throws partway through, the
        /// using block still disposes the reader and no partial list is returned.
        /// </summary>
        public static List<clsDetalleProducto> funSelectPorProducto(int intProdId, int intEmpID)
        {
            List<clsDetalleProducto> lstDetProductos = new List<clsDetalleProducto>();
            // Each array is sized to exactly the number of parameters. The index starts at -1 and
            // is pre-incremented, so the first parameter lands in slot 0. Adding a parameter
            // without enlarging the array throws IndexOutOfRangeException.
            SqlParameter[] spm = new SqlParameter[3];

            int i = -1;

            i++; spm[i] = new SqlParameter("@varSentencia", ("SELECT_POR_PRODUCTO"));
            i++; spm[i] = new SqlParameter("@intPrdID", (intProdId));
            i++; spm[i] = new SqlParameter("@intEmpID", (intEmpID));

            // Constantes.BDD_PUNTO_VENTA tells SqlData which database to use. The procedure is
            // always strSP, and only @varSentencia changes the operation.
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, spm))
            {
                while (sdrReader.Read())
                {
                    clsDetalleProducto oDetProducto = funMake(sdrReader);
                    lstDetProductos.Add(oDetProducto);
                }
            }

            return lstDetProductos;
        }
        public static List<clsDetalleProducto> funSelectPorProductoLote(int intProdId, int intEmpID, int intBodega)
        {
            List<clsDetalleProducto> lstDetProductos = new List<clsDetalleProducto>();
            SqlParameter[] spm = new SqlParameter[4];

            int i = -1;

            i++; spm[i] = new SqlParameter("@varSentencia", ("SELECT_POR_PRODUCTO_LOTE"));
            i++; spm[i] = new SqlParameter("@intPrdID", (intProdId));
            i++; spm[i] = new SqlParameter("@intEmpID", (intEmpID));
            i++; spm[i] = new SqlParameter("@intBogID", (intBodega));

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, spm))
            {
                while (sdrReader.Read())
                {
                    clsDetalleProducto oDetProducto = funMake(sdrReader);
                    lstDetProductos.Add(oDetProducto);
                }
            }

            return lstDetProductos;
        }
        /// <summary>
        /// Service counterpart of funSelectPorProducto (operation SELECT_POR_PRODUCTO_SERV) with
        /// the same three parameters and the same empty-list behaviour.
        /// </summary>
        public static List<clsDetalleProducto> funSelectPorProductoServ(int intProdId, int intEmpID)
        {
            List<clsDetalleProducto> lstDetProductos = new List<clsDetalleProducto>();
            SqlParameter[] spm = new SqlParameter[3];

            int i = -1;

            i++; spm[i] = new SqlParameter("@varSentencia", ("SELECT_POR_PRODUCTO_SERV"));
            i++; spm[i] = new SqlParameter("@intPrdID", (intProdId));
            i++; spm[i] = new SqlParameter("@intEmpID", (intEmpID));

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, spm))
            {
                while (sdrReader.Read())
                {
                    clsDetalleProducto oDetProducto = funMake(sdrReader);
                    lstDetProductos.Add(oDetProducto);
                }
            }

            return lstDetProductos;
        }

        public static clsDetalleProducto funSelectUno(int intID, int intPre, int intEmpID)
        {
            clsDetalleProducto oDetProductos = null;
            SqlParameter[] spm = new SqlParameter[4];

            int i = -1;

            i++; spm[i] = new SqlParameter("@varSentencia", ("SELECT_UNO"));
            i++; spm[i] = new SqlParameter("@intID", (intID));
            i++; spm[i] = new SqlParameter("@intEmpID", (intEmpID));
            i++; spm[i] = new SqlParameter("@intPPCID", (intPre));

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, spm))
            {
                if (sdrReader.Read())
                {
                    oDetProductos = funMake(sdrReader);
                }
            }
            return oDetProductos;
        }
        public static clsDetalleProducto funSelectUnoLote(int intID, int intPre, int intEmpID, int intLote)
        {
            clsDetalleProducto oDetProductos = null;
            SqlParameter[] spm = new SqlParameter[5];

            int i = -1;

            i++; spm[i] = new SqlParameter("@varSentencia", ("SELECT_UNO_LOTE"));
            i++; spm[i] = new SqlParameter("@intID", (intID));
            i++; spm[i] = new SqlParameter("@intEmpID", (intEmpID));
            i++; spm[i] = new SqlParameter("@intPPCID", (intPre));
            i++; spm[i] = new SqlParameter("@intTprID", (intLote));

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, spm))
            {
                if (sdrReader.Read())
                {
                    oDetProductos = funMake(sdrReader);
                }
            }
            return oDetProductos;
        }
        /// <summary>
        /// Same parameters as funSelectUnoLote, run under SELECT_UNO_SERVICIO. It returns the first
        /// row or null.
        /// </summary>
        public static clsDetalleProducto funSelectUnoServicio(int intID, int intPre, int intEmpID, int intLote)
        {
            clsDetalleProducto oDetProductos = null;
            SqlParameter[] spm = new SqlParameter[5];

            int i = -1;

            i++; spm[i] = new SqlParameter("@varSentencia", ("SELECT_UNO_SERVICIO"));
            i++; spm[i] = new SqlParameter("@intID", (intID));
            i++; spm[i] = new SqlParameter("@intEmpID", (intEmpID));
            i++; spm[i] = new SqlParameter("@intPPCID", (intPre));
            i++; spm[i] = new SqlParameter("@intTprID", (intLote));

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, spm))
            {
                if (sdrReader.Read())
                {
                    oDetProductos = funMake(sdrReader);
                }
            }
            return oDetProductos;
        }
        /// <summary>
        /// Search by code, type, description, brand, category, unit type and warehouse (operation
        /// SELECT_PRECIOS). The filters are sent exactly as given, and the procedure decides which
        /// values mean "no filter". ADO.NET sends SQL NULL only for DBNull.Value; a parameter whose
        /// Value is a null string is not given a value.
        /// </summary>
        public static List<clsDetalleProducto> funSelectPorParam(string strCodigo, int intTipoProd, string strDescripcion,
                                                                 int intMarca, string strCategoria, string strTipoUnidad, int intEmpID, int intIdBodega)
        {
            List<clsDetalleProducto> lstDetProductos = new List<clsDetalleProducto>();
            SqlParameter[] spm = new SqlParameter[9];

            int i = -1;

            i++; spm[i] = new SqlParameter("@varSentencia", ("SELECT_PRECIOS"));
            i++; spm[i] = new SqlParameter("@varCodigo", (strCodigo));
            i++; spm[i] = new SqlParameter("@intTprID", (intTipoProd));
            i++; spm[i] = new SqlParameter("@varDescripcion", (strDescripcion));
            i++; spm[i] = new SqlParameter("@intMarID", (intMarca));
            i++; spm[i] = new SqlParameter("@varCategoria", (strCategoria));
            i++; spm[i] = new SqlParameter("@intEmpID", (intEmpID));
            i++; spm[i] = new SqlParameter("@varTipoUnidad", (strTipoUnidad));
            i++; spm[i] = new SqlParameter("@intBogID", (intIdBodega));

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, spm))
            {
                while (sdrReader.Read())
                {
                    clsDetalleProducto oDetProducto = funMake(sdrReader);
                    lstDetProductos.Add(oDetProducto);
                }
            }
            return lstDetProductos;
        }
        /// <summary>
        /// Same filters as funSelectPorParam without the warehouse, with the operation chosen by
        /// the caller. The rows are loaded into a DataTable instead of going through funMake, so
        /// the columns are whatever that operation returns. It does not need funMake's fixed column
        /// set.
        /// </summary>
        public static DataTable funSelectPorParamTBL(string strCodigo, int intTipoProd, string strDescripcion,
                                                                 int intMarca, string strCategoria, string strTipoUnidad, int intEmpID,string strSentencia)
        {
            DataTable dtbTable = new DataTable();
            SqlParameter[] spm = new SqlParameter[8];

            int i = -1;

            i++; spm[i] = new SqlParameter("@varSentencia", (strSentencia));
            i++; spm[i] = new SqlParameter("@varCodigo", (strCodigo));
            i++; spm[i] = new SqlParameter("@intTprID", (intTipoProd));
            i++; spm[i] = new SqlParameter("@varDescripcion", (strDescripcion));
            i++; spm[i] = new SqlParameter("@intMarID", (intMarca));
            i++; spm[i] = new SqlParameter("@varCategoria", (strCategoria));
            i++; spm[i] = new SqlParameter("@intEmpID", (intEmpID));
            i++; spm[i] = new SqlParameter("@varTipoUnidad", (strTipoUnidad));

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, spm))
            {
                // DataTable.Load reads the reader to its end. An empty result leaves a table with
                // no rows.
                dtbTable.Load(sdrReader);
            }
            return dtbTable;
        }
        /// <summary>
        /// Same nine parameters as funSelectPorParam, run under operation SELECT_DESC. Each row
        /// must still carry every column funMake reads.
        /// </summary>
        public static List<clsDetalleProducto> funSelectPorParamDesc(string strCodigo, int intTipoProd, string strDescripcion,
                                                                 int intMarca, string strCategoria, string strTipoUnidad, int intEmpID, int intIdBodega)
        {
            List<clsDetalleProducto> lstDetProductos = new List<clsDetalleProducto>();
            SqlParameter[] spm = new SqlParameter[9];

            int i = -1;

            i++; spm[i] = new SqlParameter("@varSentencia", ("SELECT_DESC"));
            i++; spm[i] = new SqlParameter("@varCodigo", (strCodigo));
            i++; spm[i] = new SqlParameter("@intTprID", (intTipoProd));
            i++; spm[i] = new SqlParameter("@varDescripcion", (strDescripcion));
            i++; spm[i] = new SqlParameter("@intMarID", (intMarca));
            i++; spm[i] = new SqlParameter("@varCategoria", (strCategoria));
            i++; spm[i] = new SqlParameter("@intEmpID", (intEmpID));
            i++; spm[i] = new SqlParameter("@varTipoUnidad", (strTipoUnidad));
            i++; spm[i] = new SqlParameter("@intBogID", (intIdBodega));

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, spm))
            {
                while (sdrReader.Read())
                {
                    clsDetalleProducto oDetProducto = funMake(sdrReader);
                    lstDetProductos.Add(oDetProducto);
                }
            }
            return lstDetProductos;
        }
        /// <summary>
        /// Service search under SELECT_PRECIOS_SER. It has the same filters as funSelectPorParam
        /// but no warehouse, so the array has eight slots.
        /// </summary>
        public static List<clsDetalleProducto> funSelectPorParamSer(string strCodigo, int intTipoProd, string strDescripcion,
                                                                 int intMarca, string strCategoria, string strTipoUnidad, int intEmpID)
        {
            List<clsDetalleProducto> lstDetProductos = new List<clsDetalleProducto>();
            SqlParameter[] spm = new SqlParameter[8];

            int i = -1;

            i++; spm[i] = new SqlParameter("@varSentencia", ("SELECT_PRECIOS_SER"));
            i++; spm[i] = new SqlParameter("@varCodigo", (strCodigo));
            i++; spm[i] = new SqlParameter("@intTprID", (intTipoProd));
            i++; spm[i] = new SqlParameter("@varDescripcion", (strDescripcion));
            i++; spm[i] = new SqlParameter("@intMarID", (intMarca));
            i++; spm[i] = new SqlParameter("@varCategoria", (strCategoria));
            i++; spm[i] = new SqlParameter("@intEmpID", (intEmpID));
            i++; spm[i] = new SqlParameter("@varTipoUnidad", (strTipoUnidad));

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, spm))
            {
                while (sdrReader.Read())
                {
                    clsDetalleProducto oDetProducto = funMake(sdrReader);
                    lstDetProductos.Add(oDetProducto);
                }
            }
            return lstDetProductos;
        }
        /// <summary>
        /// Same eight parameters as funSelectPorParamSer, run under SELECT_FACTOR. The rows are
        /// mapped through funMake.
        /// </summary>
        public static List<clsDetalleProducto> funSelectFactor(string strCodigo, int intTipoProd, string strDescripcion,
                                                                 int intMarca, string strCategoria, string strTipoUnidad, int intEmpID)
        {
            List<clsDetalleProducto> lstDetProductos = new List<clsDetalleProducto>();
            SqlParameter[] spm = new SqlParameter[8];

            int i = -1;

            i++; spm[i] = new SqlParameter("@varSentencia", ("SELECT_FACTOR"));
            i++; spm[i] = new SqlParameter("@varCodigo", (strCodigo));
            i++; spm[i] = new SqlParameter("@intTprID", (intTipoProd));
            i++; spm[i] = new SqlParameter("@varDescripcion", (strDescripcion));
            i++; spm[i] = new SqlParameter("@intMarID", (intMarca));
            i++; spm[i] = new SqlParameter("@varCategoria", (strCategoria));
            i++; spm[i] = new SqlParameter("@intEmpID", (intEmpID));
            i++; spm[i] = new SqlParameter("@varTipoUnidad", (strTipoUnidad));

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, spm))
            {
                while (sdrReader.Read())
                {
                    clsDetalleProducto oDetProducto = funMake(sdrReader);
                    lstDetProductos.Add(oDetProducto);
                }
            }
            return lstDetProductos;
        }
       
        /// <summary>
        /// The caller names the operation and passes a product, a discount value and a company.
        /// What a returned row means is up to the procedure. Any row that does come back must have
        /// all of funMake's columns.
        /// </summary>
        public static List<clsDetalleProducto> funSelectValidaDesc(string strSentencia,int intIdProducto, decimal decDescuento, int intEmpID)
        {
            List<clsDetalleProducto> lstDetProductos = new List<clsDetalleProducto>();
            SqlParameter[] spm = new SqlParameter[4];

            int i = -1;

            i++; spm[i] = new SqlParameter("@varSentencia", (strSentencia));
            i++; spm[i] = new SqlParameter("@intPrdID", (intIdProducto));
            i++; spm[i] = new SqlParameter("@decDescuento",  (decDescuento));
            i++; spm[i] = new SqlParameter("@intEmpID", (intEmpID));

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, spm))
            {
                while (sdrReader.Read())
                {
                    clsDetalleProducto oDetProducto = funMake(sdrReader);
                    lstDetProductos.Add(oDetProducto);
                }
            }
            return lstDetProductos;
        }
        /// <summary>
        /// Inserts a row from the current property values (operation INSERT). PRU_ID and PPC_ID are
        /// not sent. Convert.ToInt32 turns the scalar into the result: a null scalar becomes 0, a
        /// DBNull throws InvalidCastException, and a decimal such as 7.5 rounds to 8 (banker's
        /// rounding, so 6.5 gives 6).
        /// </summary>
        public int funInsert(SqlTransaction tran)
        {
            int i = -1;
            SqlParameter[] spm = new SqlParameter[11];
            int intResult = 0;

            i++; spm[i] = new SqlParameter("@varSentencia", ("INSERT"));
            i++; spm[i] = new SqlParameter("@intPrdID", (PRD_ID));
            i++; spm[i] = new SqlParameter("@intUdmID", (UDM_ID));
            i++; spm[i] = new SqlParameter("@varTipoUnidad", (PRU_TIPO_UNIDAD));
            i++; spm[i] = new SqlParameter("@decPVP", (PPC_PVP));
            i++; spm[i] = new SqlParameter("@decDescuento", (PPC_PORCENTAJE_DESCUENTO));
            i++; spm[i] = new SqlParameter("@intFactor", (PRU_FACTOR));
            i++; spm[i] = new SqlParameter("@intEstado", (PRU_ESTADO));
            i++; spm[i] = new SqlParameter("@varUsuarioCrea", (PPC_USUARIO_CREA));
            i++; spm[i] = new SqlParameter("@intEmpID", (PRU_EMP_ID));
            i++; spm[i] = new SqlParameter("@varUsuarioMod", (PPC_USUARIO_MODIFICA));

            // Without a transaction the call runs on its own against the database key. With one,
            // the command runs inside it and commits or rolls back together with the caller's
            // other work.
            if (tran == null)
                intResult = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, spm));
            else
                intResult = Convert.ToInt32(SqlData.Scalar(tran, strSP, spm));
            return intResult;
        }

        /// <summary>
        /// Updates the row matched through PRU_ID and PPC_ID under operation UPDATE. The company
        /// comes from intEmpresa rather than PRU_EMP_ID, so the two can differ. The result is
        /// converted the same way as in funInsert.
        /// </summary>
        public int funUpdate(SqlTransaction tran, int intEmpresa)
        {
            int i = -1;
            SqlParameter[] spm = new SqlParameter[13];
            int intResult = 0;

            i++; spm[i] = new SqlParameter("@varSentencia", ("UPDATE"));
            i++; spm[i] = new SqlParameter("@intID", (PRU_ID));
            i++; spm[i] = new SqlParameter("@intPrdID", (PRD_ID));

            i++; spm[i] = new SqlParameter("@intUdmID", (UDM_ID));
            i++; spm[i] = new SqlParameter("@varTipoUnidad", (PRU_TIPO_UNIDAD));
            i++; spm[i] = new SqlParameter("@decPVP", (PPC_PVP));
            i++; spm[i] = new SqlParameter("@decDescuento", (PPC_PORCENTAJE_DESCUENTO));

            i++; spm[i] = new SqlParameter("@intFactor", (PRU_FACTOR));
            i++; spm[i] = new SqlParameter("@intEstado", (PRU_ESTADO));
            i++; spm[i] = new SqlParameter("@varUsuarioCrea", (PPC_USUARIO_CREA));
            i++; spm[i] = new SqlParameter("@intEmpID", (intEmpresa));
            i++; spm[i] = new SqlParameter("@intPPCID", (PPC_ID));
            i++; spm[i] = new SqlParameter("@intTprID", (PRU_EMP_ID));

            if (tran == null)
                intResult = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, spm));
            else
                intResult = Convert.ToInt32(SqlData.Scalar(tran, strSP, spm));
            return intResult;
        }
        /// <summary>
        /// Same eleven parameters and conversion as funInsert, but run under operation
        /// INSERT_SERVICIO.
        /// </summary>
        public int funInsertServicio(SqlTransaction tran)
        {
            int i = -1;
            SqlParameter[] spm = new SqlParameter[11];
            int intResult = 0;

            i++; spm[i] = new SqlParameter("@varSentencia", ("INSERT_SERVICIO"));
            i++; spm[i] = new SqlParameter("@intPrdID", (PRD_ID));
            i++; spm[i] = new SqlParameter("@intUdmID", (UDM_ID));
            i++; spm[i] = new SqlParameter("@varTipoUnidad", (PRU_TIPO_UNIDAD));
            i++; spm[i] = new SqlParameter("@decPVP", (PPC_PVP));
            i++; spm[i] = new SqlParameter("@decDescuento", (PPC_PORCENTAJE_DESCUENTO));
            i++; spm[i] = new SqlParameter("@intFactor", (PRU_FACTOR));
            i++; spm[i] = new SqlParameter("@intEstado", (PRU_ESTADO));
            i++; spm[i] = new SqlParameter("@varUsuarioCrea", (PPC_USUARIO_CREA));
            i++; spm[i] = new SqlParameter("@intEmpID", (PRU_EMP_ID));
            i++; spm[i] = new SqlParameter("@varUsuarioMod", (PPC_USUARIO_MODIFICA));

            if (tran == null)
                intResult = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, spm));
            else
                intResult = Convert.ToInt32(SqlData.Scalar(tran, strSP, spm));
            return intResult;
        }

        public int funUpdateServicio(SqlTransaction tran, int intEmpresa)
        {
            int i = -1;
            SqlParameter[] spm = new SqlParameter[13];
            int intResult = 0;

            i++; spm[i] = new SqlParameter("@varSentencia", ("UPDATE_SERVICIO"));
            i++; spm[i] = new SqlParameter("@intID", (PRU_ID));
            i++; spm[i] = new SqlParameter("@intPrdID", (PRD_ID));

            i++; spm[i] = new SqlParameter("@intUdmID", (UDM_ID));
            i++; spm[i] = new SqlParameter("@varTipoUnidad", (PRU_TIPO_UNIDAD));
            i++; spm[i] = new SqlParameter("@decPVP", (PPC_PVP));
            i++; spm[i] = new SqlParameter("@decDescuento", (PPC_PORCENTAJE_DESCUENTO));

            i++; spm[i] = new SqlParameter("@intFactor", (PRU_FACTOR));
            i++; spm[i] = new SqlParameter("@intEstado", (PRU_ESTADO));
            i++; spm[i] = new SqlParameter("@varUsuarioCrea", (PPC_USUARIO_CREA));
            i++; spm[i] = new SqlParameter("@intEmpID", (intEmpresa));
            i++; spm[i] = new SqlParameter("@intPPCID", (PPC_ID));
            i++; spm[i] = new SqlParameter("@intTprID", (PRU_EMP_ID));

            if (tran == null)
                intResult = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, spm));
            else
                intResult = Convert.ToInt32(SqlData.Scalar(tran, strSP, spm));
            return intResult;
        }
        /// <summary>
        /// Updates price and discount under UPDATE_PRICE. It also sends the key, unit type, user,
        /// company, PPC_ID and description. PRD_ID and UDM_ID are not sent.
        /// </summary>
        public int funUpdatePrecio(SqlTransaction tran)
        {
            int i = -1;
            SqlParameter[] spm = new SqlParameter[10];
            int intResult = 0;

            i++; spm[i] = new SqlParameter("@varSentencia", ("UPDATE_PRECIO"));
            i++; spm[i] = new SqlParameter("@intID", (PRU_ID));
            i++; spm[i] = new SqlParameter("@varTipoUnidad", (PRU_TIPO_UNIDAD));
            i++; spm[i] = new SqlParameter("@decPVP", (PPC_PVP));
            i++; spm[i] = new SqlParameter("@decDescuento", (PPC_PORCENTAJE_DESCUENTO));
            i++; spm[i] = new SqlParameter("@varUsuarioCrea", (PPC_USUARIO_CREA));
            i++; spm[i] = new SqlParameter("@intEmpID", (PRU_EMP_ID));
            i++; spm[i] = new SqlParameter("@intPPCID", (PPC_ID));
            i++; spm[i] = new SqlParameter("@intTprID", (PRU_FACTOR));
            i++; spm[i] = new SqlParameter("@varDescripcion", (PRD_DESCRIPCION));
            if (tran == null)
                intResult = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, spm));
            else
                intResult = Convert.ToInt32(SqlData.Scalar(tran, strSP, spm));
            return intResult;
        }
        /// <summary>
        /// Sends exactly the same ten parameters as funUpdatePrecio. Only the operation name,
        /// UPDATE_DESC, differs.
        /// </summary>
        public int funUpdateDesc(SqlTransaction tran)
        {
            int i = -1;
            SqlParameter[] spm = new SqlParameter[10];
            int intResult = 0;

            i++; spm[i] = new SqlParameter("@varSentencia", ("UPDATE_DESC"));
            i++; spm[i] = new SqlParameter("@intID", (PRU_ID));
            i++; spm[i] = new SqlParameter("@varTipoUnidad", (PRU_TIPO_UNIDAD));
            i++; spm[i] = new SqlParameter("@decPVP", (PPC_PVP));
            i++; spm[i] = new SqlParameter("@decDescuento", (PPC_PORCENTAJE_DESCUENTO));
            i++; spm[i] = new SqlParameter("@varUsuarioCrea", (PPC_USUARIO_CREA));
            i++; spm[i] = new SqlParameter("@intEmpID", (PRU_EMP_ID));
            i++; spm[i] = new SqlParameter("@intPPCID", (PPC_ID));
            i++; spm[i] = new SqlParameter("@intTprID", (PRU_FACTOR));
            i++; spm[i] = new SqlParameter("@varDescripcion", (PRD_DESCRIPCION));
            if (tran == null)
                intResult = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, spm));
            else
                intResult = Convert.ToInt32(SqlData.Scalar(tran, strSP, spm));
            return intResult;
        }
        /// <summary>
        /// Same ten parameters as funUpdatePrecio and funUpdateDesc, with the operation chosen by
        /// the caller. Those two methods are this call with a fixed name.
        /// </summary>
        public int funUpdateTBL(SqlTransaction tran, string strSentencia)
        {
            int i = -1;
            SqlParameter[] spm = new SqlParameter[10];
            int intResult = 0;

            i++; spm[i] = new SqlParameter("@varSentencia", (strSentencia));
            i++; spm[i] = new SqlParameter("@intID", (PRU_ID));
            i++; spm[i] = new SqlParameter("@varTipoUnidad", (PRU_TIPO_UNIDAD));
            i++; spm[i] = new SqlParameter("@decPVP", (PPC_PVP));
            i++; spm[i] = new SqlParameter("@decDescuento", (PPC_PORCENTAJE_DESCUENTO));
            i++; spm[i] = new SqlParameter("@varUsuarioCrea", (PPC_USUARIO_CREA));
            i++; spm[i] = new SqlParameter("@intEmpID", (PRU_EMP_ID));
            i++; spm[i] = new SqlParameter("@intPPCID", (PPC_ID));
            i++; spm[i] = new SqlParameter("@intTprID", (PRU_FACTOR));
            i++; spm[i] = new SqlParameter("@varDescripcion", (PRD_DESCRIPCION));
            if (tran == null)
                intResult = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, spm));
            else
                intResult = Convert.ToInt32(SqlData.Scalar(tran, strSP, spm));
            return intResult;
        }
        /// <summary>
        /// Takes every value as an argument and reads no property, so it gives the same result on
        /// any instance, even a blank one. PVP, base, IVA, discount and cost are sent as passed
        /// into the parameters ending in TBL; none is computed from another.
        /// </summary>
        public int funUpdateTBLALL(SqlTransaction tran, string strSentencia, int intPruID,
                                   int intEmpId, int intPrdID, decimal decPVP, decimal decBase,
                                   decimal decIVA, decimal decDescuento, decimal decCosto,
                                   string strUsuario)
        {
            int i = -1;
            SqlParameter[] spm = new SqlParameter[10];
            int intResult = 0;

            i++; spm[i] = new SqlParameter("@varSentencia", (strSentencia));
            i++; spm[i] = new SqlParameter("@intID", (intPruID));
            i++; spm[i] = new SqlParameter("@intEmpID", (intEmpId));
            i++; spm[i] = new SqlParameter("@intPrdID", (intPrdID));
            i++; spm[i] = new SqlParameter("@decPVPTBL", (decPVP));
            i++; spm[i] = new SqlParameter("@decBASETBL", (decBase));
            i++; spm[i] = new SqlParameter("@decIVATBL", (decIVA));
            i++; spm[i] = new SqlParameter("@decDESCUENTOTBL", (decDescuento));
            i++; spm[i] = new SqlParameter("@decCOSTOTBL", (decCosto));
            i++; spm[i] = new SqlParameter("@varUsuarioCrea", (strUsuario));

            if (tran == null)
                intResult = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, spm));
            else
                intResult = Convert.ToInt32(SqlData.Scalar(tran, strSP, spm));
            return intResult;
        }
        public int funUpdatePrecioSer(SqlTransaction tran)
        {
            int i = -1;
            SqlParameter[] spm = new SqlParameter[9];
            int intResult = 0;

            i++; spm[i] = new SqlParameter("@varSentencia", ("UPDATE_PRECIO_SER"));
            i++; spm[i] = new SqlParameter("@intID", (PRU_ID));
            i++; spm[i] = new SqlParameter("@varTipoUnidad", (PRU_TIPO_UNIDAD));
            i++; spm[i] = new SqlParameter("@decPVP", (PPC_PVP));
            i++; spm[i] = new SqlParameter("@decDescuento", (PPC_PORCENTAJE_DESCUENTO));
            i++; spm[i] = new SqlParameter("@varUsuarioCrea", (PPC_USUARIO_CREA));
            i++; spm[i] = new SqlParameter("@intEmpID", (PRU_EMP_ID));
            i++; spm[i] = new SqlParameter("@intPPCID", (PPC_ID));
            i++; spm[i] = new SqlParameter("@intTprID", (PRU_FACTOR));
            if (tran == null)
                intResult = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, spm));
            else
                intResult = Convert.ToInt32(SqlData.Scalar(tran, strSP, spm));
            return intResult;
        }
        /// <summary>
        /// Sends only the key, factor, user and company under UPDATE_FACTOR, so price, discount and
        /// PPC_ID are not part of this call.
        /// </summary>
        public int funUpdateFactor(SqlTransaction tran)
        {
            int i = -1;
            SqlParameter[] spm = new SqlParameter[5];
            int intResult = 0;

            i++; spm[i] = new SqlParameter("@varSentencia", ("UPDATE_FACTOR"));
            i++; spm[i] = new SqlParameter("@intID", (PRU_ID));
            i++; spm[i] = new SqlParameter("@intTprID", (PRU_FACTOR));
            i++; spm[i] = new SqlParameter("@varUsuarioCrea", (PPC_USUARIO_CREA));
            i++; spm[i] = new SqlParameter("@intEmpID", (PRU_EMP_ID));
            if (tran == null)
                intResult = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, spm));
            else
                intResult = Convert.ToInt32(SqlData.Scalar(tran, strSP, spm));
            return intResult;
        }

        /// <summary>
        /// Builds one object from the reader's current row, so the caller must already have called
        /// Read() and got true. Each column is read by name. A result without one of these
        /// seventeen columns throws IndexOutOfRangeException.
        /// </summary>
        private static clsDetalleProducto funMake(SqlDataReader sdrReader)
        {
            clsDetalleProducto oDetProducto = new clsDetalleProducto();

            // The first five columns have no DBNull check. A NULL in PRU_ID, PRD_ID or UDM_ID
            // throws InvalidCastException from Convert.ToInt32, while a NULL description becomes
            // empty text before Trim.
            oDetProducto.PRU_ID = Convert.ToInt32(sdrReader["PRU_ID"]);
            oDetProducto.PRD_ID = Convert.ToInt32(sdrReader["PRD_ID"]);
            oDetProducto.PRD_DESCRIPCION = Convert.ToString(sdrReader["PRD_DESCRIPCION"]).Trim();
            oDetProducto.UDM_ID = Convert.ToInt32(sdrReader["UDM_ID"]);
            oDetProducto.UDM_DESCRIPCION = Convert.ToString(sdrReader["UDM_DESCRIPCION"]).Trim();
            // Every column from here on checks for DBNull first and falls back to a default: ""
            // for text, 0 or 0M for numbers, and DateTime.Today for dates.
            oDetProducto.PRU_TIPO_UNIDAD = (sdrReader["PRU_TIPO_UNIDAD"] != System.DBNull.Value) ? Convert.ToString(sdrReader["PRU_TIPO_UNIDAD"]) : "";
            oDetProducto.PRU_FACTOR = (sdrReader["PRU_FACTOR"] != System.DBNull.Value) ? Convert.ToInt32(sdrReader["PRU_FACTOR"]) : 0;
            oDetProducto.PPC_PVP = (sdrReader["PPC_PVP"] != System.DBNull.Value) ? Convert.ToDecimal(sdrReader["PPC_PVP"]) : 0M;
            oDetProducto.PPC_PORCENTAJE_DESCUENTO = (sdrReader["PPC_PORCENTAJE_DESCUENTO"] != System.DBNull.Value) ? Convert.ToDecimal(sdrReader["PPC_PORCENTAJE_DESCUENTO"]) : 0M;
            // Read as a decimal to match the property type. A value such as 1 becomes 1M.
            oDetProducto.PRU_ESTADO = (sdrReader["PRU_ESTADO"] != System.DBNull.Value) ? Convert.ToDecimal(sdrReader["PRU_ESTADO"]) : 0M;
            oDetProducto.PPC_ESTADO = (sdrReader["PPC_ESTADO"] != System.DBNull.Value) ? Convert.ToInt32(sdrReader["PPC_ESTADO"]) : 0;
            oDetProducto.PPC_USUARIO_CREA = (sdrReader["PPC_USUARIO_CREA"] != System.DBNull.Value) ? Convert.ToString(sdrReader["PPC_USUARIO_CREA"]) : "";
            // DateTime.Today is the local date at midnight, so two reads on different days give
            // different defaults for the same NULL.
            oDetProducto.PPC_FECHA_CREA = (sdrReader["PPC_FECHA_CREA"] != System.DBNull.Value) ? Convert.ToDateTime(sdrReader["PPC_FECHA_CREA"]) : DateTime.Today;
            oDetProducto.PPC_USUARIO_MODIFICA = (sdrReader["PPC_USUARIO_MODIFICA"] != System.DBNull.Value) ? Convert.ToString(sdrReader["PPC_USUARIO_MODIFICA"]) : "";
            oDetProducto.PPC_FECHA_MODIFICA = (sdrReader["PPC_FECHA_MODIFICA"] != System.DBNull.Value) ? Convert.ToDateTime(sdrReader["PPC_FECHA_MODIFICA"]) : DateTime.Today;
            oDetProducto.PPC_ID = (sdrReader["PPC_ID"] != System.DBNull.Value) ? Convert.ToInt32(sdrReader["PPC_ID"]) : 0;
            // The company is read last. An instance made here can be passed straight to the
            // instance writes without setting PRU_EMP_ID by hand.
            oDetProducto.PRU_EMP_ID = (sdrReader["PRU_EMP_ID"] != System.DBNull.Value) ? Convert.ToInt32(sdrReader["PRU_EMP_ID"]) : 0;

            return oDetProducto;
        }
        #endregion "Metodos para la manipulacion de datos"
    }
}
