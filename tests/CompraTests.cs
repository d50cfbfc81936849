/*
 * Tests for purchase suggestions, supplier offers and purchase documents. Each scenario builds a
 * product with one unit, stock from Ayuda.funCompra (minimum 20, maximum 50) and supplier
 * conditions from funPlan. It then compares the rows of the clsCompra select methods with values
 * worked out by hand. These selects share a long list of filters, and the tests vary the code or
 * barcode, the supplier id and the trailing flags.
 */
using System;
using System.Linq;
using InventarioLogica;
using Xunit;

namespace InventarioLogica.Tests
{
    public class CompraTests
    {
        private static clsDetalleProducto funUnidad(int intEmp, string strCodigo, string strDescripcion, int intFactor)
        {
            // Each call creates a product, a CAJA unit of measure and a unit priced at 5 with the
            // given factor.
            return Ayuda.funUnidad(Ayuda.funProducto(intEmp, strCodigo, strDescripcion), Ayuda.funUnidadMedida(intEmp, "CAJA"), "CAJA", 5m, intFactor);
        }

        // Condiciones del proveedor para el producto por clsCompra.funUpdatePlan (las crea cuando faltan).
        private static int funPlan(clsDetalleProducto objUnidad, int intTerID, decimal decPVF, decimal decDescuento, int intBonificacion)
        {
            clsCompra objPlan = new clsCompra
            {
                PRD_ID = objUnidad.PRD_ID, TER_ID = intTerID, INV_EMP_ID = objUnidad.PRU_EMP_ID, TER_RAZONSOCIAL = "comprador",
                PPR_PVF = decPVF, PPR_PTJE_DESCUENTO = decDescuento, PPR_BONIFICACION = intBonificacion
            };
            // Returns the id of the supplier conditions; the offers test expects the same id back
            // when conditions for that pair already exist.
            return objPlan.funUpdatePlan(null);
        }

        [Fact]
        public void UnaConsultaDeCompraSugiereLlenarHastaLaMaxima()
        {
            int intEmp = Ayuda.funEmpresa();
            clsDetalleProducto objUnidad = funUnidad(intEmp, "CET10", "Cetirizina 10 mg", 1);
            Ayuda.funCompra(objUnidad, 1, "C1", 12, 2m);
            int intProveedor = Ayuda.funProveedor("Leterago", 1);
            funPlan(objUnidad, intProveedor, 2.5m, 5m, 1);
            funPlan(objUnidad, Ayuda.funProveedor("Difare", 1), 2.6m, 0m, 0);

            // Two suppliers have conditions, so the suggestion comes once per supplier; Single
            // picks the first supplier's row.
            clsCompra objFila = clsCompra.funSelectProductoCompras("CET10", "", 0, "", 0, "", "", intEmp, 0, 0, 1).Single(c => c.TER_ID == intProveedor);
            // Stock 12 against maximum 50 gives an order of 50 − 12 = 38, worth 38 × 2.5 = 95 at
            // that supplier's price; 5 is the unit's sale price.
            Assert.Equal(new object[] { intProveedor, "Leterago", objUnidad.PRU_ID, 12, 50, 2.5m, 5m, 1, 5m, 38, 95m }, new object[] { objFila.TER_ID,
                objFila.TER_RAZONSOCIAL, objFila.PRU_ID, objFila.INV_EXISTENCIA_ACTUAL, objFila.INV_EXISTENCIA_MAXIMA, objFila.PPR_PVF,
                objFila.PPR_PTJE_DESCUENTO, objFila.PPR_BONIFICACION, objFila.PPC_PVP, objFila.COM_CANTIDAD_PEDIDO, objFila.COM_VALOR_PEDIDO });
            // The barcode is "786" plus the product code, and both supplier rows carry the same
            // quantity 38.
            Assert.Equal(new[] { 38, 38 }, clsCompra.funSelectProductoComprasBase("", "786CET10", 0, "", 0, "", "", intEmp, 0, 0, 1, "SELECT_COMPRAS_BARRAS").Select(c => c.COM_CANTIDAD_PEDIDO));
            Assert.Equal(intProveedor, Assert.Single(clsCompra.funSelectProductoComprasBasePorTercero("CET10", "", 0, "", 0, "", "", intEmp, 0, 0, 1, "SELECT_COMPRAS_SAP", intProveedor)).TER_ID);
        }

        [Fact]
        public void LaUnidadEnSuMaximaNoTienePedidoYLosFiltrosSeparanLoQueFalta()
        {
            int intEmp = Ayuda.funEmpresa();
            clsDetalleProducto objLlena = funUnidad(intEmp, "DIC50", "Diclofenaco 50 mg", 1);
            clsDetalleProducto objBaja = funUnidad(intEmp, "DIC75", "Diclofenaco 75 mg", 1);
            Ayuda.funCompra(objLlena, 1, "D1", 50, 1m);
            Ayuda.funCompra(objBaja, 1, "D2", 5, 1m);
            int intProveedor = Ayuda.funProveedor("Difare", 1);
            int intOtro = Ayuda.funProveedor("Quifatex", 1);
            funPlan(objLlena, intProveedor, 1m, 0m, 0);
            funPlan(objBaja, intProveedor, 1m, 0m, 0);
            funPlan(objBaja, intOtro, 1.1m, 0m, 0);

            clsCompra objLlenaLeida = clsCompra.funSelectProductoComprasBarrasMarca("DIC", "", 0, "", 0, "", "", intEmp, 0, 0, 1).Single(c => c.PRU_ID == objLlena.PRU_ID);
            // Stock 50 already equals the maximum, so both the suggested quantity and its value
            // are zero.
            Assert.Equal(new object[] { 0, 0m }, new object[] { objLlenaLeida.COM_CANTIDAD_PEDIDO, objLlenaLeida.COM_VALOR_PEDIDO });
            // With the trailing flag at 0 the full product drops out, and the low one appears once
            // per supplier.
            Assert.Equal(new[] { objBaja.PRU_ID, objBaja.PRU_ID }, clsCompra.funSelectProductoCompras("DIC", "", 0, "", 0, "", "", intEmp, 0, 0, 0).Select(c => c.PRU_ID));
            Assert.Equal(new[] { objBaja.PRU_ID, objBaja.PRU_ID }, clsCompra.funSelectProductoComprasNoti("DIC", "", 0, "", 0, "", "", intEmp, 0, 0, 1, 1).Select(c => c.PRU_ID));
            Assert.Equal(new[] { intOtro }, clsCompra.funSelectProductoComprasBarras("DIC", "", 0, "", 0, "", "", intEmp, 0, intOtro, 1).Select(c => c.TER_ID));
            // With supplier 0 and SELECT_COMPRAS, all three condition rows come back: one for the
            // full product and two for the low one.
            Assert.Equal(3, clsCompra.funSelectProductoComprasBasePorTercero("DIC", "", 0, "", 0, "", "", intEmp, 0, 0, 1, "SELECT_COMPRAS").Count);
        }

        [Fact]
        public void ElReporteDeMaximosYMinimosSaleDeLasVentasDelPeriodo()
        {
            // Ajustes de 02_ajustes.sql (30 dias, TA 15, TR 5); 50 vendidas en el periodo: la diaria 1.6667 ya esta redondeada.
            int intEmp = Ayuda.funEmpresa();
            // Factor 20 means one box holds 20 units, which drives the box columns of the report.
            clsDetalleProducto objUnidad = funUnidad(intEmp, "LOS50", "Losartan 50 mg", 20);
            // Stock 10 of lot LS1 goes into warehouse 4, the same warehouse the sales and the
            // report use.
            Ayuda.funCompra(objUnidad, 4, "LS1", 10, 3m);
            funPlan(objUnidad, Ayuda.funProveedor("Genfar", 1), 3m, 0m, 0);
            string strVenta = "INSERT INTO ptv_venta (VEN_EMP_ID, PRU_ID, BOG_ID, VEN_LOTE, VEN_CANTIDAD, VEN_FECHA) VALUES (@p0, @p1, 4, 'LS1', @p2, @p3)";
            Ayuda.funEjecutar(strVenta, intEmp, objUnidad.PRU_ID, 50, DateTime.Today.AddDays(-1));
            // This sale is 31 days old, before FECHA_INICIO (today minus 30), so its 500 units
            // stay out of the averages.
            Ayuda.funEjecutar(strVenta, intEmp, objUnidad.PRU_ID, 500, DateTime.Today.AddDays(-31));

            clsCompraReporteMaximosMinimos objReporte = Assert.Single(clsCompraReporteMaximosMinimos.funSelectProductoComprasReporteMaxMin("LOS50", "", 0, "", 0, "", "", intEmp, 0, 0, 1, 4));
            // 50 units in 30 days give a daily rate of 50/30 = 1.6667 and a monthly figure of 50.
            // The minimum 9 and maximum 34 equal 1.6667 × 5 and 1.6667 × (15 + 5) rounded up. The
            // order is 34 − 10 = 24, and days of stock are 10 / 1.6667 = 6.
            Assert.Equal(new object[] { DateTime.Today.AddDays(-30), 30, 15, 5, 1.6667m, 50m, 10, 9, 34, 24, 6 },
                new object[] { objReporte.FECHA_INICIO, objReporte.DIAS_ANALIZAR, objReporte.ABSTECIMIENTO_ANALIZAR_TA, objReporte.DIASLLEGARPEDIDO_ANALIZAR_TR,
                    objReporte.VENTA_PROMEDIO_DIARIO_CPR_UNIDAD, objReporte.VENTA_PROMEDIO_MENSUAL_VPM_UNIDAD, objReporte.INV_EXISTENCIA_ACTUAL_UNIDAD,
                    objReporte.INV_EXISTENCIA_MINIMA_UNIDAD, objReporte.INV_EXISTENCIA_MAXIMA_UNIDAD, objReporte.CANTIDAD_PEDIDO_UNIDAD, objReporte.DIAS_STOCK_DS });
            // Box figures are unit figures divided by 20: 0.0833 and 2.5. Stock 10/20 rounds down
            // to 0, while 9, 34 and 24 round up to 1, 2 and 2.
            Assert.Equal(new object[] { 0.0833m, 2.5m, 0, 1, 2, 2 }, new object[] { objReporte.VENTA_PROMEDIO_DIARIO_CPR_CAJAS, objReporte.VENTA_PROMEDIO_MENSUAL_VPM_CAJAS,
                objReporte.INV_EXISTENCIA_ACTUAL_CAJAS, objReporte.INV_EXISTENCIA_MINIMA_CAJAS, objReporte.INV_EXISTENCIA_MAXIMA_CAJAS, objReporte.CANTIDAD_PEDIDO_CAJAS });

            clsCompra objCompra = Assert.Single(clsCompra.funSelectProductoComprasReporteMaxMin("LOS50", "", 0, "", 0, "", "", intEmp, 0, 0, 1, 4));
            Assert.Equal(new[] { 9, 34, 24 }, new[] { objCompra.INV_EXISTENCIA_MINIMA, objCompra.INV_EXISTENCIA_MAXIMA, objCompra.COM_CANTIDAD_PEDIDO });
            clsCompra objLote = Assert.Single(clsCompra.funSelectProductoComprasBarrasMLote("", "786LOS50", 0, "", 0, "", "", intEmp, 0, 0, 1, 4));
            // The weekly figure 11.6667 equals 50 × 7 / 30 rounded to four places.
            Assert.Equal(new[] { 1.6667m, 11.6667m }, new[] { objLote.PROMEDIODIARIO, objLote.PROMEDIOSEMANAL });
        }

        [Fact]
        public void LasOfertasSonLasCondicionesMejoresQueLasEnviadasYElPlanLasCambia()
        {
            int intEmp = Ayuda.funEmpresa();
            clsDetalleProducto objUnidad = funUnidad(intEmp, "MET500", "Metronidazol 500 mg", 1);
            int intActual = Ayuda.funProveedor("Leterago", 1);
            int intOtro = Ayuda.funProveedor("Difare", 1);
            funPlan(objUnidad, intActual, 3m, 0m, 0);
            int intPlan = funPlan(objUnidad, intOtro, 2.8m, 0m, 0);

            // Against a reference price of 3 with no discount or bonus, the other supplier's lower
            // 2.8 counts as an offer.
            Assert.Equal(new[] { intOtro }, clsCompra.funSelectOferta(objUnidad.PRU_ID, 3m, 0m, 0, intEmp).Select(c => c.TER_ID));
            // Calling funPlan again for the same supplier and product changes the stored
            // conditions instead of adding a row.
            Assert.Equal(intPlan, funPlan(objUnidad, intOtro, 3.2m, 0m, 2));
            clsCompra objOferta = Assert.Single(clsCompra.funSelectOferta(objUnidad.PRU_ID, 3m, 0m, 0, intEmp));
            // The new price of 3.2 is higher, but the bonus of 2 keeps that supplier listed as an
            // offer.
            Assert.Equal(new object[] { intOtro, 3.2m, 2 }, new object[] { objOferta.TER_ID, objOferta.PPR_PVF, objOferta.PPR_BONIFICACION });
            // With a reference bonus of 2 the conditions are no longer better, so nothing is
            // offered.
            Assert.Empty(clsCompra.funSelectOferta(objUnidad.PRU_ID, 3m, 0m, 2, intEmp));
        }

        [Fact]
        public void UnDocumentoDeCompraSeCorrigeYSeAnula()
        {
            int intEmp = Ayuda.funEmpresa();
            int intProveedor = Ayuda.funProveedor("Quifatex", 1);
            int intDoc = Ayuda.funEjecutar("INSERT INTO ptv_documento (DOC_EMP_ID, DOC_TER_ID, DOC_REFERENCIA, DOC_AUTORIZACION, DOC_FECHA, DOC_TOTAL) VALUES (@p0, @p1, '001-001-123', 'AUT-1', NOW(), 100)", intEmp, intProveedor);
            // CONCAT_WS skips NULL values, so the cancellation reason appears in this string only
            // after funAnulaCompra.
            string strLeer = "SELECT CONCAT_WS('|', DOC_REFERENCIA, DOC_AUTORIZACION, DOC_TOTAL, DOC_ESTADO, DOC_MOTIVO_ANULACION) FROM ptv_documento WHERE DOC_ID = @p0";
            clsCompra objCompra = new clsCompra();

            // The call pairs the current reference and authorization with new ones; "AUT-9" does
            // not match the stored "AUT-1", so nothing changes and 0 is returned.
            Assert.Equal(0, objCompra.funUpdateCompra("UPDATE_COMPRA", "001-001-123", intProveedor, 90m, 0m, 0m, 90m, 100.8m, 10.8m, "jefe", "001-001-124", "AUT-9", "AUT-2"));
            Assert.Equal(1, objCompra.funUpdateCompra("UPDATE_COMPRA", "001-001-123", intProveedor, 90m, 0m, 0m, 90m, 100.8m, 10.8m, "jefe", "001-001-124", "AUT-1", "AUT-2"));
            // The document now carries the new reference and authorization, the total 100.8
            // printed with four decimals, and state 1.
            Assert.Equal("001-001-124|AUT-2|100.8000|1", Ayuda.funLeer(strLeer, intDoc));
            // Cancelling returns 1, sets state 0 and stores the reason, while the corrected fields
            // stay as they were.
            Assert.Equal(1, objCompra.funAnulaCompra(null, "ANULA_COMPRA", "Factura duplicada", intDoc, "jefe"));
            Assert.Equal("001-001-124|AUT-2|100.8000|0|Factura duplicada", Ayuda.funLeer(strLeer, intDoc));
        }
    }
}
