using System;
using System.Threading;
using InventarioLogica;
using MySqlConnector;

namespace InventarioLogica.Tests
{
    // Datos de las pruebas: una empresa propia por prueba, y las filas que ningun metodo de la libreria escribe
    // (unidades de medida, proveedores, ventas), puestas directo en MariaDB (PUNTOVENTA_MARIADB, de start.sh).
    public static class Ayuda
    {
        /// <summary>
        /// A random start in 1,000,000–9,000,000 makes reruns against the same database unlikely to
        /// reuse a company id. For example, a start of 4,200,000 gives 4,200,001 on the first call.
        /// </summary>
        private static int intEmpresa = new Random().Next(1000000, 9000000);

        /// <summary>
        /// Interlocked keeps ids distinct when xUnit runs test classes in parallel.
        /// </summary>
        public static int funEmpresa() { return Interlocked.Increment(ref intEmpresa); }

        // Ejecuta strSql con @p0, @p1... y devuelve el id insertado, o el primer valor si bolLeer.
        private static object funComando(bool bolLeer, string strSql, object[] objValores)
        {
            // Each statement opens its own connection, so its rows are committed and visible to
            // the library's connection at once.
            using (MySqlConnection conConexion = new MySqlConnection(Environment.GetEnvironmentVariable("PUNTOVENTA_MARIADB")))
            {
                conConexion.Open();
                MySqlCommand cmdComando = new MySqlCommand(strSql, conConexion);
                for (int i = 0; i < objValores.Length; i++)
                {
                    cmdComando.Parameters.AddWithValue("@p" + i, objValores[i]);
                }
                if (bolLeer)
                {
                    return cmdComando.ExecuteScalar();
                }
                cmdComando.ExecuteNonQuery();
                // LastInsertedId is a long, and the cast assumes ids fit in int. Statements on a
                // table with no auto-increment column give 0.
                return (int)cmdComando.LastInsertedId;
            }
        }

        public static int funEjecutar(string strSql, params object[] objValores) { return (int)funComando(false, strSql, objValores); }

        public static object funLeer(string strSql, params object[] objValores) { return funComando(true, strSql, objValores); }

        public static int funUnidadMedida(int intEmp, string strDescripcion)
        {
            return funEjecutar("INSERT INTO ptv_unidad_medida (UDM_EMP_ID, UDM_DESCRIPCION, UDM_ESTADO) VALUES (@p0, @p1, 1)", intEmp, strDescripcion);
        }

        // Un proveedor (gen_proveedor, comun a las empresas): ningun metodo de la libreria los escribe.
        public static int funProveedor(string strRazonSocial, int intEstado)
        {
            // Code and identification are fixed, so tests can tell these providers apart only by
            // razón social.
            return funEjecutar("INSERT INTO gen_proveedor (PRV_CODIGO, PRV_IDENTIFICACION, PRV_RAZONSOCIAL, PRV_ESTADO) VALUES ('P', '1790000000001', @p0, @p1)", strRazonSocial, intEstado);
        }

        // Un producto activo de la empresa con marca, categoria y tipo propios, insertado por la libreria.
        public static clsProducto funProducto(int intEmp, string strCodigo, string strDescripcion)
        {
            clsMarca objMarca = new clsMarca { MAR_EMP_ID = intEmp, MAR_CODIGO = "M" + strCodigo, MAR_DESCRIPCION = "Marca " + strCodigo, MAR_ESTADO = 1, MAR_USUARIO_CREA = "prueba" };
            clsCategoria objCategoria = new clsCategoria { CAT_EMP_ID = intEmp, CAT_DESCRIPCION = "Categoria " + strCodigo, CAT_ORDEN = 1, CAT_ESTADO = 1, CAT_USUARIO_CREA = "prueba" };
            clsTipoProducto objTipo = new clsTipoProducto { TPR_EMP_ID = intEmp, TPR_DESCRIPCION = "Tipo " + strCodigo, TPR_ESTADO = 1, TPR_USUARIO_CREA = "prueba" };
            // The initializer runs left to right, so marca, categoría and tipo are inserted first
            // and the product gets their ids.
            clsProducto objProducto = new clsProducto
            {
                PRD_EMP_ID = intEmp, MAR_ID = objMarca.funInsert(null), CAT_ID = objCategoria.funInsert(null), TPR_ID = objTipo.funInsert(null),
                PRD_CODIGO = strCodigo, PRD_DESCRIPCION = strDescripcion, PRD_CODIGO_BARRAS = "786" + strCodigo, PRD_IVA = 1, PRD_LOTES = 1,
                PRD_TIPO_PERCHA = "A", PRD_TIPO_BANDEJA = "1", PRD_ESTADO = 1, PRD_USUARIO_CREA = "prueba", PRD_TIPO_DEDUCIBLE = "SALUD",
                PRD_CADUCIDAD = 1, PRD_GENERICO = "N", PRD_REGISTRO = "RS-" + strCodigo, PRD_PROCEDENCIA = "NACIONAL"
            };
            // Later helpers read PRD_ID, so the insert result must be stored here.
            objProducto.PRD_ID = objProducto.funInsert(null);
            return objProducto;
        }

        public static clsDetalleProducto funUnidad(clsProducto objProducto, int intUdmID, string strTipoUnidad, decimal decPVP, int intFactor)
        {
            clsDetalleProducto objUnidad = new clsDetalleProducto
            {
                PRU_EMP_ID = objProducto.PRD_EMP_ID, PRD_ID = objProducto.PRD_ID, UDM_ID = intUdmID, PRU_TIPO_UNIDAD = strTipoUnidad,
                PPC_PVP = decPVP, PRU_FACTOR = intFactor, PRU_ESTADO = 1, PPC_USUARIO_CREA = "prueba"
            };
            // funCompra reads PRU_ID, so the insert result must be stored here.
            objUnidad.PRU_ID = objUnidad.funInsert(null);
            return objUnidad;
        }

        // Una compra recibida por clsInventario.funUpdateCompra: intCantidad unidades del lote strLote en la bodega intBodega
        // (el metodo lleva el lote en PRD_DESCRIPCION y la bodega en INV_ESTADO). Devuelve el INV_ID.
        public static int funCompra(clsDetalleProducto objUnidad, int intBodega, string strLote, int intCantidad, decimal decCosto)
        {
            clsInventario objCompra = new clsInventario
            {
                PRU_ID = objUnidad.PRU_ID, INV_EMP_ID = objUnidad.PRU_EMP_ID, INV_EXISTENCIA_ACTUAL = intCantidad, INV_USUARIO_CREA = "prueba",
                PRD_DESCRIPCION = strLote, PRU_TIPO_UNIDAD = "FAC-1", DEI_FECHA_ELABORACION = DateTime.Today.AddYears(-1),
                DEI_FECHA_CADUCIDAD = DateTime.Today.AddYears(2), DEI_COSTO = decCosto, DEI_PVF = decCosto, DEI_MARGEN = 25m,
                PRD_ID = objUnidad.PRD_ID, UDM_ID = objUnidad.PPC_PVP, INV_ESTADO = intBodega, INV_EXISTENCIA_MINIMA = 20, INV_EXISTENCIA_MAXIMA = 50
            };
            return objCompra.funUpdateCompra(null);
        }
    }
}
