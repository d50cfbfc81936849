/*
 * Exercises the stock queries and stock-changing operations of clsInventario against a live
 * database, and uses clsTransferencia to read back returns. Each test creates its own company
 * through Ayuda.funEmpresa, builds a product unit and loads lots with Ayuda.funCompra. It then
 * asserts how the search variants filter by code, barcode, warehouse and minimum stock. Later
 * tests change stock through returns, bonuses and direct adjustments and reread it. Within a test
 * the calls must run in the written order, because each assertion counts on the quantities left by
 * the earlier steps.
 */
using System;
using System.Data;
using System.Linq;
using InventarioLogica;
using Xunit;

namespace InventarioLogica.Tests
{
    public class InventarioTests
    {
        /// <summary>
        /// Builds a product with the given code and description, plus one CAJA unit for it. The 4m
        /// and 1 fill the price and factor slots, used the same way in ProductoTests.
        /// </summary>
        private static clsDetalleProducto funUnidad(int intEmp, string strCodigo, string strDescripcion)
        {
            return Ayuda.funUnidad(Ayuda.funProducto(intEmp, strCodigo, strDescripcion), Ayuda.funUnidadMedida(intEmp, "CAJA"), "CAJA", 4m, 1);
        }

        [Fact]
        public void UnaUnidadConDosLotesSeEncuentraPorCodigoBarrasYParametros()
        {
            int intEmp = Ayuda.funEmpresa();
            clsDetalleProducto objUnidad = funUnidad(intEmp, "IBU400", "Ibuprofeno 400 mg");
            // Ayuda.funCompra returns the inventory register id. A second purchase of the same
            // unit into the same warehouse 3 must return that same id, so both lots hang under one
            // register.
            int intInv = Ayuda.funCompra(objUnidad, 3, "L1", 10, 2m);
            Assert.Equal(intInv, Ayuda.funCompra(objUnidad, 3, "L2", 5, 2.5m));

            clsInventario objPorCodigo = Assert.Single(clsInventario.funSelectPorCodigo("IBU400", intEmp, 3));
            // Existence 15 is the two lots summed, 10 + 5. The minimum 20 and maximum 50 are
            // asserted as the values the register carries after the purchases.
            Assert.Equal(new object[] { intInv, "Ibuprofeno 400 mg", "CAJA", 15, 20, 50 }, new object[] { objPorCodigo.INV_ID, objPorCodigo.PRD_DESCRIPCION,
                objPorCodigo.PRU_TIPO_UNIDAD, objPorCodigo.INV_EXISTENCIA_ACTUAL, objPorCodigo.INV_EXISTENCIA_MINIMA, objPorCodigo.INV_EXISTENCIA_MAXIMA });
            // Warehouse 0 does not restrict the barcode search. Warehouse 4, which holds none of
            // this stock, returns nothing.
            Assert.Equal(intInv, Assert.Single(clsInventario.funSelectPorBarras("786IBU400", intEmp, 0)).INV_ID);
            Assert.Empty(clsInventario.funSelectPorBarras("786IBU400", intEmp, 4));
            // The description matches on the fragment "Ibupro" together with the unit type CAJA.
            Assert.Equal(intInv, Assert.Single(clsInventario.funSelectPorParam("", 0, "Ibupro", 0, "", "CAJA", intEmp, 3)).INV_ID);
            // One row per lot, in purchase order: L1 with 10 before L2 with 5.
            Assert.Equal(new[] { 10, 5 }, clsInventario.funSelectPorParamLote("IBU400", 0, "", 0, "", "", intEmp, 3, 1).Select(i => i.INV_EXISTENCIA_ACTUAL));
            DataTable dtLotes = clsInventario.funSelectPorParamLoteSAPDT("IBU400", 0, "", 0, "", "", intEmp, 0, 1);
            Assert.Equal(new object[] { "L1", 10, "L2", 5 }, dtLotes.Rows.Cast<DataRow>().SelectMany(r => new[] { r["DEI_LOTE"], r["DEI_CANTIDAD"] }));
            // The SAP lot query finds no match for the shortened code IBU40, so unlike the
            // description search it does not match on a fragment.
            Assert.Empty(clsInventario.funSelectPorParamLoteSAP("IBU40", 0, "", 0, "", "", intEmp, 0, 1));
        }

        [Fact]
        public void SinTodasSoloSeListanLasUnidadesBajoSuMinimo()
        {
            int intEmp = Ayuda.funEmpresa();
            clsDetalleProducto objBaja = funUnidad(intEmp, "AMX500", "Amoxicilina 500 mg");
            clsDetalleProducto objSurtida = funUnidad(intEmp, "AMX250", "Amoxicilina 250 mg");
            Ayuda.funCompra(objBaja, 1, "A1", 19, 1m);
            Ayuda.funCompra(objSurtida, 1, "A2", 20, 1m);

            // Lot AMX500 holds 19 and AMX250 holds 20. With the last argument 1 both are listed;
            // with 0 only the unit under its minimum of 20 remains, so 19 qualifies and 20 does
            // not.
            Assert.Equal(2, clsInventario.funSelectPorParamLote("AMX", 0, "", 0, "", "", intEmp, 1, 1).Count);
            Assert.Equal(objBaja.PRU_ID, Assert.Single(clsInventario.funSelectPorParamLote("AMX", 0, "", 0, "", "", intEmp, 1, 0)).PRU_ID);
        }

        [Fact]
        public void ExistenciasValorizadasYRotacionSobreLasVentas()
        {
            int intEmp = Ayuda.funEmpresa();
            clsDetalleProducto objUnidad = funUnidad(intEmp, "PAR500", "Paracetamol 500 mg");
            Ayuda.funCompra(objUnidad, 2, "P1", 10, 2m);
            Ayuda.funCompra(objUnidad, 2, "P2", 4, 3m);
            Ayuda.funCompra(funUnidad(intEmp, "PAR5000", "Paracetamol jarabe"), 2, "J1", 1, 1m);
            // Sales are written straight into ptv_venta for warehouse 2. They add rotation rows,
            // but the valued-stock sum below still counts the full purchased quantities.
            string strVenta = "INSERT INTO ptv_venta (VEN_EMP_ID, PRU_ID, BOG_ID, VEN_LOTE, VEN_CANTIDAD, VEN_FECHA) VALUES (@p0, @p1, 2, @p2, @p3, @p4)";
            Ayuda.funEjecutar(strVenta, intEmp, objUnidad.PRU_ID, "P1", 3, DateTime.Today.AddDays(-2));
            Ayuda.funEjecutar(strVenta, intEmp, objUnidad.PRU_ID, "P1", 4, DateTime.Today);
            Ayuda.funEjecutar(strVenta, intEmp, objUnidad.PRU_ID, "P2", 1, DateTime.Today.AddDays(-40));

            var lstValor = clsInventario.funSelectExistenciasValorizadas("", 0, 1, 0, "", "", intEmp, "SELECT_EXISTENCIAS_VALORIZADAS", 2);
            // Valued stock sums quantity times cost per lot: P1 10 × 2 = 20, P2 4 × 3 = 12 and the
            // syrup's J1 1 × 1 = 1, giving 33.
            Assert.Equal(33m, lstValor.Sum(i => i.INV_EXISTENCIA_ACTUAL * i.DEI_COSTO));
            // Passing "PAR500" keeps only the two lots of that code, so the syrup coded PAR5000 is
            // not caught as a prefix match.
            Assert.Equal(2, clsInventario.funSelectExistenciasValorizadas("", 0, 1, 0, "", "", intEmp, "SELECT_EXISTENCIAS_VALORIZADAS", 2, "PAR500").Count);
            // The three trailing arguments change the result from all three lots to none. The test
            // pins only these two combinations.
            Assert.Equal(3, clsInventario.funSelectExistenciasValorizadas("", 0, 1, 0, "", "", intEmp, "SELECT_EXISTENCIAS_VALORIZADAS", 2, 1, 0, 0).Count);
            Assert.Empty(clsInventario.funSelectExistenciasValorizadas("", 0, 1, 0, "", "", intEmp, "SELECT_EXISTENCIAS_VALORIZADAS", 2, 0, 0, 0));

            DateTime datInicio = DateTime.Today.AddDays(-30);
            // Only sales between datInicio and today count. P1 sold 3 and 4 inside the window,
            // while P2's one sale 40 days back falls outside, leaving one P1 row.
            Assert.Equal("P1", Assert.Single(clsInventario.funSelectRotacion("", 0, 1, 0, "", "", intEmp, "SELECT_ROTACION", datInicio, DateTime.Today, 2)).DEI_LOTE);
            Assert.Empty(clsInventario.funSelectRotacionLote("", 0, 1, 0, "", "", intEmp, "SELECT_ROTACION", datInicio, DateTime.Today, 2, "P2"));
            DataTable dtRotacion = clsInventario.funSelectRotacionRep("", 0, 1, 0, "", "", intEmp, "SELECT_ROTACION", datInicio, DateTime.Today, 0, "P1");
            // The report sums P1's two sales in the window, 3 + 4 = 7, into a single row, even
            // with warehouse 0.
            Assert.Equal(7m, Convert.ToDecimal(Assert.Single(dtRotacion.Rows.Cast<DataRow>())["VEN_CANTIDAD"]));
        }

        [Fact]
        public void UnaCompraSubeElLoteYUnaDevolucionLoBajaYQuedaRegistrada()
        {
            int intEmp = Ayuda.funEmpresa();
            clsDetalleProducto objUnidad = funUnidad(intEmp, "LOR10", "Loratadina 10 mg");
            int intProveedor = Ayuda.funProveedor("Quifatex", 1);
            Ayuda.funCompra(objUnidad, 5, "LR7", 12, 1.5m);
            Assert.Equal(12, Assert.Single(clsInventario.funSelectPorCodigo("LOR10", intEmp, 5)).INV_EXISTENCIA_ACTUAL);

            // The return reuses inventory fields as its inputs, as the transfer read back below
            // confirms. PRD_DESCRIPCION carries the lot, PRU_TIPO_UNIDAD the invoice, INV_ID the
            // supplier, INV_ESTADO the warehouse it leaves and INV_USUARIO_MODIFICA the reason.
            clsInventario objDevolucion = new clsInventario
            {
                PRU_ID = objUnidad.PRU_ID, INV_EXISTENCIA_ACTUAL = 5, INV_USUARIO_CREA = "bodeguero", INV_EMP_ID = intEmp, PRD_DESCRIPCION = "LR7",
                PRU_TIPO_UNIDAD = "FAC-77", DEI_FECHA_ELABORACION = DateTime.Today, DEI_FECHA_CADUCIDAD = DateTime.Today, DEI_COSTO = 1.5m, PRD_ID = objUnidad.PRD_ID, INV_ID = intProveedor, INV_ESTADO = 5, INV_USUARIO_MODIFICA = "Empaque roto"
            };
            // funUpdateDevolucion returns the id of the recorded return, which is used below to
            // read it back.
            int intDevolucion = objDevolucion.funUpdateDevolucion(null);

            // Returning 5 of the 12 leaves 7, both on the register and on lot LR7.
            Assert.Equal(7, Assert.Single(clsInventario.funSelectPorCodigo("LOR10", intEmp, 5)).INV_EXISTENCIA_ACTUAL);
            Assert.Equal(7, Assert.Single(clsInventario.funSelectPorParamLote("LOR10", 0, "", 0, "", "", intEmp, 5, 1)).INV_EXISTENCIA_ACTUAL);
            clsTransferencia objLeida = Assert.Single(clsTransferencia.funSelectUnaDevolucion(intDevolucion, intEmp, "SELECT_UNA_DEVOLUCION"));
            // The recorded transfer goes from warehouse 5 as origin to the supplier as
            // destination, with the invoice as its sequence and the description DEVOLUCION.
            Assert.Equal(new object[] { objUnidad.PRU_ID, "LR7", 5, 5, intProveedor, "FAC-77", "DEVOLUCION" }, new object[] { objLeida.TRI_PRU_ID,
                objLeida.TRI_LOTE, objLeida.TRI_CANTIDAD, objLeida.TRI_ID_ORIGEN, objLeida.TRI_ID_DESTINO, objLeida.TRI_SEC_TRANSF, objLeida.RTO_DESCRIPCION });
            Assert.Equal(intDevolucion, Assert.Single(clsTransferencia.funSelectDevImpr(intEmp, DateTime.Today, DateTime.Today, "SELECT_DEV_IMPR", "", intProveedor, 0)).TRI_ID);
            Assert.Empty(clsTransferencia.funSelectDevImpr(intEmp, DateTime.Today.AddDays(1), DateTime.Today.AddDays(1), "SELECT_DEV_IMPR", "", 0, 0));
            // The return does not appear among the company's pending transfers.
            Assert.Empty(clsTransferencia.funSelectPendientes(intEmp));
        }

        [Fact]
        public void AjustesDelRegistroYDeSusLotes()
        {
            int intEmp = Ayuda.funEmpresa();
            clsDetalleProducto objUnidad = funUnidad(intEmp, "OME20", "Omeprazol 20 mg");
            // A register created directly, with no lots, for warehouse 6, with minimum 2 and
            // maximum 9. INV_ESTADO carries the warehouse here too, since the lookup by warehouse
            // 6 finds it.
            clsInventario objRegistro = new clsInventario
            {
                PRU_ID = objUnidad.PRU_ID, PRU_TIPO_UNIDAD = "CAJA", INV_EMP_ID = intEmp, INV_USUARIO_CREA = "jefe", INV_ESTADO = 6, INV_EXISTENCIA_MINIMA = 2, INV_EXISTENCIA_MAXIMA = 9
            };
            objRegistro.INV_ID = objRegistro.funInsert(null);
            Assert.Equal(objRegistro.INV_ID, Assert.Single(clsInventario.funSelectPorCodigo("OME20", intEmp, 6)).INV_ID);

            objRegistro.INV_EXISTENCIA_ACTUAL = 3;
            objRegistro.INV_EXISTENCIA_RESERVADA = 1;
            // funUpdateInventario sets the register's existence to 3 and its reservation to 1, as
            // given.
            objRegistro.funUpdateInventario(null);
            objRegistro.DEI_LOTE = "O1";
            objRegistro.INV_EXISTENCIA_ACTUAL = 4;
            objRegistro.INV_USUARIO_MODIFICA = "supervisor";
            // The lot update adds lot O1's 4 units on top of the register's 3, giving the 7 read
            // back, and records the modifying user.
            objRegistro.funUpdateInventarioLote(null);
            clsInventario objLeido = Assert.Single(clsInventario.funSelectPorCodigo("OME20", intEmp, 6));
            Assert.Equal(new object[] { 7, 1, "supervisor" }, new object[] { objLeido.INV_EXISTENCIA_ACTUAL, objLeido.INV_EXISTENCIA_RESERVADA, objLeido.INV_USUARIO_MODIFICA });

            // For a bonus, PRD_DESCRIPCION names the lot and PRU_TIPO_UNIDAD carries the warehouse
            // number as text.
            clsInventario objBonificacion = new clsInventario
            {
                PRU_ID = objUnidad.PRU_ID, INV_EXISTENCIA_ACTUAL = 2, INV_USUARIO_CREA = "jefe", INV_EMP_ID = intEmp, PRD_DESCRIPCION = "O1",
                PRU_TIPO_UNIDAD = "6", DEI_FECHA_ELABORACION = DateTime.Today, DEI_FECHA_CADUCIDAD = DateTime.Today
            };
            objBonificacion.funUpdateBonificacionConsignacion(null, "BONIFICACION", "UPDATE_BONIFICACION_CONSIGNACION");
            // Lot O1 goes from 4 to 6 with the 2 bonus units.
            Assert.Equal(6, Assert.Single(clsInventario.funSelectPorParamLote("OME20", 0, "", 0, "", "", intEmp, 6, 1)).INV_EXISTENCIA_ACTUAL);

            clsInventario objLoteProd = new clsInventario
            {
                PRU_ID = objUnidad.PRU_ID, INV_ID = objRegistro.INV_ID, INV_EXISTENCIA_MAXIMA = 30, INV_EXISTENCIA_ACTUAL = 1, DEI_LOTE = "O1",
                DEI_FECHA_CADUCIDAD = new DateTime(2030, 1, 31), INV_USUARIO_CREA = "jefe", INV_EMP_ID = intEmp
            };
            // funUpdateInventarioLoteProd overwrites lot O1 with quantity 1, the new expiry and
            // maximum 30, as the DataTable row below shows.
            objLoteProd.funUpdateInventarioLoteProd(null);
            DataRow drwLote = clsInventario.funSelectPorParamLoteDT("OME20", 0, "", 0, "", "", intEmp, 6, 1).Rows[0];
            Assert.Equal(new object[] { 1, new DateTime(2030, 1, 31), 30 }, new object[] { drwLote["DEI_CANTIDAD"], drwLote["DEI_FECHA_CADUCIDAD"], drwLote["INV_EXISTENCIA_MAXIMA"] });
            // The register follows the lot change: 7 plus the 2 bonus units makes 9, and lot O1
            // dropping from 6 to 1 removes 5, leaving 4.
            Assert.Equal(4, Assert.Single(clsInventario.funSelectPorCodigo("OME20", intEmp, 6)).INV_EXISTENCIA_ACTUAL);
        }
    }
}
