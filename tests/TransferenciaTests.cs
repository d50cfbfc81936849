/*
 * Exercises moving stock between bodegas. Helpers create a product unit holding 10 units of lot C1
 * at cost 3 in a given bodega, send all 10 as a transfer, and total a product's existence in one
 * bodega. One test follows a transfer from pending to partly received. The other moves stock
 * directly with three inventory update calls, then checks the per-bodega totals and the carried
 * cost.
 */
using System;
using System.Linq;
using InventarioLogica;
using Xunit;

namespace InventarioLogica.Tests
{
    public class TransferenciaTests
    {
        /// <summary>
        /// Returns the unit after buying 10 of lot C1 at cost 3 into intBodega, so each test starts
        /// from a known total of 10.
        /// </summary>
        private static clsDetalleProducto funUnidadConStock(int intEmp, string strCodigo, int intBodega)
        {
            clsDetalleProducto objUnidad = Ayuda.funUnidad(Ayuda.funProducto(intEmp, strCodigo, "Producto " + strCodigo), Ayuda.funUnidadMedida(intEmp, "CAJA"), "CAJA", 5m, 1);
            Ayuda.funCompra(objUnidad, intBodega, "C1", 10, 3m);
            return objUnidad;
        }

        /// <summary>
        /// Builds a transfer of all 10 units of lot C1 in state 1 and keeps the id that
        /// funInsertBodega returns, which the later lookups and the receive update need.
        /// </summary>
        private static clsTransferencia funEnviar(clsDetalleProducto objUnidad, int intOrigen, int intDestino)
        {
            clsTransferencia objTransferencia = new clsTransferencia
            {
                TRI_EMP_ID = objUnidad.PRU_EMP_ID, TRI_PRU_ID = objUnidad.PRU_ID, TRI_LOTE = "C1", TRI_FECHA_ELABORACION = DateTime.Today.AddYears(-1),
                TRI_FECHA_CADUCIDAD = DateTime.Today.AddYears(2), TRI_CANTIDAD = 10, TRI_COSTO = 3m, TRI_PVF = 3.2m, TRI_MARGEN = 20m,
                TRI_ESTADO_TRANSFERENCIA = 1, TRI_ID_ORIGEN = intOrigen, TRI_ID_DESTINO = intDestino, TRI_USUARIO_CREA = "matriz", TRI_SEC_TRANSF = "T-001"
            };
            objTransferencia.TRI_ID = objTransferencia.funInsertBodega(null);
            return objTransferencia;
        }

        private static int funExistencia(string strCodigo, int intEmp, int intBodega)
        {
            // Sums every inventory row for the code in that bodega, giving 0 when no row matches.
            return clsInventario.funSelectPorCodigo(strCodigo, intEmp, intBodega).Sum(i => i.INV_EXISTENCIA_ACTUAL);
        }

        [Fact]
        public void UnaTransferenciaQuedaPendienteYAlRecibirlaPasaDeBodega()
        {
            int intEmp = Ayuda.funEmpresa();
            clsDetalleProducto objUnidad = funUnidadConStock(intEmp, "CIP500", 11);
            clsTransferencia objTransferencia = funEnviar(objUnidad, 11, 12);

            // Single holds only if the company has no other pending transfer.
            clsTransferencia objPendiente = Assert.Single(clsTransferencia.funSelectPendientes(intEmp));
            Assert.Equal(new object[] { objTransferencia.TRI_ID, "PENDIENTE", "Producto CIP500" }, new object[] { objPendiente.TRI_ID, objPendiente.RTO_DESCRIPCION, objPendiente.PRD_DESCRIPCION });
            Assert.Equal(objTransferencia.TRI_ID, Assert.Single(clsTransferencia.funSelectPorLote(intEmp, "C1", objUnidad.PRU_ID, 11)).TRI_ID);
            // Sending does not take stock out of the origin, which still has 10; stock moves when
            // the transfer is received.
            Assert.Equal(10, funExistencia("CIP500", intEmp, 11));

            objTransferencia.TRI_CANTIDAD_RECIBIDA = 6;
            objTransferencia.TRI_ESTADO_TRANSFERENCIA = 2;
            objTransferencia.TRI_USUARIO_CREA = "sucursal";
            objTransferencia.TRI_USUARIO_MODIFICA = "Llegaron 6 de 10";
            // Receives 6 of 10 in state 2, and the update returns the transfer's id. The read-back
            // below expects TRI_USUARIO_MODIFICA to hold "sucursal", the value set here in
            // TRI_USUARIO_CREA, not the note text.
            Assert.Equal(objTransferencia.TRI_ID, objTransferencia.funUpdateTransferencia(null));

            // 10 sent minus 6 received leaves 4 at origin 11 and 6 at destination 12.
            Assert.Equal(new[] { 4, 6 }, new[] { funExistencia("CIP500", intEmp, 11), funExistencia("CIP500", intEmp, 12) });
            // The single lot row at the destination keeps the purchase cost of 3.
            Assert.Equal(3m, Assert.Single(clsInventario.funSelectPorSentenciaAll("SELECT_INVENTARIO_LOTE", "CIP500", "", 0, "", 0, "", "", intEmp, 12)).DEI_COSTO);
            // After receipt the transfer no longer appears as pending, and it reads back as
            // "RECIBIDA".
            Assert.Empty(clsTransferencia.funSelectPendientes(intEmp));
            clsTransferencia objRecibida = clsTransferencia.funSelectUnoBodega(objTransferencia.TRI_ID, intEmp);
            Assert.Equal(new object[] { "RECIBIDA", 6, "sucursal" }, new object[] { objRecibida.TRI_ESTADO, objRecibida.TRI_CANTIDAD_RECIBIDA, objRecibida.TRI_USUARIO_MODIFICA });
        }

        [Fact]
        public void MovimientosDeTransferenciaDelInventarioEntreBodegas()
        {
            int intEmp = Ayuda.funEmpresa();
            clsDetalleProducto objUnidad = funUnidadConStock(intEmp, "MET850", 21);
            // The test puts lot C1 in PRD_DESCRIPCION, bodega numbers in PRU_TIPO_UNIDAD (as text)
            // and INV_ESTADO, and the quantity in INV_EXISTENCIA_ACTUAL.
            clsInventario objMovimiento = new clsInventario
            {
                PRU_ID = objUnidad.PRU_ID, INV_EMP_ID = intEmp, INV_USUARIO_CREA = "bodega", PRD_DESCRIPCION = "C1", PRU_TIPO_UNIDAD = "21", INV_ESTADO = 22, INV_EXISTENCIA_ACTUAL = 4
            };
            objMovimiento.funUpdateTransferenciaBodega(null);
            objMovimiento.INV_EXISTENCIA_ACTUAL = 1;
            objMovimiento.PRU_TIPO_UNIDAD = "22";
            objMovimiento.funUpdateTransferenciaInventario(null);
            objMovimiento.PRU_TIPO_UNIDAD = "23";
            objMovimiento.funUpdateTransferenciaInventarioN(null);

            // The totals 6, 3 and 1 still add up to the 10 bought: 4 leave bodega 21, and 1 of
            // them ends in bodega 23.
            Assert.Equal(new[] { 6, 3, 1 }, new[] { funExistencia("MET850", intEmp, 21), funExistencia("MET850", intEmp, 22), funExistencia("MET850", intEmp, 23) });
            // Bodega 23 ends with one lot row, which carries the purchase cost of 3.
            Assert.Equal(3m, Assert.Single(clsInventario.funSelectPorSentenciaAll("SELECT_INVENTARIO_LOTE", "MET850", "", 0, "", 0, "", "", intEmp, 23)).DEI_COSTO);
        }
    }
}
