/*
 * Fetches price-log data as DataTables from the point-of-sale database through one stored
 * procedure, passing named parameters to Datos.SqlData.GetData and returning its table as is.
 */
using System.Data.SqlClient;
using System.Data;

namespace InventarioLogica
{
    public class clsPreciosLog
    {
        private const string strSP = "prc_ptv_mantenimiento_precios_log";

        /// <summary>
        /// Filters products by a single free value under SELECT_FILTRO_PRODUCTO; the table created
        /// first is replaced by GetData's result.
        /// </summary>
        public static DataTable funSelectProducto(string strValor)
        {
            DataTable dt = new DataTable();
            SqlParameter[] objParametros = new SqlParameter[2];
            int i = -1;
            i++;
            objParametros[i] = new SqlParameter("@varSentencia", "SELECT_FILTRO_PRODUCTO");
            i++;
            objParametros[i] = new SqlParameter("@varValor", strValor);
            dt = Datos.SqlData.GetData(strSP, Datos.Constantes.BDD_PUNTO_VENTA, objParametros);
            return dt;
        }

        /// <summary>
        /// The caller supplies the operation name, so one method serves several report variants;
        /// the date bounds are passed on as unchanged strings.
        /// </summary>
        public static DataTable funSelectReporte(string strSentencia, string strDesde, string strHasta, int intIdProductoUnidad)
        {
            DataTable dt = new DataTable();
            SqlParameter[] objParametros = new SqlParameter[4];
            int i = -1;
            i++;
            objParametros[i] = new SqlParameter("@varSentencia", strSentencia);
            i++;
            objParametros[i] = new SqlParameter("@varDesde", strDesde);
            i++;
            objParametros[i] = new SqlParameter("@varHasta", strHasta);
            i++;
            objParametros[i] = new SqlParameter("@intProductoUnidad", intIdProductoUnidad);
            dt = Datos.SqlData.GetData(strSP, Datos.Constantes.BDD_PUNTO_VENTA, objParametros);
            return dt;
        }


    }
}
