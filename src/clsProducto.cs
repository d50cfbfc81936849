/*
 * Maps product rows to clsProducto objects and back, and sends every read and write through the
 * one command named by strSP. Each public method builds a SqlParameter array whose first entry,
 * @varSentencia, selects the operation, such as SELECT_ACTIVOS, INSERT or UPDATE. It then passes
 * that array to Datos.SqlData, either with the BDD_PUNTO_VENTA connection constant or with a
 * transaction from the caller. Readers become objects through funMake, which fills every property,
 * or through funMakeComboTipo, which fills only the product-type id and description. The static
 * queries share nothing but strSP, while funInsert and funUpdate send whatever the caller has set
 * on the instance.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace InventarioLogica
{
    /// <summary>
    /// Marked [Serializable], so instances can go through runtime serialization; the class holds
    /// only row values, with no connection or reader state.
    /// </summary>
    [Serializable]
    public class clsProducto
    {
        #region CONSULTAS

        const string strSP = "prc_ptv_mantenimiento_producto";

        public int PRD_EMP_ID { get; set; }
        public int PRD_ID { get; set; }
        public int MAR_ID { get; set; }
        /// <summary>
        /// The brand, category and type descriptions are filled only when rows are read; funInsert
        /// and funUpdate send the ids MAR_ID, CAT_ID and TPR_ID and never these texts.
        /// </summary>
        public string MAR_DESCRIPCION { get; set; }
        public int CAT_ID { get; set; }
        public string CAT_DESCRIPCION { get; set; }
        public string PRD_CODIGO { get; set; }
        public int TPR_ID { get; set; }
        public string TPR_DESCRIPCION { get; set; }
        public string PRD_DESCRIPCION { get; set; }
        public string PRD_CODIGO_BARRAS { get; set; }
        public int PRD_IVA { get; set; }
        public int PRD_ICE { get; set; }
        public int PRD_LOTES { get; set; }
        public int PRD_CONSEP { get; set; }
        public string PRD_TIPO_PERCHA { get; set; }
        public string PRD_TIPO_BANDEJA { get; set; }
        public int PRD_ESTADO { get; set; }
        public string PRD_USUARIO_CREA { get; set; }
        public DateTime PRD_FECHA_CREA { get; set; }
        public string PRD_USUARIO_MODIFICA { get; set; }
        public DateTime PRD_FECHA_MODIFICA { get; set; }
        /// <summary>
        /// When the column is null, funMake fills this with "-1", unlike the other text columns,
        /// which fall back to an empty string.
        /// </summary>
        public string PRD_TIPO_DEDUCIBLE { get; set; }
        public int PRD_CADUCIDAD { get; set; }
        /// <summary>
        /// These last three values are read inside a try block in funMake, so when the result set
        /// lacks one of these columns they can stay null.
        /// </summary>
        public string PRD_GENERICO { get; set; }
        public string PRD_REGISTRO { get; set; }
        public string PRD_PROCEDENCIA { get; set; }
        #endregion CONSULTAS

        /// <summary>
        /// Leaves every property at its default (0, null, DateTime.MinValue); funMake and the combo
        /// builders start from here and set only the columns they read.
        /// </summary>
        public clsProducto()
        {
        }

        //Consulta por codigo

        public clsProducto(int PRD_ID)
        {
            // Every other property keeps its default, so calling funUpdate on this object alone
            // would send zeros and nulls for the rest.
            this.PRD_ID = PRD_ID;
        }

        /// <summary>
        /// Sets the eighteen listed values. PRD_EMP_ID, the three descriptions, PRD_TIPO_DEDUCIBLE,
        /// PRD_CADUCIDAD, PRD_GENERICO, PRD_REGISTRO and PRD_PROCEDENCIA stay at their defaults, so
        /// assign them before funInsert or funUpdate if they matter.
        /// </summary>
        public clsProducto(int PRD_ID, int MAR_ID, int CAT_ID, int TPR_ID, string PRD_CODIGO, string PRD_DESCRIPCION, string PRD_CODIGO_BARRAS, int PRD_IVA, int PRD_ICE, int PRD_LOTES, int PRD_CONSEP, string PRD_TIPO_PERCHA, string PRD_TIPO_BANDEJA, int PRD_ESTADO, string PRD_USUARIO_CREA, DateTime PRD_FECHA_CREA, string PRD_USUARIO_MODIFICA, DateTime PRD_FECHA_MODIFICA)
        {
            this.PRD_ID = PRD_ID;
            this.MAR_ID = MAR_ID;
            this.CAT_ID = CAT_ID;
            this.TPR_ID = TPR_ID;
            this.PRD_CODIGO = PRD_CODIGO;
            this.PRD_DESCRIPCION = PRD_DESCRIPCION;
            this.PRD_CODIGO_BARRAS = PRD_CODIGO_BARRAS;
            this.PRD_IVA = PRD_IVA;
            this.PRD_ICE = PRD_ICE;
            this.PRD_LOTES = PRD_LOTES;
            this.PRD_CONSEP = PRD_CONSEP;
            this.PRD_TIPO_PERCHA = PRD_TIPO_PERCHA;
            this.PRD_TIPO_BANDEJA = PRD_TIPO_BANDEJA;
            this.PRD_ESTADO = PRD_ESTADO;
            this.PRD_USUARIO_CREA = PRD_USUARIO_CREA;
            this.PRD_FECHA_CREA = PRD_FECHA_CREA;
            this.PRD_USUARIO_MODIFICA = PRD_USUARIO_MODIFICA;
            this.PRD_FECHA_MODIFICA = PRD_FECHA_MODIFICA;
        }
        #region FUNCIONES
        
        /// <summary>
        /// Returns the products that SELECT_ACTIVOS yields for the given state and company, one
        /// fully filled object per row via funMake; an empty result gives an empty list, never
        /// null.
        /// </summary>
        public static List<clsProducto> funSelectActivos(int intMenEstado, int intEmpID)
        {
            List<clsProducto> LISTA = new List<clsProducto>();
            // The array length must equal the number of i++ assignments: i starts at -1 and is
            // pre-incremented, so the three parameters land in slots 0, 1 and 2. Adding a
            // parameter without enlarging the array throws IndexOutOfRangeException.
            SqlParameter[] parametros = new SqlParameter[3];
            int i = -1;
            i++; parametros[i] = new SqlParameter("@varSentencia", "SELECT_ACTIVOS");
            i++; parametros[i] = new SqlParameter("@intEstado", intMenEstado);
            i++; parametros[i] = new SqlParameter("@intEmpID", intEmpID);
            // The using block disposes the reader when the loop ends or throws. Each object is
            // built while the reader sits on its row, because funMake reads columns by name from
            // the current row.
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, parametros))
            {
                while (sdrReader.Read())
                {
                    clsProducto tipo = funMake(sdrReader);
                    LISTA.Add(tipo);
                }
            }
            return LISTA;
        }


        public static List<clsProducto> funSelectTodos(string strCodigo, int intEmpID)
        {
            List<clsProducto> LISTA = new List<clsProducto>();
            SqlParameter[] parametros = new SqlParameter[3];
            int i = -1;
            i++; parametros[i] = new SqlParameter("@varSentencia", "SELECT_TODOS");
            i++; parametros[i] = new SqlParameter("@varCodigo", strCodigo);
            i++; parametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, parametros))
            {
                while (sdrReader.Read())
                {
                    clsProducto tipo = funMake(sdrReader);
                    LISTA.Add(tipo);
                }
            }
            return LISTA;
        }


        /// <summary>
        /// Reads at most one row. If the command returns several rows, only the first becomes an
        /// object; if it returns none, the method returns null, so callers must check before use.
        /// </summary>
        public static clsProducto funSelectUno(int intID, int intEmpID)
        {
            clsProducto tipo = null;
            SqlParameter[] parametros = new SqlParameter[3];
            int i = -1;
            i++; parametros[i] = new SqlParameter("@varSentencia", "SELECT_UNO");
            i++; parametros[i] = new SqlParameter("@intID", intID);
            i++; parametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, parametros))
            {
                if (sdrReader.Read())
                {
                    tipo = funMake(sdrReader);
                }
            }
            return tipo;
        }


        /// <summary>
        /// Every filter is always sent under the SELECT sentence, so the command decides how an
        /// empty string or a zero id is treated. Parameters are matched by name, so strBarras, last
        /// in the signature, can safely go third in the array; eight slots hold the eight
        /// assignments.
        /// </summary>
        public static List<clsProducto> funSelectPorParam(string strCodigo, int intTipoProd, string strDescripcion, int intMarca, string strCategoria, int intEmpID, string strBarras)
        {
            List<clsProducto> LISTA = new List<clsProducto>();
            SqlParameter[] parametros = new SqlParameter[8];
            int i = -1;
            i++; parametros[i] = new SqlParameter("@varSentencia", "SELECT");
            i++; parametros[i] = new SqlParameter("@varCodigo", strCodigo);
            i++; parametros[i] = new SqlParameter("@varCodigoBarras", strBarras);
            i++; parametros[i] = new SqlParameter("@intTprID", intTipoProd);
            i++; parametros[i] = new SqlParameter("@varDescripcion", strDescripcion);
            i++; parametros[i] = new SqlParameter("@intMarID", intMarca);
            i++; parametros[i] = new SqlParameter("@varCategoria", strCategoria);
            i++; parametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, parametros))
            {
                while (sdrReader.Read())
                {
                    clsProducto tipo = funMake(sdrReader);
                    LISTA.Add(tipo);
                }
            }
            return LISTA;
        }


        /// <summary>
        /// Lists product types rather than products: funMakeComboTipo fills only TPR_ID and
        /// TPR_DESCRIPCION, so every other property of the returned objects stays at its default.
        /// </summary>
        public static List<clsProducto> funSelectTipoProducto(string strDescripcion, int intEmpID)
        {
            List<clsProducto> LISTA = new List<clsProducto>();
            SqlParameter[] parametros = new SqlParameter[3];
            int i = -1;
            i++; parametros[i] = new SqlParameter("@varSentencia", "SELECT_TIPO_DESC");
            i++; parametros[i] = new SqlParameter("@varDescripcion", strDescripcion);
            i++; parametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, parametros))
            {
                while (sdrReader.Read())
                {
                    clsProducto producto = funMakeComboTipo(sdrReader);
                    LISTA.Add(producto);
                }
            }
            return LISTA;
        }
        /// <summary>
        /// Uses the SELECT_SMP sentence with the same description and company inputs, and also
        /// builds results with funMakeComboTipo. The command must therefore return TPR_ID and
        /// TPR_DESCRIPCION columns, or the reader's indexer throws.
        /// </summary>
        public static List<clsProducto> funSelectSMP(string strDescripcion, int intEmpID)
        {
            List<clsProducto> LISTA = new List<clsProducto>();
            SqlParameter[] parametros = new SqlParameter[3];
            int i = -1;
            i++; parametros[i] = new SqlParameter("@varSentencia", "SELECT_SMP");
            i++; parametros[i] = new SqlParameter("@varDescripcion", strDescripcion);
            i++; parametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, parametros))
            {
                while (sdrReader.Read())
                {
                    clsProducto producto = funMakeComboTipo(sdrReader);
                    LISTA.Add(producto);
                }
            }
            return LISTA;
        }

        public static List<clsProducto> funSelectTipoProductoNew(string strDescripcion, int intEmpID)
        {
            List<clsProducto> LISTA = new List<clsProducto>();
            SqlParameter[] parametros = new SqlParameter[3];
            int i = -1;
            i++; parametros[i] = new SqlParameter("@varSentencia", "SELECT_TIPO_DESC_NEW");
            i++; parametros[i] = new SqlParameter("@varDescripcion", strDescripcion);
            i++; parametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, parametros))
            {
                while (sdrReader.Read())
                {
                    clsProducto producto = funMakeComboTipo(sdrReader);
                    LISTA.Add(producto);
                }
            }
            return LISTA;
        }

        public static List<clsProducto> funSelectTipoProductoNew(string strDescripcion, int intEmpID, int intMarID)
        {
            List<clsProducto> LISTA = new List<clsProducto>();
            SqlParameter[] parametros = new SqlParameter[4];
            int i = -1;
            i++; parametros[i] = new SqlParameter("@varSentencia", "SELECT_TIPO_DESC_NEW");
            i++; parametros[i] = new SqlParameter("@varDescripcion", strDescripcion);
            i++; parametros[i] = new SqlParameter("@intEmpID", intEmpID);
            i++; parametros[i] = new SqlParameter("@intMarID", intMarID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, parametros))
            {
                while (sdrReader.Read())
                {
                    clsProducto producto = funMakeComboTipo(sdrReader);
                    LISTA.Add(producto);
                }
            }
            return LISTA;
        }

        /// <summary>
        /// Type list under the SELECT_TIPO_PRODUCTO sentence, again built with funMakeComboTipo, so
        /// only the type id and description are filled.
        /// </summary>
        public static List<clsProducto> funSelectTipoProductoReporte(string strDescripcion, int intEmpID)
        {
            List<clsProducto> LISTA = new List<clsProducto>();
            SqlParameter[] parametros = new SqlParameter[3];
            int i = -1;
            i++; parametros[i] = new SqlParameter("@varSentencia", "SELECT_TIPO_PRODUCTO");
            i++; parametros[i] = new SqlParameter("@varDescripcion", strDescripcion);
            i++; parametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, parametros))
            {
                while (sdrReader.Read())
                {
                    clsProducto producto = funMakeComboTipo(sdrReader);
                    LISTA.Add(producto);
                }
            }
            return LISTA;
        }

        /// <summary>
        /// Looks up types by type id rather than by description; it still returns a list, which is
        /// empty when nothing matches.
        /// </summary>
        public static List<clsProducto> funSelectTipoProdID(int intTipoProd, int intEmpID)
        {
            List<clsProducto> LISTA = new List<clsProducto>();
            SqlParameter[] parametros = new SqlParameter[3];
            int i = -1;
            i++; parametros[i] = new SqlParameter("@varSentencia", "SELECT_TIPO_ID");
            i++; parametros[i] = new SqlParameter("@intTprID", intTipoProd);
            i++; parametros[i] = new SqlParameter("@intEmpID", intEmpID);
            using (SqlDataReader sdrReader = Datos.SqlData.Reader(Datos.Constantes.BDD_PUNTO_VENTA, strSP, parametros))
            {
                while (sdrReader.Read())
                {
                    clsProducto producto = funMakeComboTipo(sdrReader);
                    LISTA.Add(producto);
                }
            }
            return LISTA;
        }

        /// <summary>
        /// Sends every editable property with the INSERT sentence and returns the command's scalar
        /// result as an int. PRD_ID is not sent, and the returned value is not copied into PRD_ID
        /// on this object.
        /// </summary>
        public int funInsert(SqlTransaction tran)
        {
            int r = 0;
            // 21 slots for 21 assignments (indexes 0 to 20); keep the two in step when a column is
            // added.
            SqlParameter[] parametros = new SqlParameter[21];
            int i = -1;
            i++; parametros[i] = new SqlParameter("@varSentencia", "INSERT");
            i++; parametros[i] = new SqlParameter("@intMarID", MAR_ID);
            i++; parametros[i] = new SqlParameter("@intCatID", CAT_ID);
            i++; parametros[i] = new SqlParameter("@intTprID", TPR_ID);
            i++; parametros[i] = new SqlParameter("@varCodigo", PRD_CODIGO);
            i++; parametros[i] = new SqlParameter("@varDescripcion", PRD_DESCRIPCION);
            i++; parametros[i] = new SqlParameter("@varCodigoBarras", PRD_CODIGO_BARRAS);
            i++; parametros[i] = new SqlParameter("@intIVA", PRD_IVA);
            i++; parametros[i] = new SqlParameter("@intICE", PRD_ICE);
            i++; parametros[i] = new SqlParameter("@intLotes", PRD_LOTES);
            i++; parametros[i] = new SqlParameter("@intConsep", PRD_CONSEP);
            i++; parametros[i] = new SqlParameter("@varTipoPercha", PRD_TIPO_PERCHA);
            i++; parametros[i] = new SqlParameter("@varTipoBandeja", PRD_TIPO_BANDEJA);
            i++; parametros[i] = new SqlParameter("@intEstado", PRD_ESTADO);
            i++; parametros[i] = new SqlParameter("@varUsuarioCrea", PRD_USUARIO_CREA);
            i++; parametros[i] = new SqlParameter("@intEmpID", PRD_EMP_ID);
            i++; parametros[i] = new SqlParameter("@varDeducible", PRD_TIPO_DEDUCIBLE);
            i++; parametros[i] = new SqlParameter("@intCaducidad", PRD_CADUCIDAD);
            i++; parametros[i] = new SqlParameter("@varGenerico", PRD_GENERICO);
            i++; parametros[i] = new SqlParameter("@varRegistro", PRD_REGISTRO);
            i++; parametros[i] = new SqlParameter("@varProcedencia", PRD_PROCEDENCIA);


            // A null transaction runs the command on its own through the BDD_PUNTO_VENTA constant;
            // a non-null one runs it inside the caller's transaction, so it commits or rolls back
            // with the caller's other statements. A null scalar converts to 0, while DBNull.Value
            // or non-numeric text makes Convert.ToInt32 throw.
            if (tran == null)
                r = Convert.ToInt32(Datos.SqlData.Scalar(Datos.Constantes.BDD_PUNTO_VENTA, strSP, parametros));
            else
                r = Convert.ToInt32(Datos.SqlData.Scalar(tran, strSP, parametros));

            return r;
        }

        public int funUpdate(SqlTransaction tran)
        {
            int r = 0;
            SqlParameter[] parametros = new SqlParameter[22];
            int i = -1;
            i++; parametros[i] = new SqlParameter("@varSentencia", "UPDATE");
            i++; parametros[i] = new SqlParameter("@intID", PRD_ID);
            i++; parametros[i] = new SqlParameter("@intMarID", MAR_ID);
            i++; parametros[i] = new SqlParameter("@intCatID", CAT_ID);
            i++; parametros[i] = new SqlParameter("@intTprID", TPR_ID);
            i++; parametros[i] = new SqlParameter("@varCodigo", PRD_CODIGO);
            i++; parametros[i] = new SqlParameter("@varDescripcion", PRD_DESCRIPCION);
            i++; parametros[i] = new SqlParameter("@varCodigoBarras", PRD_CODIGO_BARRAS);
            i++; parametros[i] = new SqlParameter("@intIVA", PRD_IVA);
            i++; parametros[i] = new SqlParameter("@intICE", PRD_ICE);
            i++; parametros[i] = new SqlParameter("@intLotes", PRD_LOTES);
            i++; parametros[i] = new SqlParameter("@intConsep", PRD_CONSEP);
            i++; parametros[i] = new SqlParameter("@varTipoPercha", PRD_TIPO_PERCHA);
            i++; parametros[i] = new SqlParameter("@varTipoBandeja", PRD_TIPO_BANDEJA);
            i++; parametros[i] = new SqlParameter("@intEstado", PRD_ESTADO);
            i++; parametros[i] = new SqlParameter("@varUsuarioCrea", PRD_USUARIO_CREA);
            i++; parametros[i] = new SqlParameter("@intEmpID", PRD_EMP_ID);
            i++; parametros[i] = new SqlParameter("@varDeducible", PRD_TIPO_DEDUCIBLE);
            i++; parametros[i] = new SqlParameter("@intCaducidad", PRD_CADUCIDAD);
            i++; parametros[i] = new SqlParameter("@varGenerico", PRD_GENERICO);
            i++; parametros[i] = new SqlParameter("@varRegistro", PRD_REGISTRO);
            i++; parametros[i] = new SqlParameter("@varProcedencia", PRD_PROCEDENCIA);
            // Same transaction choice and scalar conversion as in funInsert.
            if (tran == null)
                r = Convert.ToInt32(Datos.SqlData.Scalar(Datos.Constantes.BDD_PUNTO_VENTA, strSP, parametros));
            else
                r = Convert.ToInt32(Datos.SqlData.Scalar(tran, strSP, parametros));

            return r;
        }
        #endregion FUNCIONES

        /// <summary>
        /// Builds a full product from the reader's current row, reading columns by name. The first
        /// nine columns have no DBNull check: Convert.ToInt32 throws InvalidCastException on
        /// DBNull, while Convert.ToString gives an empty string that Trim leaves empty. Later
        /// columns fall back to "", 0 or DateTime.Today, so a null PRD_IVA becomes 0 and a null
        /// PRD_FECHA_CREA becomes today at midnight.
        /// </summary>
        private static clsProducto funMake(SqlDataReader sdrReader)
        {
            clsProducto producto = new clsProducto();
            producto.PRD_ID = Convert.ToInt32(sdrReader["PRD_ID"]);
            producto.PRD_EMP_ID = Convert.ToInt32(sdrReader["PRD_EMP_ID"]);
            producto.MAR_ID = Convert.ToInt32(sdrReader["MAR_ID"]);
            producto.MAR_DESCRIPCION = Convert.ToString(sdrReader["MAR_DESCRIPCION"]).Trim();
            producto.CAT_ID = Convert.ToInt32(sdrReader["CAT_ID"]);
            producto.CAT_DESCRIPCION = Convert.ToString(sdrReader["CAT_DESCRIPCION"]).Trim();
            producto.TPR_ID = Convert.ToInt32(sdrReader["TPR_ID"]);
            producto.TPR_DESCRIPCION = Convert.ToString(sdrReader["TPR_DESCRIPCION"]).Trim();
            // Only the code and the three descriptions above are trimmed; PRD_DESCRIPCION and the
            // other text columns keep any padding the database returns.
            producto.PRD_CODIGO = Convert.ToString(sdrReader["PRD_CODIGO"]).Trim();
            producto.PRD_DESCRIPCION = sdrReader["PRD_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_DESCRIPCION"]) : "";
            producto.PRD_CODIGO_BARRAS = sdrReader["PRD_CODIGO_BARRAS"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_CODIGO_BARRAS"]) : "";
            producto.PRD_IVA = sdrReader["PRD_IVA"] != DBNull.Value ? Convert.ToInt32(sdrReader["PRD_IVA"]) : 0;
            producto.PRD_ICE = sdrReader["PRD_ICE"] != DBNull.Value ? Convert.ToInt32(sdrReader["PRD_ICE"]) : 0;
            producto.PRD_LOTES = sdrReader["PRD_LOTES"] != DBNull.Value ? Convert.ToInt32(sdrReader["PRD_LOTES"]) : 0;
            producto.PRD_CONSEP = sdrReader["PRD_CONSEP"] != DBNull.Value ? Convert.ToInt32(sdrReader["PRD_CONSEP"]) : 0;
            producto.PRD_TIPO_PERCHA = sdrReader["PRD_TIPO_PERCHA"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_TIPO_PERCHA"]) : "";
            producto.PRD_TIPO_BANDEJA = sdrReader["PRD_TIPO_BANDEJA"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_TIPO_BANDEJA"]) : "";
            producto.PRD_ESTADO = sdrReader["PRD_ESTADO"] != DBNull.Value ? Convert.ToInt32(sdrReader["PRD_ESTADO"]) : 0;
            producto.PRD_USUARIO_CREA = sdrReader["PRD_USUARIO_CREA"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_USUARIO_CREA"]) : "";
            producto.PRD_FECHA_CREA = sdrReader["PRD_FECHA_CREA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["PRD_FECHA_CREA"]) : DateTime.Today;
            producto.PRD_USUARIO_MODIFICA = sdrReader["PRD_USUARIO_MODIFICA"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_USUARIO_MODIFICA"]) : "";
            producto.PRD_FECHA_MODIFICA = sdrReader["PRD_FECHA_MODIFICA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["PRD_FECHA_MODIFICA"]) : DateTime.Today;
            // A null deducible type becomes "-1", not an empty string.
            producto.PRD_TIPO_DEDUCIBLE = sdrReader["PRD_TIPO_DEDUCIBLE"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_TIPO_DEDUCIBLE"]) : "-1";
            producto.PRD_CADUCIDAD = sdrReader["PRD_CADUCIDAD"] != DBNull.Value ? Convert.ToInt32(sdrReader["PRD_CADUCIDAD"]) : 0;
            // If the current result set lacks PRD_GENERICO, PRD_REGISTRO or PRD_PROCEDENCIA, the
            // reader's indexer throws and the empty catch ends the block at that point. The
            // missing column and any after it stay null, and the object is still returned.
            try
            {
                producto.PRD_GENERICO = sdrReader["PRD_GENERICO"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_GENERICO"]) : "";
                producto.PRD_REGISTRO = sdrReader["PRD_REGISTRO"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_REGISTRO"]) : "";
                producto.PRD_PROCEDENCIA = sdrReader["PRD_PROCEDENCIA"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_PROCEDENCIA"]) : "";
            }
            catch { }
            return producto;

        }

        /// <summary>
        /// Lighter builder that fills only PRD_CODIGO (trimmed) and PRD_DESCRIPCION (empty when
        /// null), leaving every other property at its default.
        /// </summary>
        private static clsProducto funMakeCombo(SqlDataReader sdrReader)
        {
            clsProducto producto = new clsProducto();
            producto.PRD_CODIGO = Convert.ToString(sdrReader["PRD_CODIGO"]).Trim();
            producto.PRD_DESCRIPCION = sdrReader["PRD_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["PRD_DESCRIPCION"]) : "";
            return producto;

        }

        /// <summary>
        /// Every type-listing query builds its results here, filling only the type id and
        /// description. TPR_ID has no DBNull check, so a null id throws InvalidCastException, while
        /// a null description becomes an empty string.
        /// </summary>
        private static clsProducto funMakeComboTipo(SqlDataReader sdrReader)
        {
            clsProducto producto = new clsProducto();
            producto.TPR_ID = Convert.ToInt32(sdrReader["TPR_ID"]);
            producto.TPR_DESCRIPCION = sdrReader["TPR_DESCRIPCION"] != DBNull.Value ? Convert.ToString(sdrReader["TPR_DESCRIPCION"]) : "";
            return producto;
        }
    }
}
