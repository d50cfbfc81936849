/*
 * Reads and writes inventory rows through a single stored procedure, where the @varSentencia
 * argument selects the operation each method asks for. The static select methods turn their
 * arguments into a SqlParameter array and open a reader on the Constantes.BDD_PUNTO_VENTA database
 * through SqlData.Reader. They then either map each row into a new clsInventario with funMake or
 * funMakeReporte, or load the whole result into a DataTable. The instance methods run the other
 * way: the caller fills the properties first, then the method copies them into parameters, runs
 * SqlData.Scalar and returns the scalar as an int. Every write takes an optional SqlTransaction
 * and runs on its own when that argument is null.
 */
using Datos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace InventarioLogica
{
    /// <summary>
    /// Marked serializable so instances can pass through .NET serialization. Every property is an
    /// int, decimal, string or DateTime, so adding a member of a non-serializable type would make
    /// serializing an instance throw.
    /// </summary>
    [Serializable]
    public class clsInventario
    {

        #region Miembros

        #region Campos

        const string strSP = "prc_ptv_mantenimiento_inventario";

        #endregion

        #region Propiedades

        /// <summary>
        /// The properties serve two roles: they are the row shape that funMake and funMakeReporte
        /// fill, and they are the input the write methods read. Several writes send a property
        /// under a procedure parameter whose name does not match it, so the value a property must
        /// hold before a write depends on which write is called.
        /// </summary>
        public int PRU_ID { get; set; }
        public int PRD_ID { get; set; }
        public string PRD_DESCRIPCION { get; set; }
        public decimal UDM_ID { get; set; }
        public string UDM_DESCRIPCION { get; set; }
        public string PRU_TIPO_UNIDAD { get; set; }
        /// <summary>
        /// Both mappers store 0 here when the column is null, so 0 cannot be told apart from a
        /// missing factor after mapping.
        /// </summary>
        public int PRU_FACTOR { get; set; }
        public int PRU_ESTADO { get; set; }
        public int INV_ID { get; set; }
        public int INV_EMP_ID { get; set; }
        public int INV_EXISTENCIA_MINIMA { get; set; }
        public int INV_EXISTENCIA_MAXIMA { get; set; }
        public int INV_EXISTENCIA_ACTUAL { get; set; }
        public int INV_EXISTENCIA_RESERVADA { get; set; }
        public decimal INV_ESTADO { get; set; }
        public string INV_USUARIO_CREA { get; set; }
        public DateTime INV_FECHA_CREA { get; set; }
        public string INV_USUARIO_MODIFICA { get; set; }
        public DateTime INV_FECHA_MODIFICA { get; set; }
        /// <summary>
        /// Among the lot properties only DEI_LOTE, DEI_COSTO, DEI_PVF and DEI_MARGEN are ever
        /// filled from a row, and only by funMakeReporte. Rows built by funMake leave DEI_LOTE null
        /// and the decimals at 0.
        /// </summary>
        public string DEI_LOTE { get; set; }
        /// <summary>
        /// Neither mapper reads the two lot dates, so they stay at DateTime.MinValue unless the
        /// caller sets them. That value lies below the range of the SQL datetime type, so
        /// funUpdateCompra, funUpdateDevolucion, funUpdateBonificacionConsignacion and
        /// funUpdateInventarioLoteProd fail on send if the dates they read are left unset.
        /// </summary>
        public DateTime DEI_FECHA_ELABORACION { get; set; }
        public DateTime DEI_FECHA_CADUCIDAD { get; set; }
        public decimal DEI_COSTO { get; set; }
        public decimal DEI_PVF { get; set; }
        public decimal DEI_MARGEN { get; set; }
        /// <summary>
        /// Filled only by funMakeReporte. It stores a single space in both PRD_TIPO_PERCHA and
        /// PRD_TIPO_BANDEJA when reading either column throws, and "" when the column is present
        /// but null.
        /// </summary>
        public string PRD_TIPO_PERCHA { get; set; }
        public string PRD_TIPO_BANDEJA { get; set; }

        #endregion

        #endregion

        #region Constructores

        /// <summary>
        /// Leaves every property at its default. The mappers use it and then set only the columns
        /// they read, and callers use it to build an instance whose properties they fill before a
        /// write.
        /// </summary>
        public clsInventario() 
        { 
        
        }
        /// <summary>
        /// Sets INV_ID only. A write called on such an instance sends 0, null or DateTime.MinValue
        /// for every other property it reads.
        /// </summary>
        public clsInventario(int INV_ID)
        {
            this.INV_ID = INV_ID;
        }
        #endregion

        #region Métodos

        #region Métodos de Carga y Actualización

        /// <summary>
        /// Runs the procedure with a caller-chosen sentence and the full ten-parameter filter set,
        /// mapping rows through funMake. The sentence must therefore return every column funMake
        /// reads. The result is a new list that is empty when no rows come back, never null.
        /// </summary>
        public static List<clsInventario> funSelectPorSentencia(string strSentencia, string strCodigo, string strCodigoBarras,
        int intTipoProd, string strDescripcion, int intMarca,
        string strCategoria, string strTipoUnidad, int intEmpID, int intBodega)
        {
            List<clsInventario> lstInventario = new List<clsInventario>();
            // The array length must equal the number of parameters written below. index starts at
            // -1 and each pre-increment moves to the next slot, so the ten writes fill slots 0
            // through 9. Adding an eleventh line without growing the array throws
            // IndexOutOfRangeException on that write.
            SqlParameter[] sqlParameters = new SqlParameter[10];

            int index = -1;
            // Each parameter's SQL type is inferred from the CLR value. Strings go as text, ints
            // as integers and DateTime as datetime, so passing a decimal into an int argument's
            // place is impossible here, but a null string is sent as-is.
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", strSentencia);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@varCodigoBarras", strCodigoBarras);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++; sqlParameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", intMarca);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);
            

            // The using block disposes the reader after the last row is read. It also disposes it
            // when funMake throws partway through, in which case the rows mapped so far are
            // dropped together with the list.
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                // Read returns false at the end of the result, or immediately on an empty result,
                // so the loop can run zero times.
                while (sdrReader.Read())
                {
                    // Each row becomes a new instance appended in the order the procedure returns
                    // rows. Duplicate rows are kept as separate entries.
                    clsInventario Inventario = funMake(sdrReader);
                    lstInventario.Add(Inventario);
                }
            }

            return lstInventario;
        }

        /// <summary>
        /// Sends exactly the same ten parameters as funSelectPorSentencia. The only difference is
        /// that rows go through funMakeReporte, which additionally needs DEI_PVF, DEI_COSTO,
        /// DEI_LOTE and DEI_MARGEN in the result.
        /// </summary>
        public static List<clsInventario> funSelectPorSentenciaAll(string strSentencia, string strCodigo, string strCodigoBarras,
        int intTipoProd, string strDescripcion, int intMarca,
        string strCategoria, string strTipoUnidad,int intEmpID, int intBodega)
        {
            List<clsInventario> lstInventario = new List<clsInventario>();
            SqlParameter[] sqlParameters = new SqlParameter[10];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", strSentencia);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@varCodigoBarras", strCodigoBarras);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++; sqlParameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", intMarca);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                while (sdrReader.Read())
                {
                    // A sentence whose result lacks any of the four DEI_ columns makes
                    // funMakeReporte throw outside its try block, which ends the whole read.
                    clsInventario Inventario = funMakeReporte(sdrReader);
                    lstInventario.Add(Inventario);
                }
            }

            return lstInventario;
        }

        /// <summary>
        /// Same ten parameters as funSelectPorSentencia, but the sentence is fixed to
        /// SELECT_PRODUCTO, so callers cannot redirect it to another branch. Rows map through
        /// funMake.
        /// </summary>
        public static List<clsInventario> funSelectPorProducto(string strCodigo, string strCodigoBarras,
        int intTipoProd, string strDescripcion, int intMarca,
        string strCategoria, string strTipoUnidad, int intEmpID, int intBodega)
        {
            List<clsInventario> lstInventario = new List<clsInventario>();
            SqlParameter[] sqlParameters = new SqlParameter[10];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "SELECT_PRODUCTO");
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@varCodigoBarras", strCodigoBarras);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++; sqlParameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", intMarca);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);


            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                while (sdrReader.Read())
                {
                    clsInventario Inventario = funMake(sdrReader);
                    lstInventario.Add(Inventario);
                }
            }

            return lstInventario;
        }

        /// <summary>
        /// Lookup by barcode within one company and warehouse, sending only four parameters. The
        /// procedure parameters that are not sent take whatever defaults the procedure declares. A
        /// barcode with no match yields an empty list, so callers must check Count before taking
        /// element 0.
        /// </summary>
        public static List<clsInventario> funSelectPorBarras(string strCodigoBarras, int intEmpID, int intBodega)
        {
            List<clsInventario> lstInventario = new List<clsInventario>();
            // Four slots for four writes. Filters used by the other selects, such as @varCodigo or
            // @intTprID, are omitted rather than sent empty.
            SqlParameter[] sqlParameters = new SqlParameter[4];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "SELECT_POR_BARRAS");
            index++; sqlParameters[index] = new SqlParameter("@varCodigoBarras", strCodigoBarras);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);


            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                while (sdrReader.Read())
                {
                    clsInventario Inventario = funMake(sdrReader);
                    lstInventario.Add(Inventario);
                }
            }

            return lstInventario;
        }

        public static List<clsInventario> funSelectPorCodigo(string strCodigo, int intEmpID, int intBodega)
        {
            List<clsInventario> lstInventario = new List<clsInventario>();
            SqlParameter[] sqlParameters = new SqlParameter[4];
            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "SELECT_POR_CODIGO");
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                while (sdrReader.Read())
                {
                    clsInventario Inventario = funMake(sdrReader);
                    lstInventario.Add(Inventario);
                }
            }
            return lstInventario;
        }

        public static List<clsInventario> funSelectPorParam(string strCodigo,
        int intTipoProd, string strDescripcion, int intMarca,
        string strCategoria, string strTipoUnidad, int intEmpID, int intBodega)
        {
            List<clsInventario> lstInventario = new List<clsInventario>();
            // Nine slots, one fewer than funSelectPorProducto because the barcode parameter is
            // left out.
            SqlParameter[] sqlParameters = new SqlParameter[9];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "SELECT_INVENTARIO");
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++; sqlParameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", intMarca);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                while (sdrReader.Read())
                {
                    clsInventario Inventario = funMake(sdrReader);
                    lstInventario.Add(Inventario);
                }
            }

            return lstInventario;
        }

        /// <summary>
        /// Fixes the sentence to SELECT_INVENTARIO_LOTE and adds intTodos to the filter set. Rows
        /// map through funMake, so any lot columns in the result are not copied into the instances.
        /// funSelectPorParamLoteDT sends the same parameters and keeps every column.
        /// </summary>
        public static List<clsInventario> funSelectPorParamLote(string strCodigo,
        int intTipoProd, string strDescripcion, int intMarca,
        string strCategoria, string strTipoUnidad, int intEmpID, int intBodega, int intTodos)
        {
            List<clsInventario> lstInventario = new List<clsInventario>();
            SqlParameter[] sqlParameters = new SqlParameter[10];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "SELECT_INVENTARIO_LOTE");
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++; sqlParameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", intMarca);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);
            // intTodos travels under the procedure's name @intMinMax. The name of the method
            // argument plays no part in the call.
            index++; sqlParameters[index] = new SqlParameter("@intMinMax", intTodos);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                while (sdrReader.Read())
                {
                    clsInventario Inventario = funMake(sdrReader);
                    lstInventario.Add(Inventario);
                }
            }

            return lstInventario;
        }

        /// <summary>
        /// Identical to funSelectPorParamLote, with the same ten parameters and funMake mapping,
        /// except that the sentence is SELECT_INVENTARIO_LOTESAP.
        /// </summary>
        public static List<clsInventario> funSelectPorParamLoteSAP(string strCodigo,
        int intTipoProd, string strDescripcion, int intMarca,
        string strCategoria, string strTipoUnidad, int intEmpID, int intBodega, int intTodos)
        {
            List<clsInventario> lstInventario = new List<clsInventario>();
            SqlParameter[] sqlParameters = new SqlParameter[10];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "SELECT_INVENTARIO_LOTESAP");
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++; sqlParameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", intMarca);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);
            index++; sqlParameters[index] = new SqlParameter("@intMinMax", intTodos);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                while (sdrReader.Read())
                {
                    clsInventario Inventario = funMake(sdrReader);
                    lstInventario.Add(Inventario);
                }
            }

            return lstInventario;
        }

        /// <summary>
        /// Table form with a caller-chosen sentence and the ten lot-filter parameters. The table's
        /// columns are exactly those of the result, so it keeps columns that funMake would drop,
        /// and nothing here checks their names.
        /// </summary>
        public static DataTable funSelectPorParamLoteDTProd(string strSentencia,string strCodigo, int intTipoProd,
        string strDescripcion, int intMarca, string strCategoria, string strTipoUnidad, int intEmpID, int intBodega, int intTodos)
        {
            // A fresh table per call. Its columns are created by Load from the reader's schema
            // rather than declared here.
            DataTable dt = new DataTable();
            SqlParameter[] sqlParameters = new SqlParameter[10];
            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", strSentencia);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++; sqlParameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", intMarca);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);
            index++; sqlParameters[index] = new SqlParameter("@intMinMax", intTodos);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                // DataTable.Load builds the column schema from the reader and then copies the
                // rows. An empty result still yields the columns, with Rows.Count equal to 0.
                dt.Load(sdrReader);
            }

            return dt;
        }

        /// <summary>
        /// Same sentence SELECT_INVENTARIO_LOTE and same ten parameters as funSelectPorParamLote,
        /// but it returns the loaded table instead of mapped instances.
        /// </summary>
        public static DataTable funSelectPorParamLoteDT(string strCodigo, int intTipoProd,
        string strDescripcion, int intMarca, string strCategoria, string strTipoUnidad, int intEmpID, int intBodega, int intTodos)
        {
            DataTable dt = new DataTable();
            SqlParameter[] sqlParameters = new SqlParameter[10];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "SELECT_INVENTARIO_LOTE");
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++; sqlParameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", intMarca);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);
            index++; sqlParameters[index] = new SqlParameter("@intMinMax", intTodos);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                dt.Load(sdrReader);
            }

            return dt;
        }

        /// <summary>
        /// Table form of funSelectPorParamLoteSAP, with the same ten parameters and the sentence
        /// SELECT_INVENTARIO_LOTESAP.
        /// </summary>
        public static DataTable funSelectPorParamLoteSAPDT(string strCodigo, int intTipoProd,
        string strDescripcion, int intMarca, string strCategoria, string strTipoUnidad, int intEmpID, int intBodega, int intTodos)
        {
            DataTable dt = new DataTable();
            SqlParameter[] sqlParameters = new SqlParameter[10];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "SELECT_INVENTARIO_LOTESAP");
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++; sqlParameters[index] = new SqlParameter("@varDescripcion", strDescripcion);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", intMarca);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);
            index++; sqlParameters[index] = new SqlParameter("@intMinMax", intTodos);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                dt.Load(sdrReader);
            }

            return dt;
        }

        /// <summary>
        /// First of three overloads that run a caller-chosen report sentence and map through
        /// funMakeReporte. This one sends nine parameters, with no description filter and no lot.
        /// C# chooses among the overloads by argument list: nine arguments here, ten when a string
        /// strCodSAP follows, and twelve when three ints follow.
        /// </summary>
        public static List<clsInventario> funSelectExistenciasValorizadas(string strCodigo, int intTipoProd, int intMinMax,
        int intMarca, string strCategoria, string strTipoUnidad, int intEmpID, string strSentencia, int intBodega)
        {
            List<clsInventario> lstInventario = new List<clsInventario>();

            // Nine slots. @varDescripcion and @varCodigoBarras are not among them, so the report
            // sentences reached through this overload get no description or barcode filter.
            SqlParameter[] sqlParameters = new SqlParameter[9];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", strSentencia);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++; sqlParameters[index] = new SqlParameter("@intMinMax", intMinMax);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", intMarca);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                while (sdrReader.Read())
                {
                    clsInventario Inventario = funMakeReporte(sdrReader);
                    lstInventario.Add(Inventario);
                }
            }

            return lstInventario;
        }

        public static List<clsInventario> funSelectExistenciasValorizadas(string strCodigo, int intTipoProd, int intMinMax,
        int intMarca, string strCategoria, string strTipoUnidad, int intEmpID, string strSentencia, int intBodega,
        string strCodSAP)
        {
            List<clsInventario> lstInventario = new List<clsInventario>();

            SqlParameter[] sqlParameters = new SqlParameter[10];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", strSentencia);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++; sqlParameters[index] = new SqlParameter("@intMinMax", intMinMax);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", intMarca);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);
            // The tenth slot. It is the only difference from the nine-argument overload, so the
            // report sentence receives a lot value here and none there.
            index++; sqlParameters[index] = new SqlParameter("@varLote", strCodSAP);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                while (sdrReader.Read())
                {
                    clsInventario Inventario = funMakeReporte(sdrReader);
                    lstInventario.Add(Inventario);
                }
            }
            return lstInventario;
        }

        public static List<clsInventario> funSelectExistenciasValorizadas(string strCodigo, int intTipoProd, int intMinMax,
        int intMarca, string strCategoria, string strTipoUnidad, int intEmpID, string strSentencia, int intBodega,
        int intIVA, int intICE, int intCONSEP)
        {
            List<clsInventario> lstInventario = new List<clsInventario>();

            // Twelve slots: the nine of the first overload plus the three integer arguments.
            SqlParameter[] sqlParameters = new SqlParameter[12];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", strSentencia);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++; sqlParameters[index] = new SqlParameter("@intMinMax", intMinMax);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", intMarca);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);
            // intIVA goes in @intMinima, intICE in @intMaxima and intCONSEP in @intActual.
            // Swapping two of these lines swaps the values the procedure sees without any compile
            // error, because every argument is an int.
            index++; sqlParameters[index] = new SqlParameter("@intMinima", intIVA);
            index++; sqlParameters[index] = new SqlParameter("@intMaxima", intICE);
            index++; sqlParameters[index] = new SqlParameter("@intActual", intCONSEP);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                while (sdrReader.Read())
                {
                    clsInventario Inventario = funMakeReporte(sdrReader);
                    lstInventario.Add(Inventario);
                }
            }

            return lstInventario;
        }

        public static List<clsInventario> funSelectRotacion(string strCodigo, int intTipoProd, int intMinMax,
        int intMarca, string strCategoria, string strTipoUnidad, int intEmpID, string strSentencia, DateTime datInicio, DateTime datFin, int intBodega)
        {
            List<clsInventario> lstInventario = new List<clsInventario>();

            // Eleven slots: the eight shared filters, two dates and the warehouse.
            SqlParameter[] sqlParameters = new SqlParameter[11];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", strSentencia);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++; sqlParameters[index] = new SqlParameter("@intMinMax", intMinMax);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", intMarca);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++; sqlParameters[index] = new SqlParameter("@datFechaElabora", datInicio);
            index++; sqlParameters[index] = new SqlParameter("@datFechaCaduca", datFin);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                while (sdrReader.Read())
                {
                    clsInventario Inventario = funMakeReporte(sdrReader);
                    lstInventario.Add(Inventario);
                }
            }

            return lstInventario;
        }

        public static List<clsInventario> funSelectRotacionLote(string strCodigo, int intTipoProd, int intMinMax,
        int intMarca, string strCategoria, string strTipoUnidad, int intEmpID, string strSentencia, DateTime datInicio, DateTime datFin, int intBodega, string strLote)
        {
            List<clsInventario> lstInventario = new List<clsInventario>();

            SqlParameter[] sqlParameters = new SqlParameter[12];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", strSentencia);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++; sqlParameters[index] = new SqlParameter("@intMinMax", intMinMax);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", intMarca);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++; sqlParameters[index] = new SqlParameter("@datFechaElabora", datInicio);
            index++; sqlParameters[index] = new SqlParameter("@datFechaCaduca", datFin);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);
            index++; sqlParameters[index] = new SqlParameter("@varLote", strLote);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                while (sdrReader.Read())
                {
                    clsInventario Inventario = funMakeReporte(sdrReader);
                    lstInventario.Add(Inventario);
                }
            }

            return lstInventario;
        }

        /// <summary>
        /// Table form of funSelectRotacionLote with the same twelve parameters. The table keeps
        /// every column the sentence returns instead of only the ones funMakeReporte reads.
        /// </summary>
        public static DataTable funSelectRotacionRep(string strCodigo, int intTipoProd, int intMinMax,
        int intMarca, string strCategoria, string strTipoUnidad, int intEmpID, string strSentencia, DateTime datInicio, DateTime datFin, 
        int intBodega, string strLote)
        {
            DataTable dt = new DataTable();

            SqlParameter[] sqlParameters = new SqlParameter[12];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", strSentencia);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", strCodigo);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", intTipoProd);
            index++; sqlParameters[index] = new SqlParameter("@intMinMax", intMinMax);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", intMarca);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", strCategoria);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", intEmpID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoUnidad);
            index++; sqlParameters[index] = new SqlParameter("@datFechaElabora", datInicio);
            index++; sqlParameters[index] = new SqlParameter("@datFechaCaduca", datFin);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", intBodega);
            index++; sqlParameters[index] = new SqlParameter("@varLote", strLote);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters))
            {
                dt.Load(sdrReader);
            }

            return dt;
        }

        public int funInsert(SqlTransaction tran)
        {
            int intResultado = 0;

            // Ten slots for the ten writes below. Unlike the selects, the parameter order here
            // follows the unit, stock and user fields rather than the filter order.
            SqlParameter[] sqlParameters = new SqlParameter[10];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "INSERT");
            index++; sqlParameters[index] = new SqlParameter("@intID", PRU_ID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", PRU_TIPO_UNIDAD);
            index++; sqlParameters[index] = new SqlParameter("@intActual", INV_EXISTENCIA_ACTUAL);
            index++; sqlParameters[index] = new SqlParameter("@intReservada", INV_EXISTENCIA_RESERVADA);
            index++; sqlParameters[index] = new SqlParameter("@varUsuarioCrea", INV_USUARIO_CREA);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", INV_EMP_ID);
            index++; sqlParameters[index] = new SqlParameter("@intMinima", INV_EXISTENCIA_MINIMA);
            index++; sqlParameters[index] = new SqlParameter("@intEstado", INV_ESTADO);
            index++; sqlParameters[index] = new SqlParameter("@intMaxima", INV_EXISTENCIA_MAXIMA);
        
             // With a null transaction the call runs on its own against
             // Constantes.BDD_PUNTO_VENTA. With a transaction it goes through the caller's
             // SqlTransaction, so it commits or rolls back together with the caller's other writes
             // and needs that transaction still open.
             if (tran == null)
            {
                // If the scalar arrives as a null reference, Convert.ToInt32 returns 0. If it
                // arrives as DBNull.Value, Convert.ToInt32 throws InvalidCastException. A numeric
                // scalar is converted with rounding, so 7.5 becomes 8 and 6.5 becomes 6.
                intResultado = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters));
            }
            else
            {
                 intResultado = Convert.ToInt32(SqlData.Scalar(tran, strSP, sqlParameters));
            }
            return intResultado;
        }

        /// <summary>
        /// Runs UPDATE_INVENTARIO for the unit in PRU_ID and the lot in DEI_LOTE, sending current
        /// and reserved stock, the user and the company. It returns the scalar the same way
        /// funInsert does.
        /// </summary>
        public int funUpdateInventario(SqlTransaction tran)
        {
            int intResultado = 0;

            SqlParameter[] sqlParameters = new SqlParameter[9];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "UPDATE_INVENTARIO");
            index++; sqlParameters[index] = new SqlParameter("@intID", PRU_ID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", PRU_TIPO_UNIDAD);
            index++; sqlParameters[index] = new SqlParameter("@intActual", INV_EXISTENCIA_ACTUAL);
            index++; sqlParameters[index] = new SqlParameter("@intReservada", INV_EXISTENCIA_RESERVADA);
            index++; sqlParameters[index] = new SqlParameter("@varUsuarioCrea", INV_USUARIO_CREA);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", INV_EMP_ID);
            index++; sqlParameters[index] = new SqlParameter("@varLote", DEI_LOTE);
            // For this sentence INV_ID, not INV_ESTADO, fills @intEstado, so INV_ID must be set
            // before the call even though no parameter is named for it.
            index++; sqlParameters[index] = new SqlParameter("@intEstado", INV_ID);
        
            if (tran == null)
            {
            intResultado = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters));
            }
            else
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(tran, strSP, sqlParameters));
            }

            return intResultado;
        }

        /// <summary>
        /// Runs UPDATE_INVENTARIO_LOTE with the nine parameters of funUpdateInventario plus two
        /// more, eleven in all.
        /// </summary>
        public int funUpdateInventarioLote(SqlTransaction tran)
        {
            int intResultado = 0;

            SqlParameter[] sqlParameters = new SqlParameter[11];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "UPDATE_INVENTARIO_LOTE");
            index++; sqlParameters[index] = new SqlParameter("@intID", PRU_ID);
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", PRU_TIPO_UNIDAD);
            index++; sqlParameters[index] = new SqlParameter("@intActual", INV_EXISTENCIA_ACTUAL);
            index++; sqlParameters[index] = new SqlParameter("@intReservada", INV_EXISTENCIA_RESERVADA);
            index++; sqlParameters[index] = new SqlParameter("@varUsuarioCrea", INV_USUARIO_CREA);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", INV_EMP_ID);
            index++; sqlParameters[index] = new SqlParameter("@varLote", DEI_LOTE);
            index++; sqlParameters[index] = new SqlParameter("@intEstado", INV_ID);
            // UDM_ID is a decimal, so @intTprID carries a decimal value here. INV_USUARIO_MODIFICA
            // travels in @varCodigo on the next line.
            index++; sqlParameters[index] = new SqlParameter("@intTprID", UDM_ID);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", INV_USUARIO_MODIFICA);

            if (tran == null)
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters));
            }
            else
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(tran, strSP, sqlParameters));
            }
            return intResultado;
        }

        public int funUpdateInventarioLoteProd(SqlTransaction tran)
        {
            int intResultado = 0;

            SqlParameter[] sqlParameters = new SqlParameter[10];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "UPDATE_INVENTARIO_LOTE_PROD");
            index++; sqlParameters[index] = new SqlParameter("@intID", PRU_ID);
            index++; sqlParameters[index] = new SqlParameter("@intMarID", PRD_ID);
            index++; sqlParameters[index] = new SqlParameter("@intTprID", INV_ID);
            index++; sqlParameters[index] = new SqlParameter("@intMaxima", INV_EXISTENCIA_MAXIMA);
            index++; sqlParameters[index] = new SqlParameter("@intActual", INV_EXISTENCIA_ACTUAL);
            index++; sqlParameters[index] = new SqlParameter("@varLote", DEI_LOTE);
            // Neither mapper fills DEI_FECHA_CADUCIDAD, so an instance that came from a select
            // sends DateTime.MinValue here unless the caller sets the date, and the call fails.
            index++; sqlParameters[index] = new SqlParameter("@datFechaCaduca", DEI_FECHA_CADUCIDAD);
            index++; sqlParameters[index] = new SqlParameter("@varUsuarioCrea", INV_USUARIO_CREA);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", INV_EMP_ID);

            if (tran == null)
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters));
            }
            else
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(tran, strSP, sqlParameters));
            }
            return intResultado;
        }

        public int funUpdateTransferenciaInventario(SqlTransaction tran)
        {
            int intResultado = 0;
            // Seven slots. No lot, date or warehouse is sent for this sentence.
            SqlParameter[] sqlParameters = new SqlParameter[7];
          
            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "UPDATE_TRANSFERENCIA");
            index++; sqlParameters[index] = new SqlParameter("@intID", PRU_ID);
            index++; sqlParameters[index] = new SqlParameter("@intActual", INV_EXISTENCIA_ACTUAL);
            index++; sqlParameters[index] = new SqlParameter("@varUsuarioCrea", INV_USUARIO_CREA);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", INV_EMP_ID);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", PRD_DESCRIPCION);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", PRU_TIPO_UNIDAD);
           

            if (tran == null)
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters));
            }
            else
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(tran, strSP, sqlParameters));
            }

            return intResultado;
        }

        /// <summary>
        /// Same seven parameters and the same property-to-slot mapping as
        /// funUpdateTransferenciaInventario, with only the sentence UPDATE_TRANSFERENCIAN
        /// differing. A change to the mapping has to be made in both methods to keep them alike.
        /// </summary>
        public int funUpdateTransferenciaInventarioN(SqlTransaction tran)
        {
            int intResultado = 0;
            SqlParameter[] sqlParameters = new SqlParameter[7];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "UPDATE_TRANSFERENCIAN");
            index++; sqlParameters[index] = new SqlParameter("@intID", PRU_ID);
            index++; sqlParameters[index] = new SqlParameter("@intActual", INV_EXISTENCIA_ACTUAL);
            index++; sqlParameters[index] = new SqlParameter("@varUsuarioCrea", INV_USUARIO_CREA);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", INV_EMP_ID);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", PRD_DESCRIPCION);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", PRU_TIPO_UNIDAD);


            if (tran == null)
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters));
            }
            else
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(tran, strSP, sqlParameters));
            }

            return intResultado;
        }

        public int funUpdateTransferenciaBodega(SqlTransaction tran)
        {
            int intResultado = 0;
            SqlParameter[] sqlParameters = new SqlParameter[8];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "UPDATE_TRANSFERENCIA_BODEGA");
            index++; sqlParameters[index] = new SqlParameter("@intID", PRU_ID);
            index++; sqlParameters[index] = new SqlParameter("@intActual", INV_EXISTENCIA_ACTUAL);
            index++; sqlParameters[index] = new SqlParameter("@varUsuarioCrea", INV_USUARIO_CREA);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", INV_EMP_ID);
            // INV_ESTADO is a decimal, so a warehouse number stored there goes out as a decimal,
            // for example 3 as 3m.
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", INV_ESTADO);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", PRD_DESCRIPCION);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", PRU_TIPO_UNIDAD);

            if (tran == null)
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters));
            }
            else
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(tran, strSP, sqlParameters));
            }

            return intResultado;
        }

        public int funUpdateCompra(SqlTransaction tran)
        {
            int intResultado = 0;
            // Eighteen slots, the most of any method here. Removing a line without shrinking the
            // array leaves a null entry at the end.
            SqlParameter[] sqlParameters = new SqlParameter[18];
          
            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "UPDATE_COMPRA");
            index++; sqlParameters[index] = new SqlParameter("@intID", PRU_ID);
            index++; sqlParameters[index] = new SqlParameter("@intActual", INV_EXISTENCIA_ACTUAL);
            index++; sqlParameters[index] = new SqlParameter("@varUsuarioCrea", INV_USUARIO_CREA);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", INV_EMP_ID);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", PRD_DESCRIPCION);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", PRU_TIPO_UNIDAD);
            index++; sqlParameters[index] = new SqlParameter("@datFechaElabora", DEI_FECHA_ELABORACION);
            index++; sqlParameters[index] = new SqlParameter("@datFechaCaduca", DEI_FECHA_CADUCIDAD);
            index++; sqlParameters[index] = new SqlParameter("@decCosto", DEI_COSTO);
            index++; sqlParameters[index] = new SqlParameter("@decPVF", DEI_PVF);
            index++; sqlParameters[index] = new SqlParameter("@decMargen", DEI_MARGEN);            
            // The four reused slots are PRD_ID as @intSinID, INV_ID as @intProID, UDM_ID as
            // @decPVP and INV_ESTADO as @intIdBodega. funUpdateBonificacionConsignacion sends
            // UDM_ID, not PRD_ID, as @intSinID, so the two methods are not interchangeable.
            index++; sqlParameters[index] = new SqlParameter("@intSinID", PRD_ID);
            index++; sqlParameters[index] = new SqlParameter("@intProID", INV_ID);
            index++; sqlParameters[index] = new SqlParameter("@decPVP", UDM_ID);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", INV_ESTADO);
            index++; sqlParameters[index] = new SqlParameter("@intMaxima", INV_EXISTENCIA_MAXIMA);
            index++; sqlParameters[index] = new SqlParameter("@intMinima", INV_EXISTENCIA_MINIMA);
           
            if (tran == null)
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters));
            }
            else
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(tran, strSP, sqlParameters));
            }

            return intResultado;
        }

        public int funUpdateDevolucion(SqlTransaction tran)
        {
            int intResultado = 0;
            SqlParameter[] sqlParameters = new SqlParameter[17];
         
            int index = -1;            
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", "UPDATE_DEVOLUCION");
            index++; sqlParameters[index] = new SqlParameter("@intID", PRU_ID);
            index++; sqlParameters[index] = new SqlParameter("@intActual", INV_EXISTENCIA_ACTUAL);
            index++; sqlParameters[index] = new SqlParameter("@varUsuarioCrea", INV_USUARIO_CREA);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", INV_EMP_ID);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", PRD_DESCRIPCION);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", PRU_TIPO_UNIDAD);
            index++; sqlParameters[index] = new SqlParameter("@datFechaElabora", DEI_FECHA_ELABORACION);
            index++; sqlParameters[index] = new SqlParameter("@datFechaCaduca", DEI_FECHA_CADUCIDAD);
            index++; sqlParameters[index] = new SqlParameter("@decCosto", DEI_COSTO);
            index++; sqlParameters[index] = new SqlParameter("@decPVF", DEI_PVF);
            index++; sqlParameters[index] = new SqlParameter("@decMargen", DEI_MARGEN);            
            index++; sqlParameters[index] = new SqlParameter("@intSinID", PRD_ID);
            index++; sqlParameters[index] = new SqlParameter("@intProID", INV_ID);
            index++; sqlParameters[index] = new SqlParameter("@decPVP", UDM_ID);
            index++; sqlParameters[index] = new SqlParameter("@intIdBodega", INV_ESTADO);
            // The seventeenth parameter, and the only one funUpdateCompra does not send. It is
            // filled from INV_USUARIO_MODIFICA, which the mappers set to "" when the column is
            // null.
            index++; sqlParameters[index] = new SqlParameter("@varDescripcion", INV_USUARIO_MODIFICA);

            if (tran == null)
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters));
            }
            else
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(tran, strSP, sqlParameters));
            }

            return intResultado;
        }

        public int funUpdateBonificacionConsignacion(SqlTransaction tran, string strTipoInnventario, string strSentencia)
        {
            int intResultado = 0;
            // Fifteen slots: the first twelve match funUpdateCompra's, followed by @intSinID,
            // @intProID and @varTipoUnidad.
            SqlParameter[] sqlParameters = new SqlParameter[15];

            int index = -1;
            index++; sqlParameters[index] = new SqlParameter("@varSentencia", strSentencia);
            index++; sqlParameters[index] = new SqlParameter("@intID", PRU_ID);
            index++; sqlParameters[index] = new SqlParameter("@intActual", INV_EXISTENCIA_ACTUAL);
            index++; sqlParameters[index] = new SqlParameter("@varUsuarioCrea", INV_USUARIO_CREA);
            index++; sqlParameters[index] = new SqlParameter("@intEmpID", INV_EMP_ID);
            index++; sqlParameters[index] = new SqlParameter("@varCodigo", PRD_DESCRIPCION);
            index++; sqlParameters[index] = new SqlParameter("@varCategoria", PRU_TIPO_UNIDAD);
            index++; sqlParameters[index] = new SqlParameter("@datFechaElabora", DEI_FECHA_ELABORACION);
            index++; sqlParameters[index] = new SqlParameter("@datFechaCaduca", DEI_FECHA_CADUCIDAD);
            index++; sqlParameters[index] = new SqlParameter("@decCosto", DEI_COSTO);
            index++; sqlParameters[index] = new SqlParameter("@decPVF", DEI_PVF);
            index++; sqlParameters[index] = new SqlParameter("@decMargen", DEI_MARGEN);
            // UDM_ID fills @intSinID here, where funUpdateCompra and funUpdateDevolucion put
            // PRD_ID.
            index++; sqlParameters[index] = new SqlParameter("@intSinID", UDM_ID);
            index++; sqlParameters[index] = new SqlParameter("@intProID", INV_ID);
            // The caller's string, not the PRU_TIPO_UNIDAD property, fills @varTipoUnidad.
            // PRU_TIPO_UNIDAD still goes out as @varCategoria above.
            index++; sqlParameters[index] = new SqlParameter("@varTipoUnidad", strTipoInnventario);


            if (tran == null)
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(Constantes.BDD_PUNTO_VENTA, strSP, sqlParameters));
            }
            else
            {
                intResultado = Convert.ToInt32(SqlData.Scalar(tran, strSP, sqlParameters));
            }

            return intResultado;
        }
        #endregion

        /// <summary>
        /// Copies one reader row into a new instance by reading nineteen named columns. Reading a
        /// column the result does not contain throws IndexOutOfRangeException, so every sentence
        /// mapped here must return all nineteen. Each nullable column is read twice, once for the
        /// DBNull test and once to convert it.
        /// </summary>
        private static clsInventario funMake(SqlDataReader sdrReader)
        {
            clsInventario Inventario = new clsInventario();
            // PRU_ID, PRD_ID, UDM_ID, INV_ID and INV_EMP_ID are converted without a DBNull test,
            // so any of them being null makes Convert throw InvalidCastException and ends the
            // caller's loop.
            Inventario.PRU_ID = Convert.ToInt32(sdrReader["PRU_ID"]);
            Inventario.PRD_ID = Convert.ToInt32(sdrReader["PRD_ID"]);
            Inventario.PRD_DESCRIPCION = sdrReader["PRD_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_DESCRIPCION"]) : "";
            Inventario.UDM_ID = Convert.ToDecimal(sdrReader["UDM_ID"]);
            Inventario.UDM_DESCRIPCION = sdrReader["UDM_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["UDM_DESCRIPCION"]) : "";
            Inventario.PRU_TIPO_UNIDAD = sdrReader["PRU_TIPO_UNIDAD"] != DBNull.Value ? Convert.ToString(sdrReader["PRU_TIPO_UNIDAD"]) : "";
            // Nullable integer columns fall back to 0. If such a column holds a fractional value,
            // Convert.ToInt32 rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4.
            Inventario.PRU_FACTOR = sdrReader["PRU_FACTOR"] != DBNull.Value ? Convert.ToInt32(sdrReader["PRU_FACTOR"]) : 0;
            Inventario.PRU_ESTADO = sdrReader["PRU_ESTADO"] != DBNull.Value ? Convert.ToInt32(sdrReader["PRU_ESTADO"]) : 0;
            Inventario.INV_ID = Convert.ToInt32(sdrReader["INV_ID"]);
            Inventario.INV_EMP_ID = Convert.ToInt32(sdrReader["INV_EMP_ID"]);
            Inventario.INV_EXISTENCIA_MINIMA = sdrReader["INV_EXISTENCIA_MINIMA"] != DBNull.Value ? Convert.ToInt32(sdrReader["INV_EXISTENCIA_MINIMA"]) : 0;
            Inventario.INV_EXISTENCIA_MAXIMA = sdrReader["INV_EXISTENCIA_MAXIMA"] != DBNull.Value ? Convert.ToInt32(sdrReader["INV_EXISTENCIA_MAXIMA"]) : 0;
            Inventario.INV_EXISTENCIA_ACTUAL = sdrReader["INV_EXISTENCIA_ACTUAL"] != DBNull.Value ? Convert.ToInt32(sdrReader["INV_EXISTENCIA_ACTUAL"]) : 0;
            Inventario.INV_EXISTENCIA_RESERVADA = sdrReader["INV_EXISTENCIA_RESERVADA"] != DBNull.Value ? Convert.ToInt32(sdrReader["INV_EXISTENCIA_RESERVADA"]) : 0;
            // INV_ESTADO is read as a decimal, matching its property type, so a fractional value
            // is kept rather than rounded.
            Inventario.INV_ESTADO = sdrReader["INV_ESTADO"] != DBNull.Value ? Convert.ToDecimal(sdrReader["INV_ESTADO"]) : 0;
            Inventario.INV_USUARIO_CREA = sdrReader["INV_USUARIO_CREA"] != DBNull.Value ? Convert.ToString(sdrReader["INV_USUARIO_CREA"]) : "";
            // A null creation or modification date becomes DateTime.Today, the local date at
            // midnight, so such a row shows the day it was read instead of an empty date.
            Inventario.INV_FECHA_CREA = sdrReader["INV_FECHA_CREA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["INV_FECHA_CREA"]) : System.DateTime.Today;
            Inventario.INV_USUARIO_MODIFICA = sdrReader["INV_USUARIO_MODIFICA"] != DBNull.Value ? Convert.ToString(sdrReader["INV_USUARIO_MODIFICA"]) : "";
            Inventario.INV_FECHA_MODIFICA = sdrReader["INV_FECHA_MODIFICA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["INV_FECHA_MODIFICA"]) : System.DateTime.Today;    
            return Inventario;
        }

        /// <summary>
        /// Reads the same nineteen columns as funMake under the same null rules, then DEI_PVF,
        /// DEI_COSTO, DEI_LOTE and DEI_MARGEN, which must also be present because they are read
        /// outside the try block. It reads no lot dates.
        /// </summary>
        private static clsInventario funMakeReporte(SqlDataReader sdrReader)
        {
            clsInventario Inventario = new clsInventario();
            Inventario.PRU_ID = Convert.ToInt32(sdrReader["PRU_ID"]);
            Inventario.PRD_ID = Convert.ToInt32(sdrReader["PRD_ID"]);
            Inventario.PRD_DESCRIPCION = sdrReader["PRD_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_DESCRIPCION"]) : "";
            Inventario.UDM_ID = Convert.ToDecimal(sdrReader["UDM_ID"]);
            Inventario.UDM_DESCRIPCION = sdrReader["UDM_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["UDM_DESCRIPCION"]) : "";
            Inventario.PRU_TIPO_UNIDAD = sdrReader["PRU_TIPO_UNIDAD"] != DBNull.Value ? Convert.ToString(sdrReader["PRU_TIPO_UNIDAD"]) : "";
            Inventario.PRU_FACTOR = sdrReader["PRU_FACTOR"] != DBNull.Value ? Convert.ToInt32(sdrReader["PRU_FACTOR"]) : 0;
            Inventario.PRU_ESTADO = sdrReader["PRU_ESTADO"] != DBNull.Value ? Convert.ToInt32(sdrReader["PRU_ESTADO"]) : 0;
            Inventario.INV_ID = Convert.ToInt32(sdrReader["INV_ID"]);
            Inventario.INV_EMP_ID = Convert.ToInt32(sdrReader["INV_EMP_ID"]);
            Inventario.INV_EXISTENCIA_MINIMA = sdrReader["INV_EXISTENCIA_MINIMA"] != DBNull.Value ? Convert.ToInt32(sdrReader["INV_EXISTENCIA_MINIMA"]) : 0;
            Inventario.INV_EXISTENCIA_MAXIMA = sdrReader["INV_EXISTENCIA_MAXIMA"] != DBNull.Value ? Convert.ToInt32(sdrReader["INV_EXISTENCIA_MAXIMA"]) : 0;
            Inventario.INV_EXISTENCIA_ACTUAL = sdrReader["INV_EXISTENCIA_ACTUAL"] != DBNull.Value ? Convert.ToInt32(sdrReader["INV_EXISTENCIA_ACTUAL"]) : 0;
            Inventario.INV_EXISTENCIA_RESERVADA = sdrReader["INV_EXISTENCIA_RESERVADA"] != DBNull.Value ? Convert.ToInt32(sdrReader["INV_EXISTENCIA_RESERVADA"]) : 0;
            Inventario.INV_ESTADO = sdrReader["INV_ESTADO"] != DBNull.Value ? Convert.ToDecimal(sdrReader["INV_ESTADO"]) : 0;
            Inventario.INV_USUARIO_CREA = sdrReader["INV_USUARIO_CREA"] != DBNull.Value ? Convert.ToString(sdrReader["INV_USUARIO_CREA"]) : "";
            Inventario.INV_FECHA_CREA = sdrReader["INV_FECHA_CREA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["INV_FECHA_CREA"]) : System.DateTime.Today;
            Inventario.INV_USUARIO_MODIFICA = sdrReader["INV_USUARIO_MODIFICA"] != DBNull.Value ? Convert.ToString(sdrReader["INV_USUARIO_MODIFICA"]) : "";
            Inventario.INV_FECHA_MODIFICA = sdrReader["INV_FECHA_MODIFICA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["INV_FECHA_MODIFICA"]) : System.DateTime.Today;
            // The four lot columns fall back to 0 or "" when null. A result missing one of them
            // throws here, before the try block is reached.
            Inventario.DEI_PVF = sdrReader["DEI_PVF"] != DBNull.Value ? Convert.ToDecimal(sdrReader["DEI_PVF"]) : 0;
            Inventario.DEI_COSTO = sdrReader["DEI_COSTO"] != DBNull.Value ? Convert.ToDecimal(sdrReader["DEI_COSTO"]) : 0;
            Inventario.DEI_LOTE = sdrReader["DEI_LOTE"] != DBNull.Value ? Convert.ToString(sdrReader["DEI_LOTE"]) : "";
            Inventario.DEI_MARGEN = sdrReader["DEI_MARGEN"] != DBNull.Value ? Convert.ToDecimal(sdrReader["DEI_MARGEN"]) : 0;
            
            // PRD_TIPO_PERCHA and PRD_TIPO_BANDEJA are the only optional columns. When both are
            // present, they are stored as read, or as "" when null. When either is missing, the
            // lookup throws inside this block and the catch takes over.
            try
            {
                Inventario.PRD_TIPO_PERCHA = sdrReader["PRD_TIPO_PERCHA"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_TIPO_PERCHA"]) : "";
                Inventario.PRD_TIPO_BANDEJA = sdrReader["PRD_TIPO_BANDEJA"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_TIPO_BANDEJA"]) : "";
                return Inventario;
            }
            catch (Exception)
            {
                // Both get a single space, which sets a missing column apart from a null one ("").
                // If the PRD_TIPO_PERCHA column exists but PRD_TIPO_BANDEJA does not, the value
                // already read for PRD_TIPO_PERCHA is replaced by the space as well.
                Inventario.PRD_TIPO_PERCHA = " ";
                Inventario.PRD_TIPO_BANDEJA = " ";
                return Inventario;
            }
            
        }
        #endregion





    }
}
