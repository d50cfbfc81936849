/*
 * Maps a purchase record to one stored procedure, covering the header, its lines and return
 * (devolución) entries. Every method fills an array of SqlParameter objects and sets
 * "@varSentencia" to choose the operation, then sends the array to SqlData. The write methods send
 * instance properties, run in the caller's SqlTransaction when one is given, and turn the scalar
 * result into an int. The two select methods read rows with a SqlDataReader and turn each row into
 * a new instance. funMakePendientes builds header-only objects and funMake builds full line
 * objects, each with its own fallback values for NULL columns.
 */
using System;
using System.Collections.Generic;

using Datos;
using System.Data.SqlClient;

namespace InventarioLogica
{
    /// <summary>
    /// One flat record for both header and line data; each method sends only the properties its
    /// operation needs, so the rest can stay at their defaults. [Serializable] lets formatters that
    /// check for this attribute handle instances, and every property is a value type or a string.
    /// </summary>
    [Serializable]
    public class clsCompraTMP
    {
        private const string strSP = "prc_ptv_mantenimiento_compra_tmp";

        public int COH_ID { get; set; }
        public int COM_ID { get; set; }
        public int DOC_ID { get; set; }
        public int COM_ESTADO { get; set; }
        public int COM_EMPRESA { get; set; }
        public string COM_FACTURA { get; set; }
        public string COM_AUTORIZACION { get; set; }
        public DateTime COM_FECHA_FACTURA { get; set; }
        public DateTime COM_FECHA_AUTORIZACION { get; set; }
        public string COM_CODIGO_PROD { get; set; }
        public string COM_PRODUCTO { get; set; }
        public string COM_UM { get; set; }
        public int COM_FACTOR { get; set; }
        public decimal COM_PVF { get; set; }
        public decimal COM_DESCUENTO { get; set; }
        public int COM_BONIFICACION { get; set; }
        public decimal COM_COSTO { get; set; }
        public decimal COM_PVP { get; set; }
        public int COM_CANTIDAD_SOLICITADA { get; set; }
        public int COM_CANTIDAD_RECIBIDA { get; set; }
        public decimal COM_SUBTOTAL { get; set; }
        public string COM_LOTE { get; set; }
        public DateTime COM_FECHA_ELABORA { get; set; }
        public DateTime COM_FECHA_CADUCA { get; set; }
        public int COM_PED_ID { get; set; }
        public int COM_TER_ID { get; set; }
        public int COM_PRD_IVA { get; set; }
        public int COM_PRU_ID { get; set; }
        public int COM_PRU_FACTOR { get; set; }
        public int COM_PRD_ID { get; set; }
        public decimal COM_SUBTOTALBRUTO { get; set; }
        public decimal COM_TOTALDESC { get; set; }
        public decimal COM_BASE0 { get; set; }
        public decimal COM_BASEIVA { get; set; }
        public decimal COM_IVA { get; set; }
        public decimal COM_TOTAL { get; set; }
        /// <summary>
        /// These audit fields are never sent by any method here except COM_USUARIO_CREA, which
        /// every write passes.
        /// </summary>
        public string COM_USUARIO_CREA { get; set; }//Opcional
        public DateTime COM_FECHA_CREA { get; set; }//Opcional
        public string COM_USUARIO_MODIFICA { get; set; }//Opcional
        public DateTime COM_FECHA_MODIFICA { get; set; }//Opcional
        public decimal COM_DESCACT { get; set; }
        public decimal COM_DESCCOM { get; set; }
        public decimal COM_DESCVEN { get; set; }

        /// <summary>
        /// funMake is the only method that fills this property, and it tolerates the column being
        /// absent from the result set (see the try block there).
        /// </summary>
        public int COM_CANTIDAD_ORIGINAL { get; set; }

        /// <summary>
        /// Writes the header part only: identifiers, supplier (COM_TER_ID), company, invoice and
        /// authorization numbers, and their dates. Line fields such as product or quantities are
        /// not sent.
        /// </summary>
        public int funInsert( SqlTransaction tran )
        {
            // Stays 0 only if neither branch runs; otherwise it is overwritten by the converted
            // scalar.
            int intRetorno = 0;
            // A DateTime left unset is DateTime.MinValue, which lies outside the SQL Server
            // datetime range, so set both dates before calling.
            SqlParameter[] _SqlPrm ={						   													
												new SqlParameter("@varSentencia", "INSERT"),
												new SqlParameter("@COH_ID", COH_ID),
                                                new SqlParameter("@DOC_ID", DOC_ID),
												new SqlParameter("@COM_TER_ID", COM_TER_ID),
												new SqlParameter("@COM_ESTADO", COM_ESTADO),
                                                new SqlParameter("@COM_EMPRESA", COM_EMPRESA),
												new SqlParameter("@COM_FACTURA", COM_FACTURA),
												new SqlParameter("@COM_AUTORIZACION", COM_AUTORIZACION),
                                                new SqlParameter("@COM_FECHA_FACTURA",COM_FECHA_FACTURA ),
                                                new SqlParameter("@COM_FECHA_AUTORIZACION",COM_FECHA_AUTORIZACION),
												new SqlParameter("@COM_USUARIO_CREA", COM_USUARIO_CREA)
											};
            // With no transaction the call goes through the connection named by
            // Constantes.BDD_PUNTO_VENTA; with one, it runs inside the caller's transaction, so a
            // header and its lines can be written and rolled back together.
            if( tran == null )
                intRetorno = Convert.ToInt32( SqlData.Scalar( Constantes.BDD_PUNTO_VENTA, strSP, _SqlPrm ) );
            else
                intRetorno = Convert.ToInt32( SqlData.Scalar( tran, strSP, _SqlPrm ) );
            // Convert.ToInt32 returns 0 for a null result and throws when the result cannot be
            // converted, so a caller sees either a number or an exception.
            return intRetorno;
        }

        /// <summary>
        /// Writes one line tied to the header through COH_ID, with its pricing, discount, tax base,
        /// lot and date fields. Call it once per line, and typically after funInsert so that COH_ID
        /// holds the header key.
        /// </summary>
        public int funInsertLine( SqlTransaction tran )
        {
            // Same result handling as funInsert: 0 for a null scalar, otherwise the converted
            // value.
            int intRetorno = 0;
            // Every value comes from the instance as is, so totals such as COM_SUBTOTAL, COM_IVA
            // or COM_TOTAL must be worked out by the caller before this call.
            SqlParameter[] _SqlPrm ={						   													
												new SqlParameter("@varSentencia", "INSERT_LINE"),
												new SqlParameter("@COH_ID", COH_ID),
                                                new SqlParameter("@COM_EMPRESA", COM_EMPRESA),
												new SqlParameter("@COM_CODIGO_PROD", COM_CODIGO_PROD),
												new SqlParameter("@COM_PRODUCTO", COM_PRODUCTO),
                                                new SqlParameter("@COM_UM", COM_UM),
												new SqlParameter("@COM_FACTOR", COM_FACTOR),
												new SqlParameter("@COM_PVF", COM_PVF),
												new SqlParameter("@COM_DESCUENTO", COM_DESCUENTO),
                                                new SqlParameter("@COM_BONIFICACION", COM_BONIFICACION),
												new SqlParameter("@COM_COSTO", COM_COSTO),
                                                new SqlParameter("@COM_PVP", COM_PVP),
                                                new SqlParameter("@COM_CANTIDAD_SOLICITADA", COM_CANTIDAD_SOLICITADA),
                                                new SqlParameter("@COM_CANTIDAD_RECIBIDA", COM_CANTIDAD_RECIBIDA),
                                                new SqlParameter("@COM_SUBTOTAL", COM_SUBTOTAL),
                                                new SqlParameter("@COM_LOTE", COM_LOTE),
                                                new SqlParameter("@COM_FECHA_ELABORA", COM_FECHA_ELABORA),
                                                new SqlParameter("@COM_FECHA_CADUCA", COM_FECHA_CADUCA),
                                                new SqlParameter("@COM_PED_ID", COM_PED_ID),
                                                new SqlParameter("@COM_PRD_IVA", COM_PRD_IVA),
                                                new SqlParameter("@COM_PRU_ID", COM_PRU_ID),
                                                new SqlParameter("@COM_PRU_FACTOR", COM_PRU_FACTOR),
                                                new SqlParameter("@COM_PRD_ID", COM_PRD_ID),
                                                new SqlParameter("@COM_SUBTOTALBRUTO", COM_SUBTOTALBRUTO),
                                                new SqlParameter("@COM_TOTALDESC", COM_TOTALDESC),
                                                new SqlParameter("@COM_BASE0", COM_BASE0),
                                                new SqlParameter("@COM_BASEIVA", COM_BASEIVA),
                                                new SqlParameter("@COM_IVA", COM_IVA),
                                                new SqlParameter("@COM_TOTAL", COM_TOTAL),
                                                new SqlParameter("@COM_DESCACT", COM_DESCACT),
                                                new SqlParameter("@COM_DESCCOM", COM_DESCCOM),
                                                new SqlParameter("@COM_DESCVEN", COM_DESCVEN),
                                                new SqlParameter("@COM_USUARIO_CREA", COM_USUARIO_CREA),
												new SqlParameter("@COM_CANTIDAD_ORIGINAL",COM_CANTIDAD_ORIGINAL)

											};
            // Same transaction rule as funInsert: a null tran uses its own connection, otherwise
            // the caller's transaction.
            if( tran == null )
                intRetorno = Convert.ToInt32( SqlData.Scalar( Constantes.BDD_PUNTO_VENTA, strSP, _SqlPrm ) );
            else
                intRetorno = Convert.ToInt32( SqlData.Scalar( tran, strSP, _SqlPrm ) );
            return intRetorno;
        }

        /// <summary>
        /// Sends only the operation name and the user. All other data for the return entry must
        /// come from the procedure's side, since nothing else leaves this object.
        /// </summary>
        public int funInsertDev( SqlTransaction tran )
        {
            int intRetorno = 0;
            SqlParameter[] _SqlPrm ={						   													
												new SqlParameter("@varSentencia", "INSERT_DEV"),
                                                new SqlParameter("@COM_USUARIO_CREA", COM_USUARIO_CREA)
											};
            // The returned int is the procedure's scalar, and it is the only value the caller gets
            // back from this operation.
            if( tran == null )
                intRetorno = Convert.ToInt32( SqlData.Scalar( Constantes.BDD_PUNTO_VENTA, strSP, _SqlPrm ) );
            else
                intRetorno = Convert.ToInt32( SqlData.Scalar( tran, strSP, _SqlPrm ) );
            return intRetorno;
        }

        /// <summary>
        /// Adds a return line for the header COH_ID and document DOC_ID. Only these two keys and
        /// the user are sent.
        /// </summary>
        public int funInsertLineDev( SqlTransaction tran )
        {
            int intRetorno = 0;
            SqlParameter[] _SqlPrm ={						   													
												new SqlParameter("@varSentencia", "INSERT_DEV_LINE"),
												new SqlParameter("@COH_ID", COH_ID),
                                                new SqlParameter("@DOC_ID", DOC_ID),
                                                new SqlParameter("@COM_USUARIO_CREA", COM_USUARIO_CREA)
											};
            // Uses the same branch as the other writes, so passing the transaction from
            // funInsertDev keeps both steps in one unit.
            if( tran == null )
                intRetorno = Convert.ToInt32( SqlData.Scalar( Constantes.BDD_PUNTO_VENTA, strSP, _SqlPrm ) );
            else
                intRetorno = Convert.ToInt32( SqlData.Scalar( tran, strSP, _SqlPrm ) );
            return intRetorno;
        }

        /// <summary>
        /// The operation name is "UPDATE_LINE", but the only data sent are COH_ID and
        /// COM_CANTIDAD_RECIBIDA, so any other changed property on the instance is ignored.
        /// </summary>
        public int funUpdateSaldo( SqlTransaction tran )
        {
            int intRetorno = 0;
            SqlParameter[] _SqlPrm ={						   													
												new SqlParameter("@varSentencia", "UPDATE_LINE"),
												new SqlParameter("@COH_ID", COH_ID),
                                                new SqlParameter("@COM_CANTIDAD_RECIBIDA", COM_CANTIDAD_RECIBIDA),                                                
                                                new SqlParameter("@COM_USUARIO_CREA", COM_USUARIO_CREA)
											};
            // A null tran makes this update commit on its own connection, separately from any
            // other writes.
            if( tran == null )
                intRetorno = Convert.ToInt32( SqlData.Scalar( Constantes.BDD_PUNTO_VENTA, strSP, _SqlPrm ) );
            else
                intRetorno = Convert.ToInt32( SqlData.Scalar( tran, strSP, _SqlPrm ) );
            return intRetorno;
        }

        /// <summary>
        /// Static, so no instance is needed. The caller supplies the operation string, which must
        /// be one that the procedure accepts, together with the header id and the company.
        /// </summary>
        public static int funBorrar( SqlTransaction tran, string strSentencia, int intCohID, int intIdEmpresa )
        {
            int intRetorno = 0;
            SqlParameter[] _SqlPrm ={						   													
												new SqlParameter("@varSentencia", strSentencia),
												new SqlParameter("@COH_ID", intCohID),
                                                new SqlParameter("@COM_EMPRESA", intIdEmpresa)
											};
            // Same null-versus-transaction branch and int conversion as the instance writes.
            if( tran == null )
                intRetorno = Convert.ToInt32( SqlData.Scalar( Constantes.BDD_PUNTO_VENTA, strSP, _SqlPrm ) );
            else
                intRetorno = Convert.ToInt32( SqlData.Scalar( tran, strSP, _SqlPrm ) );
            return intRetorno;
        }


        /// <summary>
        /// Loads a list of header rows filtered by supplier, invoice, company and state. The
        /// strSentencia value decides which query the procedure runs, and its rows must contain
        /// every column that funMakePendientes reads.
        /// </summary>
        public static List<clsCompraTMP> funSelect(string strSentencia, int intTerId, string strFactura, int intIdEmpresa, int intEstado)
        {
            // Created before the query, so a result with no rows gives an empty list and not null.
            List<clsCompraTMP> lstCompras = new List<clsCompraTMP>();
            SqlParameter[] _SqlPrm ={
                                        new SqlParameter("@varSentencia", strSentencia),
                                        new SqlParameter("@COM_TER_ID", intTerId),
                                        new SqlParameter("@COM_FACTURA", strFactura),
                                        new SqlParameter("@COM_EMPRESA", intIdEmpresa),                                        
                                        new SqlParameter("@COM_ESTADO", intEstado)
            };
            // Always uses the Constantes.BDD_PUNTO_VENTA connection and never a transaction. The
            // using block disposes the reader even when mapping a row throws.
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, _SqlPrm))
            {
                while (sdrReader.Read())
                {
                    // Each row becomes a new object, so the list holds no shared references.
                    var objCompra = funMakePendientes(sdrReader);
                    lstCompras.Add(objCompra);
                }
            }
            return lstCompras;
        }

        /// <summary>
        /// Loads the lines of one header by COH_ID and invoice through funMake. The rows must
        /// contain every column funMake reads except COM_CANTIDAD_ORIGINAL.
        /// </summary>
        public static List<clsCompraTMP> funSelectUno(string strSentencia, int intCohId, string strFactura)
        {
            List<clsCompraTMP> lstCompras = new List<clsCompraTMP>();
            SqlParameter[] _SqlPrm ={
                                        new SqlParameter("@varSentencia", strSentencia),
                                        new SqlParameter("@COH_ID", intCohId),
                                        new SqlParameter("@COM_FACTURA", strFactura)                                        
            };
            // Reads outside any transaction, so rows written in an uncommitted transaction may not
            // be visible here.
            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, _SqlPrm))
            {
                while (sdrReader.Read())
                {
                    var objCompra = funMake(sdrReader);
                    lstCompras.Add(objCompra);
                }
            }
            return lstCompras;
        }

        /// <summary>
        /// Fills only header fields. The line properties keep the type defaults of 0, null or
        /// DateTime.MinValue, and so does COM_ESTADO, which this method does not read.
        /// </summary>
        private static clsCompraTMP funMakePendientes(SqlDataReader sdrReader)
        {
            clsCompraTMP objAux = new clsCompraTMP();

            // A missing column makes the reader indexer throw, and that exception ends the whole
            // funSelect call.
            objAux.COH_ID = sdrReader["COH_ID"] != DBNull.Value ? Convert.ToInt32(sdrReader["COH_ID"]) : -1;
            objAux.DOC_ID = sdrReader["DOC_ID"] != DBNull.Value ? Convert.ToInt32(sdrReader["DOC_ID"]) : -1;
            objAux.COM_ID = sdrReader["COM_ID"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_ID"]) : -1;            
            objAux.COM_EMPRESA = sdrReader["COM_EMPRESA"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_EMPRESA"]) : -1;
            objAux.COM_TER_ID = sdrReader["COM_TER_ID"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_TER_ID"]) : -1;
            objAux.COM_FACTURA = sdrReader["COM_FACTURA"] != DBNull.Value ? Convert.ToString(sdrReader["COM_FACTURA"]) : "";
            objAux.COM_AUTORIZACION = sdrReader["COM_AUTORIZACION"] != DBNull.Value ? Convert.ToString(sdrReader["COM_AUTORIZACION"]) : "";

            // A NULL date becomes the date on which the row is read. A record with no invoice date
            // loaded today and again tomorrow therefore shows two different dates.
            objAux.COM_FECHA_FACTURA = sdrReader["COM_FECHA_FACTURA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["COM_FECHA_FACTURA"]) : DateTime.Today;
            objAux.COM_FECHA_AUTORIZACION = sdrReader["COM_FECHA_AUTORIZACION"] != DBNull.Value ? Convert.ToDateTime(sdrReader["COM_FECHA_AUTORIZACION"]) : DateTime.Today;
            // NULL amounts become 0 where NULL integer keys become -1, so a zero total cannot be
            // told apart from a missing one.
            objAux.COM_TOTAL = sdrReader["COM_TOTAL"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_TOTAL"]) : 0;
            objAux.COM_USUARIO_CREA = sdrReader["COM_USUARIO_CREA"] != DBNull.Value ? Convert.ToString(sdrReader["COM_USUARIO_CREA"]) : "";
            
            return objAux;
        }

        /// <summary>
        /// Fills every line property from the row. Each column except COM_CANTIDAD_ORIGINAL must be
        /// present, or the indexer throws and the load stops.
        /// </summary>
        private static clsCompraTMP funMake(SqlDataReader sdrReader)
        {
            clsCompraTMP objAux = new clsCompraTMP();

            objAux.COH_ID = sdrReader["COH_ID"] != DBNull.Value ? Convert.ToInt32(sdrReader["COH_ID"]) : -1;
            objAux.DOC_ID = sdrReader["DOC_ID"] != DBNull.Value ? Convert.ToInt32(sdrReader["DOC_ID"]) : -1;
            objAux.COM_ID = sdrReader["COM_ID"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_ID"]) : -1;
            objAux.COM_ESTADO = sdrReader["COM_ESTADO"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_ESTADO"]) : -1;
            objAux.COM_EMPRESA = sdrReader["COM_EMPRESA"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_EMPRESA"]) : -1;
            objAux.COM_TER_ID = sdrReader["COM_TER_ID"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_TER_ID"]) : -1;
            objAux.COM_FACTURA = sdrReader["COM_FACTURA"] != DBNull.Value ? Convert.ToString(sdrReader["COM_FACTURA"]) : "";
            objAux.COM_AUTORIZACION = sdrReader["COM_AUTORIZACION"] != DBNull.Value ? Convert.ToString(sdrReader["COM_AUTORIZACION"]) : "";

            // As in funMakePendientes, NULL dates fall back to DateTime.Today, including the
            // manufacture and expiry dates further down.
            objAux.COM_FECHA_FACTURA = sdrReader["COM_FECHA_FACTURA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["COM_FECHA_FACTURA"]) : DateTime.Today;
            objAux.COM_FECHA_AUTORIZACION = sdrReader["COM_FECHA_AUTORIZACION"] != DBNull.Value ? Convert.ToDateTime(sdrReader["COM_FECHA_AUTORIZACION"]) : DateTime.Today;
            objAux.COM_CODIGO_PROD = sdrReader["COM_CODIGO_PROD"] != DBNull.Value ? Convert.ToString(sdrReader["COM_CODIGO_PROD"]) : "";
            objAux.COM_PRODUCTO = sdrReader["COM_PRODUCTO"] != DBNull.Value ? Convert.ToString(sdrReader["COM_PRODUCTO"]) : "";
            objAux.COM_UM = sdrReader["COM_UM"] != DBNull.Value ? Convert.ToString(sdrReader["COM_UM"]) : "";
            // NULL integer columns map to -1 here as well, for factor, bonus and quantities. A row
            // with COM_CANTIDAD_RECIBIDA NULL therefore loads as -1, and passing that object to
            // funUpdateSaldo would send -1.
            objAux.COM_FACTOR = sdrReader["COM_FACTOR"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_FACTOR"]) : -1;
            // NULL money and discount columns map to 0, in contrast to the integer columns.
            objAux.COM_PVF = sdrReader["COM_PVF"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_PVF"]) : 0;
            objAux.COM_DESCUENTO = sdrReader["COM_DESCUENTO"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_DESCUENTO"]) : 0;
            objAux.COM_BONIFICACION = sdrReader["COM_BONIFICACION"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_BONIFICACION"]) : -1;
            objAux.COM_COSTO = sdrReader["COM_COSTO"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_COSTO"]) : 0;
            objAux.COM_PVP = sdrReader["COM_PVP"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_PVP"]) : 0;
            objAux.COM_CANTIDAD_SOLICITADA = sdrReader["COM_CANTIDAD_SOLICITADA"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_CANTIDAD_SOLICITADA"]) : -1;
            objAux.COM_CANTIDAD_RECIBIDA = sdrReader["COM_CANTIDAD_RECIBIDA"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_CANTIDAD_RECIBIDA"]) : -1;
            objAux.COM_SUBTOTAL = sdrReader["COM_SUBTOTAL"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_SUBTOTAL"]) : 0;
            objAux.COM_LOTE = sdrReader["COM_LOTE"] != DBNull.Value ? Convert.ToString(sdrReader["COM_LOTE"]) : "";
            objAux.COM_FECHA_ELABORA = sdrReader["COM_FECHA_ELABORA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["COM_FECHA_ELABORA"]) : DateTime.Today;
            objAux.COM_FECHA_CADUCA = sdrReader["COM_FECHA_CADUCA"] != DBNull.Value ? Convert.ToDateTime(sdrReader["COM_FECHA_CADUCA"]) : DateTime.Today;
            objAux.COM_PED_ID = sdrReader["COM_PED_ID"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_PED_ID"]) : -1;
            objAux.COM_PRD_IVA = sdrReader["COM_PRD_IVA"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_PRD_IVA"]) : -1;
            objAux.COM_PRU_ID = sdrReader["COM_PRU_ID"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_PRU_ID"]) : -1;
            objAux.COM_PRU_FACTOR = sdrReader["COM_PRU_FACTOR"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_PRU_FACTOR"]) : -1;
            objAux.COM_PRD_ID = sdrReader["COM_PRD_ID"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_PRD_ID"]) : -1;
            objAux.COM_SUBTOTALBRUTO = sdrReader["COM_SUBTOTALBRUTO"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_SUBTOTALBRUTO"]) : 0;
            objAux.COM_TOTALDESC = sdrReader["COM_TOTALDESC"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_TOTALDESC"]) : 0;
            objAux.COM_BASE0 = sdrReader["COM_BASE0"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_BASE0"]) : 0;
            objAux.COM_BASEIVA = sdrReader["COM_BASEIVA"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_BASEIVA"]) : 0;
            objAux.COM_IVA = sdrReader["COM_IVA"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_IVA"]) : 0;
            objAux.COM_TOTAL = sdrReader["COM_TOTAL"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_TOTAL"]) : 0;
            objAux.COM_USUARIO_CREA = sdrReader["COM_USUARIO_CREA"] != DBNull.Value ? Convert.ToString(sdrReader["COM_USUARIO_CREA"]) : "";

            objAux.COM_DESCACT = sdrReader["COM_DESCACT"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_DESCACT"]) : 0;
            objAux.COM_DESCCOM = sdrReader["COM_DESCCOM"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_DESCCOM"]) : 0;
            objAux.COM_DESCVEN = sdrReader["COM_DESCVEN"] != DBNull.Value ? Convert.ToDecimal(sdrReader["COM_DESCVEN"]) : 0;
            // Only this column is guarded. When the result set has no such column, or its value
            // cannot be converted, the catch sets -1 so the rest of the row still loads.
            try
            {
                objAux.COM_CANTIDAD_ORIGINAL = sdrReader["COM_CANTIDAD_ORIGINAL"] != DBNull.Value ? Convert.ToInt32(sdrReader["COM_CANTIDAD_ORIGINAL"]) : -1;
            }
            catch
            {
                // The same -1 as for a NULL value, so absent, NULL and unconvertible all look
                // alike to the caller.
                objAux.COM_CANTIDAD_ORIGINAL = -1;
            }
                        
            return objAux;
        }



    }
}
