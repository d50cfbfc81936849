/*
 * Tests the rebate flow of clsRebate and the returns report of clsRepDevolucion against the
 * database. A rebate is stored in three calls, in order: header, line, then detail. The detail
 * step rewrites the cost of each lot of the unit. The returns test creates its own warehouse, buys
 * into it and records a return with clsInventario, so the report has one row to filter.
 */
using System;
using System.Linq;
using InventarioLogica;
using Xunit;

namespace InventarioLogica.Tests
{
    public class RebateDevolucionTests
    {
        [Fact]
        public void UnRebateConSuLineaYDetalleBajaElCostoDeLosLotes()
        {
            int intEmp = Ayuda.funEmpresa();
            clsProducto objProducto = Ayuda.funProducto(intEmp, "ATO20", "Atorvastatina 20 mg");
            clsDetalleProducto objUnidad = Ayuda.funUnidad(objProducto, Ayuda.funUnidadMedida(intEmp, "CAJA"), "CAJA", 6m, 1);
            // Two lots, in warehouses 1 and 2, of 10 and 5 units at cost 2. They give the 15 in
            // stock and the total cost of 30 used by the rebate.
            Ayuda.funCompra(objUnidad, 1, "R1", 10, 2m);
            Ayuda.funCompra(objUnidad, 2, "R2", 5, 2m);
            int intProveedor = Ayuda.funProveedor("Genfar", 1);

            // The new cost follows from the credit note: 30 − 3 = 27, spread over 15 units, gives
            // 1.8 per unit.
            clsRebate objRebate = new clsRebate
            {
                REH_TER_ID = intProveedor, REH_ESTADO = 1, REM_EMPRESA = intEmp, REH_FACTURA = "F-55", REH_MONTO_TOTAL = 3m, REM_USUARIO_CREA = "contador",
                REM_CODIGO_PROD = "ATO20", REM_PRODUCTO = "Atorvastatina 20 mg", REM_MONTO_NC = 3m, REM_STOCK_ACTUAL = 15, REM_COSTO_UNITARIO = 2m,
                REM_FACTOR = 1, REM_COSTO_TOTAL = 30m, REM_NUEVO_COSTO_TOTAL = 27m, REM_NUEVO_COSTO_UNITARIO = 1.8m, REM_PRU_ID = objUnidad.PRU_ID,
                REM_PRD_ID = objProducto.PRD_ID
            };
            // funInsert returns the header id, which is set on the object before the line and
            // detail calls.
            objRebate.REH_ID = objRebate.funInsert(null);
            objRebate.funInsertLine(null);
            // funInsertDet returns 2, one per lot rewritten, and both lots then carry cost 1.8.
            Assert.Equal(2, objRebate.funInsertDet(null));

            Assert.Equal(new[] { 1.8m, 1.8m }, new[] { 1, 2 }.Select(b => Assert.Single(clsInventario.funSelectPorSentenciaAll("SELECT_INVENTARIO_LOTE", "ATO20", "", 0, "", 0, "", "", intEmp, b)).DEI_COSTO));
            // The rebate is listed by supplier, invoice F-55 and state 1, with the supplier's name
            // joined in.
            clsRebate objPendiente = Assert.Single(clsRebate.funSelect("SELECT", intProveedor, "F-55", intEmp, 1));
            Assert.Equal(new object[] { objRebate.REH_ID, "Genfar", 3m }, new object[] { objPendiente.REH_ID, objPendiente.TER_RAZONSOCIAL, objPendiente.REH_MONTO_TOTAL });
            clsRebate objLinea = Assert.Single(clsRebate.funSelectUno("SELECT_UNO", objRebate.REH_ID, ""));
            Assert.Equal(new object[] { "ATO20", 3m, 1.8m, "Genfar" }, new object[] { objLinea.REM_CODIGO_PROD, objLinea.REM_MONTO_NC, objLinea.REM_NUEVO_COSTO_UNITARIO, objLinea.TER_RAZONSOCIAL });

            // funBorrar returns 1, and the supplier's rebates with state 1 are then empty.
            Assert.Equal(1, clsRebate.funBorrar(null, "BORRAR", objRebate.REH_ID, intEmp));
            Assert.Empty(clsRebate.funSelect("SELECT", intProveedor, "", intEmp, 1));
        }

        [Fact]
        public void ElReporteDeDevolucionesListaLaDevolucionPorProveedorYFechas()
        {
            int intEmp = Ayuda.funEmpresa();
            clsBodega objBodega = new clsBodega
            {
                BOG_EMP_ID = intEmp, BOG_TIPO_BODEGA = "SUCURSAL", BOG_DESCRIPCION = "Sucursal norte", BOG_UBICACION = "Quito norte", BOG_ESTADO = 1, BOG_USUARIO_CREA = "prueba"
            };
            objBodega.BOG_ID = objBodega.funInsert(null);
            clsProducto objProducto = Ayuda.funProducto(intEmp, "LOR10", "Loratadina 10 mg");
            clsDetalleProducto objUnidad = Ayuda.funUnidad(objProducto, Ayuda.funUnidadMedida(intEmp, "CAJA"), "CAJA", 4m, 1);
            Ayuda.funCompra(objUnidad, objBodega.BOG_ID, "LR7", 12, 1.5m);
            int intProveedor = Ayuda.funProveedor("Quifatex", 1);
            int intOtro = Ayuda.funProveedor("Difare", 1);
            // The same field reuse as in the inventory tests: INV_ESTADO carries the new warehouse
            // id, INV_ID the supplier, PRD_DESCRIPCION the lot, PRU_TIPO_UNIDAD the invoice and
            // INV_USUARIO_MODIFICA the reason.
            clsInventario objDevolucion = new clsInventario
            {
                PRU_ID = objUnidad.PRU_ID, INV_EXISTENCIA_ACTUAL = 5, INV_USUARIO_CREA = "bodeguero", INV_EMP_ID = intEmp, PRD_DESCRIPCION = "LR7",
                PRU_TIPO_UNIDAD = "FAC-77", DEI_FECHA_ELABORACION = DateTime.Today, DEI_FECHA_CADUCIDAD = DateTime.Today, DEI_COSTO = 1.5m,
                PRD_ID = objProducto.PRD_ID, INV_ID = intProveedor, INV_ESTADO = objBodega.BOG_ID, INV_USUARIO_MODIFICA = "Caducidad cercana"
            };
            int intDevolucion = objDevolucion.funUpdateDevolucion(null);
            string strHoy = DateTime.Today.ToString("yyyy-MM-dd"), strManana = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");

            // Only Quifatex, the supplier with a return, is listed; Difare has none.
            Assert.Equal(new[] { "Quifatex" }, clsRepDevolucion.funSelectProveedor(intEmp).Select(p => p.TER_REZONSOCIAL));
            Assert.Equal(new[] { objProducto.TPR_ID }, clsRepDevolucion.funSelecctProducto(intEmp, objProducto.MAR_ID, "Lorata").Select(p => p.TPR_ID));
            clsRepDevolucion objFila = Assert.Single(clsRepDevolucion.funSelectReporte(intEmp, intProveedor, 0, "", "", strHoy, strHoy, objProducto.TPR_ID, "jefe"));
            // FECHA comes back as text in dd/MM/yyyy, and SUCURSAL shows the warehouse
            // description.
            Assert.Equal(new object[] { "Sucursal norte", "Quifatex", "Marca LOR10", "Loratadina 10 mg", DateTime.Today.ToString("dd/MM/yyyy"), 5, "LR7", "Caducidad cercana", intDevolucion, "FAC-77", 1.5m },
                new object[] { objFila.SUCURSAL, objFila.PROVEEDOR, objFila.MARCA, objFila.PRODUCTO, objFila.FECHA, objFila.CANTIDAD, objFila.LOTE, objFila.MOTIVO,
                    objFila.DEVOLUCION, objFila.FACTURA, objFila.COSTO });
            // Another supplier, or a date range of tomorrow, gives no rows.
            Assert.Empty(clsRepDevolucion.funSelectReporte(intEmp, intOtro, 0, "", "", strHoy, strHoy, 0, "jefe"));
            Assert.Empty(clsRepDevolucion.funSelectReporte(intEmp, 0, 0, "", "", strManana, strManana, 0, "jefe"));
        }
    }
}
