/*
 * Covers products and their sale units: clsProducto insert, searches and update, and
 * clsDetalleProducto price, discount, factor and service-unit changes. It also covers the
 * price-change log read through clsPreciosLog and the SAP cost file applied by clsArchivoCostos.
 * Products come from Ayuda.funProducto, which, as the first test asserts, also gives each product
 * a brand, category, type and register named after its code. Units come from Ayuda.funUnidad with
 * a price and a factor. Each check rereads the database after the updates, so later assertions
 * depend on the updates before them.
 */
using System;
using System.Data;
using System.Linq;
using InventarioLogica;
using Xunit;

namespace InventarioLogica.Tests
{
    public class ProductoTests
    {
        [Fact]
        public void ProductoSeInsertaConMarcaCategoriaYTipoSeBuscaYSeActualiza()
        {
            int intEmp = Ayuda.funEmpresa();
            // The helper names the related rows after the code, so for AMX250 they read Marca
            // AMX250, Categoria AMX250, Tipo AMX250 and RS-AMX250.
            clsProducto objProducto = Ayuda.funProducto(intEmp, "AMX250", "Amoxicilina 250 mg suspension");

            clsProducto objLeido = clsProducto.funSelectUno(objProducto.PRD_ID, intEmp);
            Assert.Equal("Marca AMX250", objLeido.MAR_DESCRIPCION);
            Assert.Equal("Categoria AMX250", objLeido.CAT_DESCRIPCION);
            Assert.Equal("Tipo AMX250", objLeido.TPR_DESCRIPCION);
            Assert.Equal("RS-AMX250", objLeido.PRD_REGISTRO);
            Assert.Single(clsProducto.funSelectPorParam("AMX250", 0, "", 0, "", intEmp, ""));
            // The last argument searches by barcode and matches the fragment 786AMX.
            Assert.Single(clsProducto.funSelectPorParam("", 0, "", 0, "", intEmp, "786AMX"));
            // Type, description fragment, brand and category fragment combine in one search. A
            // description with no match, tabletas, empties it.
            Assert.Single(clsProducto.funSelectPorParam("", objProducto.TPR_ID, "suspension", objProducto.MAR_ID, "Categoria", intEmp, ""));
            Assert.Empty(clsProducto.funSelectPorParam("", 0, "tabletas", 0, "", intEmp, ""));
            Assert.Single(clsProducto.funSelectTodos("AMX", intEmp));
            // Types are filtered by brand as well as description, so the next brand id returns
            // none.
            Assert.Equal(new[] { objProducto.TPR_ID }, clsProducto.funSelectTipoProductoNew("Amoxi", intEmp, objProducto.MAR_ID).Select(t => t.TPR_ID));
            Assert.Empty(clsProducto.funSelectTipoProductoNew("Amoxi", intEmp, objProducto.MAR_ID + 1));
            Assert.Equal("Tipo AMX250", clsProducto.funSelectTipoProdID(objProducto.TPR_ID, intEmp).Single().TPR_DESCRIPCION);

            objProducto.PRD_DESCRIPCION = "Amoxicilina 500 mg";
            objProducto.PRD_ESTADO = 0;
            objProducto.PRD_USUARIO_CREA = "editor";
            // funUpdate returns the product id and stores the value in PRD_USUARIO_CREA as the
            // modifying user.
            Assert.Equal(objProducto.PRD_ID, objProducto.funUpdate(null));
            objLeido = clsProducto.funSelectUno(objProducto.PRD_ID, intEmp);
            Assert.Equal("Amoxicilina 500 mg", objLeido.PRD_DESCRIPCION);
            Assert.Equal("editor", objLeido.PRD_USUARIO_MODIFICA);
            // State 0 removes the company's only product from the active list.
            Assert.Empty(clsProducto.funSelectActivos(1, intEmp));
        }

        [Fact]
        public void UnidadesDeVentaConPrecioDescuentoFactorYServicio()
        {
            int intEmp = Ayuda.funEmpresa();
            int intCaja = Ayuda.funUnidadMedida(intEmp, "CAJA");
            int intTableta = Ayuda.funUnidadMedida(intEmp, "TABLETA");
            clsProducto objProducto = Ayuda.funProducto(intEmp, "IBU400", "Ibuprofeno 400 mg");
            clsDetalleProducto objCaja = Ayuda.funUnidad(objProducto, intCaja, "CAJA", 8.40m, 1);
            Ayuda.funUnidad(objProducto, intTableta, "FRACCION", 0.30m, 30);

            clsDetalleProducto objLeida = clsDetalleProducto.funSelectUno(objCaja.PRU_ID, 0, intEmp);
            objLeida.PPC_PVP = 9.10m;
            objLeida.PPC_USUARIO_CREA = "precios";
            // Price, discount and factor each have their own update call, applied one after
            // another on the same object.
            objLeida.funUpdatePrecio(null);
            objLeida.PPC_PORCENTAJE_DESCUENTO = 5m;
            objLeida.funUpdateDesc(null);
            objLeida.PRU_FACTOR = 2;
            objLeida.funUpdateFactor(null);

            // Read back with the PPC_ID the object now holds. This checks all three updates, and
            // that the user in PPC_USUARIO_CREA was stored as the modifier.
            objLeida = clsDetalleProducto.funSelectUno(objCaja.PRU_ID, objLeida.PPC_ID, intEmp);
            Assert.Equal(new object[] { 9.10m, 5m, 2, "CAJA", "Ibuprofeno 400 mg", "precios" },
                new object[] { objLeida.PPC_PVP, objLeida.PPC_PORCENTAJE_DESCUENTO, objLeida.PRU_FACTOR, objLeida.UDM_DESCRIPCION, objLeida.PRD_DESCRIPCION, objLeida.PPC_USUARIO_MODIFICA });
            Assert.Equal(new[] { "CAJA", "FRACCION" }, clsDetalleProducto.funSelectPorProducto(objProducto.PRD_ID, intEmp).Select(u => u.PRU_TIPO_UNIDAD).OrderBy(t => t));
            Assert.Equal(30, clsDetalleProducto.funSelectPorParam("IBU400", 0, "", 0, "", "FRACCION", intEmp, 0).Single().PRU_FACTOR);
            // Threshold 4 returns the CAJA unit, which carries discount 5, and threshold 5 returns
            // nothing.
            Assert.Equal(objCaja.PRU_ID, clsDetalleProducto.funSelectValidaDesc("SELECT_VALIDA_DESC", objProducto.PRD_ID, 4m, intEmp).Single().PRU_ID);
            Assert.Empty(clsDetalleProducto.funSelectValidaDesc("SELECT_VALIDA_DESC", objProducto.PRD_ID, 5m, intEmp));

            clsDetalleProducto objServicio = new clsDetalleProducto
            {
                PRU_EMP_ID = intEmp, PRD_ID = objProducto.PRD_ID, UDM_ID = intTableta, PRU_TIPO_UNIDAD = "SERVICIO",
                PPC_PVP = 2m, PRU_FACTOR = 1, PRU_ESTADO = 1, PPC_USUARIO_CREA = "prueba"
            };
            // funInsertServicio returns the new service unit's id, which funUpdatePrecioSer then
            // uses to change its price.
            objServicio.PRU_ID = objServicio.funInsertServicio(null);
            objServicio.PPC_PVP = 2.5m;
            objServicio.funUpdatePrecioSer(null);
            // Service units have their own searches. funSelectPorProducto still counts only CAJA
            // and FRACCION, and a lookup of CAJA as a service returns null.
            Assert.Equal(2.5m, clsDetalleProducto.funSelectPorProductoServ(objProducto.PRD_ID, intEmp).Single().PPC_PVP);
            Assert.Equal(objServicio.PRU_ID, clsDetalleProducto.funSelectPorParamSer("IBU", 0, "", 0, "", "", intEmp).Single().PRU_ID);
            Assert.Null(clsDetalleProducto.funSelectUnoServicio(objCaja.PRU_ID, 0, intEmp, 0));
            Assert.Equal(2, clsDetalleProducto.funSelectPorProducto(objProducto.PRD_ID, intEmp).Count);
        }

        [Fact]
        public void ReporteDePreciosMuestraElCambioRecienHecho()
        {
            int intEmp = Ayuda.funEmpresa();
            clsProducto objProducto = Ayuda.funProducto(intEmp, "LOR10", "Loratadina 10 mg");
            clsDetalleProducto objCaja = Ayuda.funUnidad(objProducto, Ayuda.funUnidadMedida(intEmp, "CAJA"), "CAJA", 4.00m, 1);
            objCaja.PPC_PVP = 4.75m;
            objCaja.PPC_USUARIO_CREA = "precios";
            // funUpdatePrecio logs the change from 4.00 to 4.75 with the user, which the report
            // below reads.
            objCaja.funUpdatePrecio(null);

            DataTable dtbUnidades = clsPreciosLog.funSelectProducto("Loratadina 10");
            Assert.Contains(dtbUnidades.Rows.Cast<DataRow>(), r => Convert.ToInt32(r["PRU_ID"]) == objCaja.PRU_ID);
            string strHoy = DateTime.Today.ToString("yyyy-MM-dd");
            // The report accepts the date range as yyyy-MM-dd and also as dd/MM/yyyy. A range of
            // yesterday returns no rows.
            DataRow drwCambio = clsPreciosLog.funSelectReporte("SELECT_REPORTE", strHoy, strHoy, objCaja.PRU_ID).Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { 4.00m, 4.75m, "precios" }, new object[] { drwCambio["PLG_PVP_ANTERIOR"], drwCambio["PLG_PVP_NUEVO"], drwCambio["PLG_USUARIO"] });
            string strHoyDma = DateTime.Today.ToString("dd/MM/yyyy");
            Assert.Equal(4.75m, clsPreciosLog.funSelectReporte("SELECT_REPORTE", strHoyDma, strHoyDma, objCaja.PRU_ID).Rows.Cast<DataRow>().Single()["PLG_PVP_NUEVO"]);
            string strAyer = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
            Assert.Empty(clsPreciosLog.funSelectReporte("SELECT_REPORTE", strAyer, strAyer, objCaja.PRU_ID).Rows);
        }

        [Fact]
        public void ArchivoDeCostosActualizaElPrecioDelProductoPorSuCodigoSap()
        {
            int intEmp = Ayuda.funEmpresa();
            clsProducto objProducto = Ayuda.funProducto(intEmp, "SAP7788", "Omeprazol 20 mg");
            clsDetalleProducto objCaja = Ayuda.funUnidad(objProducto, Ayuda.funUnidadMedida(intEmp, "CAJA"), "CAJA", 10m, 1);
            clsDetalleProducto objTableta = Ayuda.funUnidad(objProducto, Ayuda.funUnidadMedida(intEmp, "TABLETA"), "FRACCION", 1m, 10);
            clsArchivoCostos objArchivo = new clsArchivoCostos();
            // funSelect counts the products with this SAP code (1) and funSelectAll counts their
            // units (2). An unknown code gives 0.
            Assert.Equal(1, objArchivo.funSelect(null, intEmp, "SAP7788"));
            Assert.Equal(2, objArchivo.funSelectAll(null, intEmp, "SAP7788"));
            Assert.Equal(0, objArchivo.funSelect(null, intEmp, "NO-EXISTE"));

            // funUpdate returns the 2 units changed. CAJA gets the new PVP 11.20, and the
            // 10-tablet FRACCION unit gets 11.20 / 10 = 1.12.
            Assert.Equal(2, objArchivo.funUpdate(null, intEmp, "SAP7788", 11.20m, 7.50m, 12m, "costos"));
            Assert.Equal(11.20m, clsDetalleProducto.funSelectUno(objCaja.PRU_ID, 0, intEmp).PPC_PVP);
            Assert.Equal(1.12m, clsDetalleProducto.funSelectUno(objTableta.PRU_ID, 0, intEmp).PPC_PVP);
            DataRow drwCambio = clsPreciosLog.funSelectReporte("SELECT_REPORTE", DateTime.Today.ToString("yyyy-MM-dd"), DateTime.Today.ToString("yyyy-MM-dd"), objCaja.PRU_ID).Rows[0];
            // The price log keeps CAJA's earlier 10 as the previous value.
            Assert.Equal(10m, drwCambio["PLG_PVP_ANTERIOR"]);
            DataRow drwPrecio = clsDetalleProducto.funSelectPorParamTBL("SAP7788", 0, "", 0, "", "CAJA", intEmp, "SELECT_PRECIOS").Rows[0];
            // Cost 7.50 is stored as given. The base 10 and IVA 1.20 are 11.20 split at the 12
            // passed in: 11.20 / 1.12 = 10 and 10 × 0.12 = 1.20.
            Assert.Equal(new object[] { 7.50m, 10m, 1.20m }, new object[] { drwPrecio["PPC_COSTO"], drwPrecio["PPC_BASE"], drwPrecio["PPC_IVA"] });
        }
    }
}
