/*
 * Serves three queries against one stored procedure, choosing each one through @s_varSentencia: a
 * supplier list for a company, a product list optionally narrowed by brand and a name filter, and
 * the report rows with several optional filters. Each public method reads all rows from a
 * SqlDataReader and maps every row through its own private mapper, which fills only the properties
 * that query returns. Optional numeric ids are left out of the parameter array when they are 0,
 * while the string filters are always sent. Null columns become 0, an empty string, or, for the
 * report date, today's date.
 */
using System;
using System.Collections.Generic;
using Datos;
using System.Data.SqlClient;

namespace InventarioLogica
{
    /// <summary>
    /// One class serves as the row type for all three queries, so each instance has only the
    /// properties its query filled; the rest keep their defaults.
    /// </summary>
    public class clsRepDevolucion
    {
        #region "Constantes"
        private const string strSP = "prc_ptv_inv_repdevolucion";
        #endregion

        #region "Propiedades"
        /// <summary>
        /// TER_ID and TER_REZONSOCIAL are filled by the supplier query, TPR_ID and TPR_DESCRIPCION
        /// by the product query, and the remaining properties by the report query.
        /// </summary>
        public int TER_ID { get; set; }
        
        public string TER_REZONSOCIAL { get; set; }

        public int TPR_ID { get; set; }

        public string TPR_DESCRIPCION { get; set; }

        public string SUCURSAL { get; set; }

        public string PROVEEDOR { get; set; }

        public string MARCA { get; set; }

        public string PRODUCTO { get; set; }

        /// <summary>
        /// FECHA is a preformatted day/month/year string, not a DateTime, so sorting or comparing
        /// it as text does not follow date order.
        /// </summary>
        public string FECHA { get; set; }

        public int CANTIDAD { get; set; }

        public string LOTE { get; set; }

        public string MOTIVO { get; set; }

        public int DEVOLUCION { get; set; }

        public string FACTURA { get; set; }

        public decimal COSTO { get; set; }
        #endregion

        #region MetodosPublicos

        public clsRepDevolucion()
        {

        }

        /// <summary>
        /// Metodo para leer Proveedores
        /// </summary>
        /// <param name="EmpresaID"></param>
        /// <returns></returns>
        public static List<clsRepDevolucion> funSelectProveedor(int EmpresaID)
        {
            // Filtered by company only; an empty list is returned when no rows match.
            List<clsRepDevolucion> lisReporte = new List<clsRepDevolucion>();

            SqlParameter[] pars = new SqlParameter[3];
            int inpar = -1;

            pars[++inpar] = new SqlParameter("@s_varSentencia", "SELECT PROVEEDOR");
            pars[++inpar] = new SqlParameter("@i_intEmpresaId", EmpresaID);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, pars))
            {
                while (sdrReader.Read())
                {
                    clsRepDevolucion myReporte = funMakeProveedor(sdrReader);
                    lisReporte.Add(myReporte);
                }
            }
            return lisReporte;
        }

        /// <summary>
        /// Metodo para leer productos
        /// </summary>
        /// <returns></returns>
        public static List<clsRepDevolucion> funSelecctProducto(int EmpresaID, int MarcaId, string Producto)
        {
            List<clsRepDevolucion> lisReporte = new List<clsRepDevolucion>();

            SqlParameter[] pars = new SqlParameter[4];
            int inpar = -1;

            pars[++inpar] = new SqlParameter("@s_varSentencia", "SELECT PRODUCTO");
            pars[++inpar] = new SqlParameter("@i_intEmpresaId", EmpresaID);

            // A MarcaId of 0 means no brand filter: the parameter is left out and @i_varProducto
            // moves up one slot, which does no harm because SqlClient matches stored procedure
            // parameters by name.
            if (MarcaId != 0)
            {
                pars[++inpar] = new SqlParameter("@i_intMarcaId", MarcaId);
            }

            pars[++inpar] = new SqlParameter("@i_varProducto", Producto);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, pars))
            {
                while (sdrReader.Read())
                {
                    clsRepDevolucion myReporte = funMakeProducto(sdrReader);
                    lisReporte.Add(myReporte);
                }
            }
            return lisReporte;
        }

        /// <summary>
        /// Metodo para leer el reporte
        /// </summary>
        /// <returns></returns>
        public static List<clsRepDevolucion> funSelectReporte(int EmpredaId, int ProveedorId, int MarcaId, string Motivo, string Lote, string FechaDesde, string FechaHasta, long ProductoId, string UsuarioEjec)
        {
            List<clsRepDevolucion> lisReporte = new List<clsRepDevolucion>();

            // Ten slots fit the case where all three optional ids are set: three fixed entries,
            // three optional ids and four strings. With fewer ids, the trailing slots are left
            // unfilled.
            SqlParameter[] pars = new SqlParameter[10];
            int inpar = -1;

            pars[++inpar] = new SqlParameter("@s_varSentencia", "SELECT REPORTE");
            pars[++inpar] = new SqlParameter("@i_UsuarioLoguin", UsuarioEjec);
            pars[++inpar] = new SqlParameter("@i_intEmpresaId", EmpredaId);

            if(ProveedorId != 0)
            {
                pars[++inpar] = new SqlParameter("@i_intProveedorId", ProveedorId);
            }

            if (MarcaId != 0)
            {
                pars[++inpar] = new SqlParameter("@i_intMarcaId", MarcaId);
            }

            // ProductoId is a long, so the inferred parameter type is bigint rather than int.
            if (ProductoId != 0)
            {
                pars[++inpar] = new SqlParameter("@i_intProductoId", ProductoId);
            }

            // Motivo, Lote and both dates are always sent as strings, even when empty or null, and
            // no date parsing happens on this side.
            pars[++inpar] = new SqlParameter("@i_varMotivo", Motivo);
            pars[++inpar] = new SqlParameter("@i_varLote", Lote);
            pars[++inpar] = new SqlParameter("@i_varFechaInicio", FechaDesde);
            pars[++inpar] = new SqlParameter("@i_varFechaFin", FechaHasta);

            using (SqlDataReader sdrReader = SqlData.Reader(Constantes.BDD_PUNTO_VENTA, strSP, pars))
            {
                while (sdrReader.Read())
                {
                    clsRepDevolucion myReporte = funMakeReporte(sdrReader);
                    lisReporte.Add(myReporte);
                }
            }
            return lisReporte;
        }
        #endregion


        #region "Metodos Privados"
        /// <summary>
        /// Metodo privado para llenar proveedor
        /// </summary>
        /// <param name="sdrReader"></param>
        /// <returns></returns>
        private static clsRepDevolucion funMakeProveedor(SqlDataReader sdrReader)
        {
            clsRepDevolucion myReporte = new clsRepDevolucion();

            // A null id becomes 0 and a null name becomes an empty string. The column is
            // TER_RAZONSOCIAL, while the property is spelled TER_REZONSOCIAL.
            myReporte.TER_ID = (sdrReader["TER_ID"] != DBNull.Value) ? Convert.ToInt32(sdrReader["TER_ID"]) : 0;

            myReporte.TER_REZONSOCIAL = (sdrReader["TER_RAZONSOCIAL"] != DBNull.Value) ? Convert.ToString(sdrReader["TER_RAZONSOCIAL"]) : "";

            return myReporte;
        }

        /// <summary>
        /// Metodo para llenar producto
        /// </summary>
        /// <param name="sdrReader"></param>
        /// <returns></returns>
        private static clsRepDevolucion funMakeProducto(SqlDataReader sdrReader)
        {
            clsRepDevolucion myReporte = new clsRepDevolucion();

            myReporte.TPR_ID = (sdrReader["TPR_ID"] != DBNull.Value) ? Convert.ToInt32(sdrReader["TPR_ID"]) : 0;

            myReporte.TPR_DESCRIPCION = (sdrReader["TPR_DESCRIPCION"] != DBNull.Value) ? Convert.ToString(sdrReader["TPR_DESCRIPCION"]) : "";

            return myReporte;
        }

        /// <summary>
        /// Metodo para llenar datos de reporte
        /// </summary>
        /// <param name="sdrReader"></param>
        /// <returns></returns>
        private static clsRepDevolucion funMakeReporte(SqlDataReader sdrReader)
        {
            clsRepDevolucion myReporte = new clsRepDevolucion();

            myReporte.SUCURSAL = (sdrReader["SUCURSAL"] != DBNull.Value) ? Convert.ToString(sdrReader["SUCURSAL"]) : "";

            myReporte.PROVEEDOR = (sdrReader["PROVEEDOR"] != DBNull.Value) ? Convert.ToString(sdrReader["PROVEEDOR"]) : "";

            myReporte.MARCA = (sdrReader["MARCA"] != DBNull.Value) ? Convert.ToString(sdrReader["MARCA"]) : "";

            myReporte.PRODUCTO = (sdrReader["PRODUCTO"] != DBNull.Value) ? Convert.ToString(sdrReader["PRODUCTO"]) : "";

            // A non-null FECHA is converted to DateTime and formatted as day/month/four-digit
            // year, with the slash replaced by the current culture's date separator. A null FECHA
            // falls back to the time of reading, so such rows show the day the report ran.
            myReporte.FECHA = (sdrReader["FECHA"] != DBNull.Value) ? Convert.ToString(Convert.ToDateTime(sdrReader["FECHA"]).ToString("dd/MM/yyyy")) : DateTime.Now.ToString("dd/MM/yyyy");

            myReporte.CANTIDAD = (sdrReader["CANTIDAD"] != DBNull.Value) ? Convert.ToInt32(sdrReader["CANTIDAD"]) : 0;

            myReporte.LOTE = (sdrReader["LOTE"] != DBNull.Value) ? Convert.ToString(sdrReader["LOTE"]) : "";

            myReporte.MOTIVO = (sdrReader["MOTIVO"] != DBNull.Value) ? Convert.ToString(sdrReader["MOTIVO"]) : "";

            myReporte.DEVOLUCION = (sdrReader["DEVOLUCION"] != DBNull.Value) ? Convert.ToInt32(sdrReader["DEVOLUCION"]) : 0;

            // FACTURA is read from the FACTURA_COMPRA column, and COSTO below from COSTO_COMPRA.
            myReporte.FACTURA = (sdrReader["FACTURA_COMPRA"] != DBNull.Value) ? Convert.ToString(sdrReader["FACTURA_COMPRA"]) : "";

            // Only the cost mapping is guarded. Any exception here, including a missing
            // COSTO_COMPRA column or a value that cannot convert, leaves COSTO at 0, while the
            // same problems in the fields above propagate to the caller.
            try
            {
                myReporte.COSTO = (sdrReader["COSTO_COMPRA"] != DBNull.Value) ? Convert.ToDecimal(sdrReader["COSTO_COMPRA"]) : 0;
            }
            catch
            {
                myReporte.COSTO = 0;
            }

            return myReporte;
        }
        #endregion
    }
}
