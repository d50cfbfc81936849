/*
 * Tests clsDetalleProducto's stock-filtered unit searches, its full unit and price-table updates,
 * and clsArchivoCostos's supplier cost load, all against the database. Stock is set up with
 * Ayuda.funCompra. Lot ids are read back through Ayuda.funLeer so the lot-level lookup can be
 * called. The update test rereads each change through funSelectUno or funSelectPorParamTBL.
 */
using System;
using System.Data.SqlClient;
using InventarioLogica;
using Xunit;

namespace InventarioLogica.Tests
{
    public class PrecioTests
    {
        [Fact]
        public void FiltrosDeBodegaYLoteSoloDejanLasUnidadesQueLosTienen()
        {
            int intEmp = Ayuda.funEmpresa();
            int intUdm = Ayuda.funUnidadMedida(intEmp, "CAJA");
            clsProducto objProducto = Ayuda.funProducto(intEmp, "ASP100", "Aspirina 100 mg");
            clsDetalleProducto objEnBodega = Ayuda.funUnidad(objProducto, intUdm, "CAJA", 3m, 1);
            clsDetalleProducto objSinStock = Ayuda.funUnidad(objProducto, intUdm, "FRACCION", 0.1m, 20);
            // Existencias: un lote con 5 unidades en la bodega 7 y otro agotado en la bodega 8.
            string strLote = "SELECT DEI_ID FROM ptv_det_inventario WHERE INV_ID = @p0";
            // Ayuda.funCompra returns the register id, and the query turns it into the id of the
            // lot just bought.
            int intLote = Convert.ToInt32(Ayuda.funLeer(strLote, Ayuda.funCompra(objEnBodega, 7, "L1", 5, 2m)));
            // A purchase of quantity 0 gives a lot in warehouse 8 that exists but is empty.
            int intLoteVacio = Convert.ToInt32(Ayuda.funLeer(strLote, Ayuda.funCompra(objSinStock, 8, "L2", 0, 2m)));

            // Searching warehouse 7 returns only the unit with stock there, not the FRACCION unit.
            Assert.Equal(objEnBodega.PRU_ID, Assert.Single(clsDetalleProducto.funSelectPorParamDesc("", 0, "", 0, "", "", intEmp, 7)).PRU_ID);
            Assert.Equal(objEnBodega.PRU_ID, Assert.Single(clsDetalleProducto.funSelectPorProductoLote(objProducto.PRD_ID, intEmp, 0)).PRU_ID);
            // Warehouse 0 lists the unit with stock. Warehouse 8 lists nothing, because its only
            // lot holds 0.
            Assert.Empty(clsDetalleProducto.funSelectPorProductoLote(objProducto.PRD_ID, intEmp, 8));
            Assert.NotNull(clsDetalleProducto.funSelectUnoLote(objEnBodega.PRU_ID, 0, intEmp, intLote));
            // A lookup by the empty lot returns null rather than a unit.
            Assert.Null(clsDetalleProducto.funSelectUnoLote(objEnBodega.PRU_ID, 0, intEmp, intLoteVacio));
        }

        [Fact]
        public void ActualizacionesCompletasDeUnidadYDePrecio()
        {
            int intEmp = Ayuda.funEmpresa();
            int intCaja = Ayuda.funUnidadMedida(intEmp, "CAJA");
            int intFrasco = Ayuda.funUnidadMedida(intEmp, "FRASCO");
            clsProducto objProducto = Ayuda.funProducto(intEmp, "VITC", "Vitamina C");
            clsDetalleProducto objUnidad = clsDetalleProducto.funSelectUno(Ayuda.funUnidad(objProducto, intCaja, "CAJA", 5m, 1).PRU_ID, 0, intEmp);

            objUnidad.UDM_ID = intFrasco;
            objUnidad.PRU_TIPO_UNIDAD = "FRASCO";
            objUnidad.PRU_FACTOR = 3;
            objUnidad.PRU_ESTADO = 0;
            objUnidad.PPC_PVP = 6m;
            // funUpdate writes unit of measure, type, factor, state and PVP in one call. The
            // reread shows UDM_DESCRIPCION following the new UDM_ID.
            objUnidad.funUpdate(null, intEmp);
            clsDetalleProducto objLeida = clsDetalleProducto.funSelectUno(objUnidad.PRU_ID, 0, intEmp);
            Assert.Equal(new object[] { "FRASCO", "FRASCO", 3, 0m, 6m }, new object[] { objLeida.UDM_DESCRIPCION, objLeida.PRU_TIPO_UNIDAD, objLeida.PRU_FACTOR, objLeida.PRU_ESTADO, objLeida.PPC_PVP });

            // funUpdateTBLALL writes each price column given here, and stores "tabla" as the
            // modifying user.
            objUnidad.funUpdateTBLALL(null, "UPDATE_TBL_ALL", objUnidad.PRU_ID, intEmp, objProducto.PRD_ID, 5.60m, 5m, 0.60m, 2m, 3.10m, "tabla");
            var drwPrecio = clsDetalleProducto.funSelectPorParamTBL("VITC", 0, "", 0, "", "", intEmp, "SELECT_PRECIOS").Rows[0];
            Assert.Equal(new object[] { 5.60m, 5m, 0.60m, 2m, 3.10m, "tabla" },
                new object[] { drwPrecio["PPC_PVP"], drwPrecio["PPC_BASE"], drwPrecio["PPC_IVA"], drwPrecio["PPC_PORCENTAJE_DESCUENTO"], drwPrecio["PPC_COSTO"], drwPrecio["PPC_USUARIO_MODIFICA"] });

            // The database checks the sentence name: an unknown one raises a SqlException that
            // names it.
            SqlException errError = Assert.Throws<SqlException>(() => objUnidad.funUpdateTBL(null, "UPDATE_NADA"));
            Assert.Contains("sentencia desconocida UPDATE_NADA", errError.Message);
        }

        [Fact]
        public void ArchivoDeCostosConProveedorCreaSuCondicionUnaSolaVez()
        {
            int intEmp = Ayuda.funEmpresa();
            clsProducto objProducto = Ayuda.funProducto(intEmp, "SAP9911", "Losartan 50 mg");
            Ayuda.funUnidad(objProducto, Ayuda.funUnidadMedida(intEmp, "CAJA"), "CAJA", 15m, 1);
            clsArchivoCostos objArchivo = new clsArchivoCostos();
            int intProveedor = Ayuda.funProveedor("Quifatex", 1);

            // The first load for this SAP code returns 1. The second load, with PVF 11, updates
            // that same supplier condition, so exactly one condition row remains, holding the
            // later value.
            Assert.Equal(1, objArchivo.funUpdateAll(null, intEmp, "SAP9911", 16m, 9m, 12m, 10.5m, "costos", intProveedor, "UPDATE_ALL"));
            objArchivo.funUpdateAll(null, intEmp, "SAP9911", 16m, 9m, 12m, 11m, "costos", intProveedor, "UPDATE_ALL");
            clsProductoProveedor objCondicion = Assert.Single(clsProductoProveedor.funSelectPorProducto(objProducto.PRD_ID, intEmp));
            Assert.Equal(new object[] { intProveedor, 11m }, new object[] { objCondicion.TER_ID, objCondicion.PPR_PVF });
        }
    }
}
