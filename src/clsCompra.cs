/*
 * Loads product rows with supplier, unit, price and stock columns, and sends updates, all through
 * one SQL Server stored procedure. Each static search method builds a fixed-size SqlParameter
 * array. Its first entry, @varSentencia, tells the procedure which operation to run. The method
 * then opens a reader through SqlData.Reader against Constantes.BDD_PUNTO_VENTA and turns each row
 * into a clsCompra with funMake, or with funMakeAll for the lot search only. The three write
 * methods send their values the same way but read back a single scalar converted to int. No
 * mutable state is shared between calls, so the methods need no particular calling order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Datos;

namespace InventarioLogica
{
    /// <summary>
    /// Marks instances for runtime serialization, which covers the hidden backing field of every
    /// auto-property below; adding a property of a non-serializable type would make that
    /// serialization throw.
    /// </summary>
    [Serializable]
    public class clsCompra
    {

        private const string strSP = "prc_ptv_mantenimiento_compra";

        /* -----------------------------  COMPRAS ----------------------------- */
        public string PRD_CODIGO { get; set; }
        public Int32 TER_ID { get; set; }
        /// <summary>
        /// A null column becomes an empty string, so code reading a loaded object never sees null
        /// here.
        /// </summary>
        public string TER_RAZONSOCIAL { get; set; }

        /// <summary>
        /// Read without a DBNull check, like TER_ID, so every row must carry a value.
        /// </summary>
        public Int32 PRU_ID { get; set; }
        public Int32 PRD_ID { get; set; }
        public string PRD_DESCRIPCION { get; set; }
        /// <summary>
        /// Unguarded like PRD_ID, while the description beside it falls back to an empty string.
        /// </summary>
        public Int32 UDM_ID { get; set; }
        public string UDM_DESCRIPCION { get; set; }
        /// <summary>
        /// A null factor becomes 0 instead of throwing, so any caller that divides by it must allow
        /// for 0.
        /// </summary>
        public Int32 PRU_FACTOR { get; set; }

        public decimal PPR_PVF { get; set; }
        public decimal PPR_PTJE_DESCUENTO { get; set; }
        public Int32 PPR_BONIFICACION { get; set; }

        /// <summary>
        /// A null column becomes 0.
        /// </summary>
        public decimal PPC_PVP { get; set; }

        public Int32 INV_EMP_ID { get; set; }

        /// <summary>
        /// Each of these stock counts turns a null column into 0, so 0 can mean either a real zero
        /// or a missing value. If a column arrives as a decimal, Convert.ToInt32 rounds half to
        /// even, so 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        public int INV_EXISTENCIA_MINIMA { get; set; }
        public int INV_EXISTENCIA_MAXIMA { get; set; }
        public int INV_EXISTENCIA_ACTUAL { get; set; }
        public int COM_CANTIDAD_PEDIDO { get; set; }
        /// <summary>
        /// Decimal like the prices; a null column becomes 0.
        /// </summary>
        public decimal COM_VALOR_PEDIDO { get; set; }

        /// <summary>
        /// Read as int with no DBNull check, so a null column ends the whole search with an
        /// exception.
        /// </summary>
        public int PRD_IVA { get; set; }
        public int DIFERENCIA { get; set; }

        public string MARCA1 { get; set; }
        /// <summary>
        /// Set only by funMakeAll; objects built by funMake keep the default 0.
        /// </summary>
        public decimal PROMEDIODIARIO { get; set; }
        /// <summary>
        /// A null column becomes -1 here, while PROMEDIODIARIO's becomes 0. A stored 0 therefore
        /// reads as 0 and only a missing value reads as -1. Objects from funMake keep the default 0
        /// because that factory never sets it.
        /// </summary>
        public decimal PROMEDIOSEMANAL { get; set; }

        /// <summary>
        /// Set only by funMake: a null column becomes an empty string, and a result set lacking the
        /// column yields a single space. Objects from funMakeAll leave it null.
        /// </summary>
        public string PRD_TIPO_PERCHA { get; set; }
        public string PRD_TIPO_BANDEJA { get; set; }

        /// <summary>
        /// Both row factories use this constructor; it leaves strings null and numbers 0 until they
        /// are assigned.
        /// </summary>
        public clsCompra() { }

        //Busqueda de producto y proveedor por base
        public static List<clsCompra> funSelectProductoComprasBase(string strCodigo, string strCodigoBarras, int intTipoProd, string strDescripcion, int intMarca,
            string strCategoria, string strTipoUnidad, int intEmpID, int intIDSintoma, int intIDProveedor, int intActualVsSugerido,
            string strSentencia)
        {
            // Starts empty, so a query that matches no rows returns an empty list rather than
            // null.
            List<clsCompra> list = new List<clsCompra>();

            // The length must equal the number of parameters added below; adding one more without
            // raising it throws IndexOutOfRangeException at the extra assignment.
            SqlParameter[] parameters = new SqlParameter[12];
            // Starts at -1 so each pre-increment lands on the next free slot: the first parameter
            // goes to 0 and the twelfth to 11, filling the array exactly.
            Int32 index = -1;

            index++;
            // Unlike the fixed-sentence searches, the caller picks the operation, so any sentence
            // the procedure runs with these twelve parameters can go through here.
            parameters[index] = new SqlParameter("@varSentencia", strSentencia);           
            index++;
            parameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++;
            parameters[index] = new SqlParameter("@varCodigoBarras", strCodigoBarras);
            index++;
            parameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++;
            parameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++;
            parameters[index] = new SqlParameter("@intMarID", intMarca);
            index++;
            parameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++;
            parameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++;
            parameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++;
            parameters[index] = new SqlParameter("@intSinID", intIDSintoma);
            index++;
            parameters[index] = new SqlParameter("@intProID", intIDProveedor);
            index++;
            parameters[index] = new SqlParameter("@intMinMax", intActualVsSugerido);

            // The using block disposes the reader when the loop ends or when a row fails to
            // convert.
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, parameters))
            {
                // Read advances one row per pass and returns false after the last one; an
                // exception on any row ends the call without returning the rows already built.
                while (sdrReader.Read())
                {
                    // funMake throws if one of its unguarded integer columns is null or missing,
                    // so the sentence chosen above must return every column funMake reads.
                    clsCompra obj = funMake(sdrReader);

                    list.Add(obj);
                }
            }

            return list;
        }

        //Busqueda de producto y proveedor por base y por terceros
        public static List<clsCompra> funSelectProductoComprasBasePorTercero(string strCodigo, string strCodigoBarras, int intTipoProd, string strDescripcion,
            int intMarca, string strCategoria, string strTipoUnidad, int intEmpID, int intIDSintoma, int intIDProveedor, int intActualVsSugerido,
            string strSentencia, int intTerID = -1)
        {
            List<clsCompra> list = new List<clsCompra>();

            // Thirteen slots: the twelve parameters shared with funSelectProductoComprasBase plus
            // @intTerID at index 12.
            SqlParameter[] parameters = new SqlParameter[13];
            Int32 index = -1;

            index++;
            parameters[index] = new SqlParameter("@varSentencia", strSentencia);
            index++;
            parameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++;
            parameters[index] = new SqlParameter("@varCodigoBarras", strCodigoBarras);
            index++;
            parameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++;
            parameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++;
            parameters[index] = new SqlParameter("@intMarID", intMarca);
            index++;
            parameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++;
            parameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++;
            parameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++;
            parameters[index] = new SqlParameter("@intSinID", intIDSintoma);
            index++;
            parameters[index] = new SqlParameter("@intProID", intIDProveedor);
            index++;
            parameters[index] = new SqlParameter("@intMinMax", intActualVsSugerido);
            index++;
            // When the caller omits intTerID, the default -1 is still sent, so the procedure
            // always receives this parameter.
            parameters[index] = new SqlParameter("@intTerID", intTerID);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, parameters))
            {
                while (sdrReader.Read())
                {
                    // The same factory as the base search, so these rows must carry the same
                    // columns.
                    clsCompra obj = funMake(sdrReader);

                    list.Add(obj);
                }
            }

            return list;
        }

        //Busqueda de producto y proveedor
        public static List<clsCompra> funSelectProductoCompras(string strCodigo, string strCodigoBarras, int intTipoProd, string strDescripcion, int intMarca,
            string strCategoria, string strTipoUnidad, int intEmpID, int intIDSintoma, int intIDProveedor, int intActualVsSugerido)
        {
            List<clsCompra> list = new List<clsCompra>();

            SqlParameter[] parameters = new SqlParameter[12];
            Int32 index = -1;

            index++;
            // The sentence is fixed here, and the other eleven parameters match
            // funSelectProductoComprasBase; calling that method with "SELECT_COMPRAS" sends the
            // same values.
            parameters[index] = new SqlParameter("@varSentencia", "SELECT_COMPRAS");
            index++;
            parameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++;
            parameters[index] = new SqlParameter("@varCodigoBarras", strCodigoBarras);
            index++;
            parameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++;
            parameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++;
            parameters[index] = new SqlParameter("@intMarID", intMarca);
            index++;
            parameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++;
            parameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++;
            parameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++;
            parameters[index] = new SqlParameter("@intSinID", intIDSintoma);
            index++;
            parameters[index] = new SqlParameter("@intProID", intIDProveedor);
            index++;
            parameters[index] = new SqlParameter("@intMinMax", intActualVsSugerido);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, parameters))
            {
                while (sdrReader.Read())
                {
                    // funMake reads the optional shelf columns, so this sentence may omit them and
                    // still load.
                    clsCompra obj = funMake(sdrReader);

                    list.Add(obj);
                }
            }

            return list;
        }

        //Busqueda de producto y proveedor por barra
        public static List<clsCompra> funSelectProductoComprasBarras(string strCodigo, string strCodigoBarras, int intTipoProd, string strDescripcion, int intMarca,
            string strCategoria, string strTipoUnidad, int intEmpID, int intIDSintoma, int intIDProveedor, int intActualVsSugerido)
        {
            List<clsCompra> list = new List<clsCompra>();

            SqlParameter[] parameters = new SqlParameter[12];
            Int32 index = -1;

            index++;
            // Same twelve parameters as funSelectProductoCompras; only the sentence value differs,
            // so a filter added to one of these searches is not picked up by the others.
            parameters[index] = new SqlParameter("@varSentencia", "SELECT_COMPRAS_BARRAS");
            index++;
            parameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++;
            parameters[index] = new SqlParameter("@varCodigoBarras", strCodigoBarras);
            index++;
            parameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++;
            parameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++;
            parameters[index] = new SqlParameter("@intMarID", intMarca);
            index++;
            parameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++;
            parameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++;
            parameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++;
            parameters[index] = new SqlParameter("@intSinID", intIDSintoma);
            index++;
            parameters[index] = new SqlParameter("@intProID", intIDProveedor);
            index++;
            parameters[index] = new SqlParameter("@intMinMax", intActualVsSugerido);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, parameters))
            {
                while (sdrReader.Read())
                {
                    // Rows from this sentence go through the shared factory, so they need the same
                    // required columns.
                    clsCompra obj = funMake(sdrReader);

                    list.Add(obj);
                }
            }

            return list;
        }

        //Busqueda de producto y proveedor por barra y marca
        public static List<clsCompra> funSelectProductoComprasBarrasMarca(string strCodigo, string strCodigoBarras, int intTipoProd, string strDescripcion, int intMarca,
            string strCategoria, string strTipoUnidad, int intEmpID, int intIDSintoma, int intIDProveedor, int intActualVsSugerido)
        {
            List<clsCompra> list = new List<clsCompra>();

            SqlParameter[] parameters = new SqlParameter[12];
            Int32 index = -1;

            index++;
            // Again only the sentence differs from the barcode search above; parameters and row
            // mapping are unchanged.
            parameters[index] = new SqlParameter("@varSentencia", "SELECT_COMPRAS_BARRAS_M");
            index++;
            parameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++;
            parameters[index] = new SqlParameter("@varCodigoBarras", strCodigoBarras);
            index++;
            parameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++;
            parameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++;
            parameters[index] = new SqlParameter("@intMarID", intMarca);
            index++;
            parameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++;
            parameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++;
            parameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++;
            parameters[index] = new SqlParameter("@intSinID", intIDSintoma);
            index++;
            parameters[index] = new SqlParameter("@intProID", intIDProveedor);
            index++;
            parameters[index] = new SqlParameter("@intMinMax", intActualVsSugerido);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, parameters))
            {
                while (sdrReader.Read())
                {
                    clsCompra obj = funMake(sdrReader);

                    list.Add(obj);
                }
            }

            return list;
        }

        //Busqueda de producto y proveedor por barra y marca y lote
        public static List<clsCompra> funSelectProductoComprasBarrasMLote(string strCodigo, string strCodigoBarras, int intTipoProd, string strDescripcion, int intMarca,
            string strCategoria, string strTipoUnidad, int intEmpID, int intIDSintoma, int intIDProveedor, int intActualVsSugerido, int intBogId)
        {
            List<clsCompra> list = new List<clsCompra>();

            // Thirteen slots because @intBodID follows @intMinMax at index 12.
            SqlParameter[] parameters = new SqlParameter[13];
            Int32 index = -1;

            index++;
            parameters[index] = new SqlParameter("@varSentencia", "SELECT_COMPRAS_BARRAS_M_LOTE");
            index++;
            parameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++;
            parameters[index] = new SqlParameter("@varCodigoBarras", strCodigoBarras);
            index++;
            parameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++;
            parameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++;
            parameters[index] = new SqlParameter("@intMarID", intMarca);
            index++;
            parameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++;
            parameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++;
            parameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++;
            parameters[index] = new SqlParameter("@intSinID", intIDSintoma);
            index++;
            parameters[index] = new SqlParameter("@intProID", intIDProveedor);
            index++;
            parameters[index] = new SqlParameter("@intMinMax", intActualVsSugerido);
            index++;
            // The intBogId argument is sent under the parameter name @intBodID.
            parameters[index] = new SqlParameter("@intBodID", intBogId);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, parameters))
            {
                while (sdrReader.Read())
                {
                    // The only search that uses funMakeAll. Its rows must also carry
                    // PROMEDIODIARIO and PROMEDIOSEMANAL, and its objects get those averages but
                    // keep PRD_TIPO_PERCHA and PRD_TIPO_BANDEJA null.
                    clsCompra obj = funMakeAll(sdrReader);

                    list.Add(obj);
                }
            }

            return list;
        }

        //Reporte de producto y proveedor por existencias maximas y minimas
        public static List<clsCompra> funSelectProductoComprasReporteMaxMin(string strCodigo, string strCodigoBarras, int intTipoProd, string strDescripcion, int intMarca,
            string strCategoria, string strTipoUnidad, int intEmpID, int intIDSintoma, int intIDProveedor, int intActualVsSugerido, int intBogId)
        {
            List<clsCompra> list = new List<clsCompra>();

            // Same thirteen parameters, in the same order, as funSelectProductoComprasBarrasMLote.
            SqlParameter[] parameters = new SqlParameter[13];
            Int32 index = -1;

            index++;
            parameters[index] = new SqlParameter("@varSentencia", "SELECT_COMPRAS_REPORTE_MAX_MIN");
            index++;
            parameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++;
            parameters[index] = new SqlParameter("@varCodigoBarras", strCodigoBarras);
            index++;
            parameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++;
            parameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++;
            parameters[index] = new SqlParameter("@intMarID", intMarca);
            index++;
            parameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++;
            parameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++;
            parameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++;
            parameters[index] = new SqlParameter("@intSinID", intIDSintoma);
            index++;
            parameters[index] = new SqlParameter("@intProID", intIDProveedor);
            index++;
            parameters[index] = new SqlParameter("@intMinMax", intActualVsSugerido);
            index++;
            parameters[index] = new SqlParameter("@intBodID", intBogId);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, parameters))
            {
                while (sdrReader.Read())
                {
                    // Although the parameters match the lot search, rows here go through funMake,
                    // so the averages stay 0 and the shelf fields are filled.
                    clsCompra obj = funMake(sdrReader);

                    list.Add(obj);
                }
            }

            return list;
        }

        //Busqueda de producto y proveedor por codigo sap
        public static List<clsCompra> funSelectProductoComprasSAP(string strCodigo, string strCodigoBarras, int intTipoProd, string strDescripcion, int intMarca,
            string strCategoria, string strTipoUnidad, int intEmpID, int intIDSintoma, int intIDProveedor, int intActualVsSugerido)
        {
            List<clsCompra> list = new List<clsCompra>();

            SqlParameter[] parameters = new SqlParameter[12];
            Int32 index = -1;

            index++;
            // Only the sentence differs from funSelectProductoCompras; the twelve parameters and
            // funMake mapping are identical.
            parameters[index] = new SqlParameter("@varSentencia", "SELECT_COMPRAS_SAP");
            index++;
            parameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++;
            parameters[index] = new SqlParameter("@varCodigoBarras", strCodigoBarras);
            index++;
            parameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++;
            parameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++;
            parameters[index] = new SqlParameter("@intMarID", intMarca);
            index++;
            parameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++;
            parameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++;
            parameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++;
            parameters[index] = new SqlParameter("@intSinID", intIDSintoma);
            index++;
            parameters[index] = new SqlParameter("@intProID", intIDProveedor);
            index++;
            parameters[index] = new SqlParameter("@intMinMax", intActualVsSugerido);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, parameters))
            {
                while (sdrReader.Read())
                {
                    clsCompra obj = funMake(sdrReader);

                    list.Add(obj);
                }
            }

            return list;
        }

        //Busqueda de producto y proveedor que no concider con el stock actual vs el stock sugerido
        public static List<clsCompra> funSelectProductoComprasNoti(string strCodigo, string strCodigoBarras, int intTipoProd, string strDescripcion, int intMarca,
            string strCategoria, string strTipoUnidad, int intEmpID, int intIDSintoma, int intIDProveedor, int intActualVsSugerido, int intBogID)
        {

            // Takes the thirteen-parameter form with @intBodID, like the lot and report searches.
            List<clsCompra> list = new List<clsCompra>();

            SqlParameter[] parameters = new SqlParameter[13];
            Int32 index = -1;

            index++;
            // Fixed sentence for this search; all other inputs pass through unchanged.
            parameters[index] = new SqlParameter("@varSentencia", "SELECT_COMPRAS_NOT");
            index++;
            parameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++;
            parameters[index] = new SqlParameter("@varCodigoBarras", strCodigoBarras);
            index++;
            parameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++;
            parameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++;
            parameters[index] = new SqlParameter("@intMarID", intMarca);
            index++;
            parameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++;
            parameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++;
            parameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++;
            parameters[index] = new SqlParameter("@intSinID", intIDSintoma);
            index++;
            parameters[index] = new SqlParameter("@intProID", intIDProveedor);
            index++;
            parameters[index] = new SqlParameter("@intMinMax", intActualVsSugerido);
            index++;
            parameters[index] = new SqlParameter("@intBodID", intBogID);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, parameters))
            {
                while (sdrReader.Read())
                {
                    // Rows use funMake, so the weekly and daily averages on these objects stay 0.
                    clsCompra obj = funMake(sdrReader);

                    list.Add(obj);
                }
            }

            return list;
        }

        //Busqueda de ofertas de compras en el PVF
        public static List<clsCompra> funSelectOferta(int intPruID, decimal decPVF, decimal decDescuento, int intBonificacion, int intEmpID)
        {
            List<clsCompra> list = new List<clsCompra>();

            // Six slots: none of the product filters is sent, only the sentence, company, id and
            // the three price values.
            SqlParameter[] parameters = new SqlParameter[6];
            Int32 index = -1;

            index++;
            parameters[index] = new SqlParameter("@varSentencia", "SELECT_OFERTAS");
            index++;
            parameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++;
            // intPruID is sent under the name @intID.
            parameters[index] = new SqlParameter("@intID", intPruID);
            index++;
            parameters[index] = new SqlParameter("@decPVF", decPVF);
            index++;
            parameters[index] = new SqlParameter("@decDescuento", decDescuento);
            index++;
            parameters[index] = new SqlParameter("@intBonificacion", intBonificacion);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, parameters))
            {
                while (sdrReader.Read())
                {
                    // Rows are built by funMake, so whatever this sentence returns must still
                    // include every column funMake reads without a DBNull check.
                    clsCompra obj = funMake(sdrReader);

                    list.Add(obj);
                }
            }

            return list;
        }

        //Actulizar Plan de Compras
        public int funUpdatePlan(SqlTransaction tran)
        {
            int result = 0;
            // Eight slots filled from this instance's properties, so PRD_ID, TER_ID, INV_EMP_ID
            // and the three price values must be loaded or set before the call.
            SqlParameter[] parameters = new SqlParameter[8];
            Int32 index = -1;

            index++;
            parameters[index] = new SqlParameter("@varSentencia", "UPDATE_PLAN");
            index++;
            parameters[index] = new SqlParameter("@intPrdID", this.PRD_ID);
            index++;
            parameters[index] = new SqlParameter("@intTerID", this.TER_ID);
            index++;
            parameters[index] = new SqlParameter("@intEmpID", this.INV_EMP_ID);
            index++;
            parameters[index] = new SqlParameter("@varUsuarioCrea", this.TER_RAZONSOCIAL);
            index++;
            parameters[index] = new SqlParameter("@decPVF", this.PPR_PVF);
            index++;
            parameters[index] = new SqlParameter("@decDescuento", this.PPR_PTJE_DESCUENTO);
            index++;
            parameters[index] = new SqlParameter("@intBonificacion", this.PPR_BONIFICACION);


            // A null transaction runs the call on a connection chosen by the database constant. A
            // non-null one runs it inside the caller's transaction, so committing or rolling back
            // stays with the caller.
            if (tran == null)
                result = System.Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, parameters));
            else
                result = System.Convert.ToInt32(SqlData.Scalar(tran, strSP, parameters));


            return result;
        }

        /// <summary>
        /// Sends a caller-chosen sentence with a document id and user, inside the given transaction
        /// when there is one, and returns the procedure's scalar as int. It reads no instance
        /// property, so the result does not depend on which clsCompra it is called on.
        /// </summary>
        public int funAnulaCompra(SqlTransaction tran, string strSentencia,
            string strMotivo, int intDocID, string strUsuario)
        {
            int result = 0;

            // Four parameters only; no other procedure parameter is supplied by this call.
            SqlParameter[] parameters = new SqlParameter[4];
            Int32 index = -1;

            index++;
            parameters[index] = new SqlParameter("@varSentencia", strSentencia);
            index++;
            parameters[index] = new SqlParameter("@varPrdID", strMotivo);
            index++;
            parameters[index] = new SqlParameter("@intID", intDocID);
            index++;
            parameters[index] = new SqlParameter("@varUsuarioCrea", strUsuario);

            // Same transaction rule as funUpdatePlan: null means a separate call on the constant's
            // connection, otherwise the caller's transaction.
            if (tran == null)
                result = System.Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, parameters));
            else
                result = System.Convert.ToInt32(SqlData.Scalar(tran, strSP, parameters));

            return result;
        }

        /// <summary>
        /// Takes no transaction argument, so it cannot be handed the SqlTransaction used by
        /// funUpdatePlan or funAnulaCompra. Like funAnulaCompra, it uses only its arguments and no
        /// instance property.
        /// </summary>
        public int funUpdateCompra(string strSentencia, string strReferencia, int intTerId, decimal decDOC_SUBTOTAL,
            decimal decDOC_TOTAL_DESCUENTO, decimal decDOC_IMPUESTO_CERO, decimal decDOC_IMPUESTO_IVA,
            decimal decDOC_TOTAL, decimal decDOC_VALOR_IVA, string strUsuario, string strReferenciaNew, string strAutorizacion, string strAutorizacionNew)
        {
            int result = 0;
            SqlParameter[] parameters = new SqlParameter[13];
            Int32 index = -1;

            index++;
            parameters[index] = new SqlParameter("@varSentencia", strSentencia);
            index++;
            // strReferencia is sent under @varCodigo, the same parameter name the searches fill
            // with a product code.
            parameters[index] = new SqlParameter("@varCodigo", strReferencia);
            index++;
            parameters[index] = new SqlParameter("@intTerID", intTerId);
            index++;
            // The six decimal totals pass through unchanged, with no sum or check among them here.
            // Any agreement between subtotal, discount, tax and total therefore depends on the
            // values the caller passes in.
            parameters[index] = new SqlParameter("@decDOC_SUBTOTAL", decDOC_SUBTOTAL);
            index++;
            parameters[index] = new SqlParameter("@decDOC_TOTAL_DESCUENTO", decDOC_TOTAL_DESCUENTO);
            index++;
            parameters[index] = new SqlParameter("@decDOC_IMPUESTO_CERO", decDOC_IMPUESTO_CERO);
            index++;
            parameters[index] = new SqlParameter("@decDOC_IMPUESTO_IVA", decDOC_IMPUESTO_IVA);
            index++;
            parameters[index] = new SqlParameter("@decDOC_TOTAL", decDOC_TOTAL);
            index++;
            parameters[index] = new SqlParameter("@decDOC_VALOR_IVA", decDOC_VALOR_IVA);
            index++;
            parameters[index] = new SqlParameter("@varUsuarioCrea", strUsuario);
            index++;
            parameters[index] = new SqlParameter("@varReferenciaNew", strReferenciaNew);
            index++;
            parameters[index] = new SqlParameter("@varAutorizacion", strAutorizacion);
            index++;
            parameters[index] = new SqlParameter("@varAutorizacionNew", strAutorizacionNew);


            // The scalar is converted the same way as in funUpdatePlan, so a null scalar gives 0
            // and DBNull throws.
            result = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, parameters));

            return result;
        }

        /// <summary>
        /// Builds one object from the reader's current row; the caller must already have called
        /// Read, and the reader must not advance until this returns.
        /// </summary>
        private static clsCompra funMake(SqlDataReader sdrReader)
        {
            clsCompra objCompra = new clsCompra();

            // Each guarded text column maps DBNull to an empty string, so these properties are
            // never null after a load.
            objCompra.PRD_CODIGO = sdrReader["PRD_CODIGO"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_CODIGO"]) : "";
            // No DBNull check: a null value makes Convert.ToInt32 throw InvalidCastException, and
            // a missing column makes the indexer throw IndexOutOfRangeException. Either one ends
            // the whole search.
            objCompra.TER_ID = Convert.ToInt32(sdrReader["TER_ID"]);
            objCompra.TER_RAZONSOCIAL = sdrReader["TER_RAZONSOCIAL"] != DBNull.Value ? Convert.ToString(sdrReader["TER_RAZONSOCIAL"]) : "";

            objCompra.PRU_ID = Convert.ToInt32(sdrReader["PRU_ID"]);
            objCompra.PRD_ID = Convert.ToInt32(sdrReader["PRD_ID"]);
            objCompra.PRD_DESCRIPCION = sdrReader["PRD_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_DESCRIPCION"]) : "";

            objCompra.UDM_ID = Convert.ToInt32(sdrReader["UDM_ID"]);
            objCompra.UDM_DESCRIPCION = sdrReader["UDM_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["UDM_DESCRIPCION"]) : "";
            // Guarded numbers fall back to 0; a null PRU_FACTOR yields 0, while a stored 12 yields
            // 12.
            objCompra.PRU_FACTOR = sdrReader["PRU_FACTOR"] != DBNull.Value ? Convert.ToInt32(sdrReader["PRU_FACTOR"]) : 0;

            objCompra.PPR_PVF = sdrReader["PPR_PVF"] != DBNull.Value ? Convert.ToDecimal(sdrReader["PPR_PVF"]) : 0;
            objCompra.PPR_PTJE_DESCUENTO = sdrReader["PPR_PTJE_DESCUENTO"] != DBNull.Value ? Convert.ToDecimal(sdrReader["PPR_PTJE_DESCUENTO"]) : 0;

            objCompra.PPC_PVP = sdrReader["PPC_PVP"] != DBNull.Value ? Convert.ToDecimal(sdrReader["PPC_PVP"]) : 0;

            objCompra.INV_EMP_ID = Convert.ToInt32(sdrReader["INV_EMP_ID"]);

            objCompra.INV_EXISTENCIA_MINIMA = sdrReader["INV_EXISTENCIA_MINIMA"] != DBNull.Value ? Convert.ToInt32(sdrReader["INV_EXISTENCIA_MINIMA"]) : 0;
            objCompra.INV_EXISTENCIA_MAXIMA = sdrReader["INV_EXISTENCIA_MAXIMA"] != DBNull.Value ? Convert.ToInt32(sdrReader["INV_EXISTENCIA_MAXIMA"]) : 0;
            objCompra.INV_EXISTENCIA_ACTUAL = sdrReader["INV_EXISTENCIA_ACTUAL"] != DBNull.Value ? Convert.ToInt32(sdrReader["INV_EXISTENCIA_ACTUAL"]) : 0;
            objCompra.COM_CANTIDAD_PEDIDO = sdrReader["COM_CANTIDAD_PEDIDO"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_CANTIDAD_PEDIDO"]) : 0;
            objCompra.COM_VALOR_PEDIDO = sdrReader["COM_VALOR_PEDIDO"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_VALOR_PEDIDO"]) : 0;

            // These two are unguarded as well, so every sentence that uses funMake must return
            // PRD_IVA and PPR_BONIFICACION non-null in every row.
            objCompra.PRD_IVA = Convert.ToInt32(sdrReader["PRD_IVA"]);
            objCompra.PPR_BONIFICACION = Convert.ToInt32(sdrReader["PPR_BONIFICACION"]);

            // Only these two columns may be absent. If the result set lacks either one, the
            // indexer throws and the catch sets both fields. Example: a row with PRD_TIPO_PERCHA =
            // "A" but no PRD_TIPO_BANDEJA column ends with both fields set to a single space, and
            // the "A" is lost.
            try
            {
                objCompra.PRD_TIPO_PERCHA = sdrReader["PRD_TIPO_PERCHA"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_TIPO_PERCHA"]) : "";
                objCompra.PRD_TIPO_BANDEJA = sdrReader["PRD_TIPO_BANDEJA"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_TIPO_BANDEJA"]) : "";
                return objCompra;
            }
            catch (Exception)
            {
                // A single space rather than the empty string used for a null column, so a caller
                // can tell an absent column from a null one.
                objCompra.PRD_TIPO_PERCHA = " ";
                objCompra.PRD_TIPO_BANDEJA = " ";
                return objCompra;
            }

        }

        /// <summary>
        /// Same mapping as funMake for the shared columns, plus the two averages. It has no
        /// try/catch, so every column it reads must be present or the lot search throws.
        /// </summary>
        private static clsCompra funMakeAll(SqlDataReader sdrReader)
        {
            clsCompra objCompra = new clsCompra();

            objCompra.PRD_CODIGO = sdrReader["PRD_CODIGO"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_CODIGO"]) : "";
            objCompra.TER_ID = Convert.ToInt32(sdrReader["TER_ID"]);
            objCompra.TER_RAZONSOCIAL = sdrReader["TER_RAZONSOCIAL"] != DBNull.Value ? Convert.ToString(sdrReader["TER_RAZONSOCIAL"]) : "";

            objCompra.PRU_ID = Convert.ToInt32(sdrReader["PRU_ID"]);
            objCompra.PRD_ID = Convert.ToInt32(sdrReader["PRD_ID"]);
            objCompra.PRD_DESCRIPCION = sdrReader["PRD_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_DESCRIPCION"]) : "";

            objCompra.UDM_ID = Convert.ToInt32(sdrReader["UDM_ID"]);
            objCompra.UDM_DESCRIPCION = sdrReader["UDM_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["UDM_DESCRIPCION"]) : "";
            objCompra.PRU_FACTOR = sdrReader["PRU_FACTOR"] != DBNull.Value ? Convert.ToInt32(sdrReader["PRU_FACTOR"]) : 0;

            objCompra.PPR_PVF = sdrReader["PPR_PVF"] != DBNull.Value ? Convert.ToDecimal(sdrReader["PPR_PVF"]) : 0;
            objCompra.PPR_PTJE_DESCUENTO = sdrReader["PPR_PTJE_DESCUENTO"] != DBNull.Value ? Convert.ToDecimal(sdrReader["PPR_PTJE_DESCUENTO"]) : 0;

            objCompra.PPC_PVP = sdrReader["PPC_PVP"] != DBNull.Value ? Convert.ToDecimal(sdrReader["PPC_PVP"]) : 0;

            objCompra.INV_EMP_ID = Convert.ToInt32(sdrReader["INV_EMP_ID"]);

            objCompra.INV_EXISTENCIA_MINIMA = sdrReader["INV_EXISTENCIA_MINIMA"] != DBNull.Value ? Convert.ToInt32(sdrReader["INV_EXISTENCIA_MINIMA"]) : 0;
            objCompra.INV_EXISTENCIA_MAXIMA = sdrReader["INV_EXISTENCIA_MAXIMA"] != DBNull.Value ? Convert.ToInt32(sdrReader["INV_EXISTENCIA_MAXIMA"]) : 0;
            objCompra.INV_EXISTENCIA_ACTUAL = sdrReader["INV_EXISTENCIA_ACTUAL"] != DBNull.Value ? Convert.ToInt32(sdrReader["INV_EXISTENCIA_ACTUAL"]) : 0;
            objCompra.COM_CANTIDAD_PEDIDO = sdrReader["COM_CANTIDAD_PEDIDO"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_CANTIDAD_PEDIDO"]) : 0;
            objCompra.COM_VALOR_PEDIDO = sdrReader["COM_VALOR_PEDIDO"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_VALOR_PEDIDO"]) : 0;

            objCompra.PRD_IVA = Convert.ToInt32(sdrReader["PRD_IVA"]);
            objCompra.PPR_BONIFICACION = Convert.ToInt32(sdrReader["PPR_BONIFICACION"]);

            // Daily average falls back to 0, unlike the weekly one on the next line.
            objCompra.PROMEDIODIARIO = sdrReader["PROMEDIODIARIO"] != DBNull.Value ? Convert.ToDecimal(sdrReader["PROMEDIODIARIO"]) : 0;
            objCompra.PROMEDIOSEMANAL = sdrReader["PROMEDIOSEMANAL"] != DBNull.Value ? Convert.ToDecimal(sdrReader["PROMEDIOSEMANAL"]) : -1;
            // PRD_TIPO_PERCHA and PRD_TIPO_BANDEJA are never assigned here, so objects from this
            // factory keep them null.
            return objCompra;
        }
    }
}
