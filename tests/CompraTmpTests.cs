/*
 * Tests for the temporary purchase and return tables behind clsCompraTMP. A header is inserted
 * first, and its id is passed as COH_ID to each line. Headers are read through funSelect and lines
 * through funSelectUno, both keyed by an operation string. The header total that comes back is the
 * sum of its lines.
 */
using System;
using System.Linq;
using InventarioLogica;
using Xunit;

namespace InventarioLogica.Tests
{
    public class CompraTmpTests
    {
        private static int funLinea(int intCohID, int intEmp, string strCodigo, int intCantidad, decimal decTotal)
        {
            clsCompraTMP objLinea = new clsCompraTMP
            {
                COH_ID = intCohID, COM_EMPRESA = intEmp, COM_CODIGO_PROD = strCodigo, COM_PRODUCTO = "Producto " + strCodigo, COM_UM = "CAJA",
                COM_FACTOR = 1, COM_PVF = 1m, COM_CANTIDAD_SOLICITADA = intCantidad, COM_CANTIDAD_RECIBIDA = 0, COM_CANTIDAD_ORIGINAL = intCantidad,
                COM_LOTE = "T-" + strCodigo, COM_FECHA_ELABORA = DateTime.Today, COM_FECHA_CADUCA = DateTime.Today.AddYears(2), COM_TOTAL = decTotal,
                COM_USUARIO_CREA = "bodega"
            };
            // funInsertLine returns the id of the new line, which the receiving update needs.
            return objLinea.funInsertLine(null);
        }

        [Fact]
        public void UnaCompraTemporalSeRecibePorLineaSeListaPendienteYSeBorra()
        {
            int intEmp = Ayuda.funEmpresa();
            int intProveedor = Ayuda.funProveedor("Leterago", 1);
            clsCompraTMP objCabecera = new clsCompraTMP
            {
                COM_TER_ID = intProveedor, COM_ESTADO = 1, COM_EMPRESA = intEmp, COM_FACTURA = "F-900", COM_AUTORIZACION = "A-1",
                COM_FECHA_FACTURA = DateTime.Today, COM_FECHA_AUTORIZACION = DateTime.Today, COM_USUARIO_CREA = "bodega"
            };
            int intCoh = objCabecera.funInsert(null);
            int intLinea = funLinea(intCoh, intEmp, "A1", 10, 10m);
            funLinea(intCoh, intEmp, "A2", 6, 15.5m);
            // Here COH_ID carries the line id from funLinea, not the header id, and records 8 of
            // the 10 requested units as received.
            new clsCompraTMP { COH_ID = intLinea, COM_CANTIDAD_RECIBIDA = 8, COM_USUARIO_CREA = "bodega" }.funUpdateSaldo(null);

            clsCompraTMP objPendiente = Assert.Single(clsCompraTMP.funSelect("SELECT", intProveedor, "F-900", intEmp, 1));
            // The header total 25.5 is the sum of the two lines, 10 + 15.5.
            Assert.Equal(new object[] { intCoh, 25.5m, "A-1" }, new object[] { objPendiente.COH_ID, objPendiente.COM_TOTAL, objPendiente.COM_AUTORIZACION });
            Assert.Equal(new[] { "A1:10:8", "A2:6:0" }, clsCompraTMP.funSelectUno("SELECT_UNO", intCoh, "")
                .Select(l => l.COM_CODIGO_PROD + ":" + l.COM_CANTIDAD_SOLICITADA + ":" + l.COM_CANTIDAD_RECIBIDA));

            // funBorrar returns 1 and removes the header with its lines, so neither query finds
            // them, even with an empty invoice filter.
            Assert.Equal(1, clsCompraTMP.funBorrar(null, "BORRAR", intCoh, intEmp));
            Assert.Empty(clsCompraTMP.funSelectUno("SELECT_UNO", intCoh, ""));
            Assert.Empty(clsCompraTMP.funSelect("SELECT", intProveedor, "", intEmp, 1));
        }

        [Fact]
        public void UnaDevolucionTemporalCopiaLasLineasDelDocumentoDeCompra()
        {
            int intEmp = Ayuda.funEmpresa();
            int intProveedor = Ayuda.funProveedor("Difare", 1);
            int intDoc = Ayuda.funEjecutar("INSERT INTO ptv_documento (DOC_EMP_ID, DOC_TER_ID, DOC_REFERENCIA, DOC_AUTORIZACION, DOC_FECHA) VALUES (@p0, @p1, '002-001-77', 'AUT-77', NOW())", intEmp, intProveedor);
            string strLinea = "INSERT INTO ptv_compra (DOC_ID, COM_CODIGO_PROD, COM_PRODUCTO, COM_CANTIDAD, COM_LOTE, COM_COSTO, COM_TOTAL) VALUES (@p0, @p1, @p2, @p3, @p4, 2, @p5)";
            Ayuda.funEjecutar(strLinea, intDoc, "B1", "Ibuprofeno 400 mg", 12, "L-B1", 24m);
            Ayuda.funEjecutar(strLinea, intDoc, "B2", "Paracetamol 500 mg", 3, "L-B2", 6m);

            // The return header is created with just the user; the next call ties it to the
            // purchase document.
            int intCoh = new clsCompraTMP { COM_USUARIO_CREA = "bodega" }.funInsertDev(null);
            // funInsertLineDev copies each line of document intDoc into this return and reports
            // the 2 lines copied.
            Assert.Equal(2, new clsCompraTMP { COH_ID = intCoh, DOC_ID = intDoc, COM_USUARIO_CREA = "bodega" }.funInsertLineDev(null));

            // Each copied line's received quantity equals the quantity bought, and its lot is
            // kept.
            Assert.Equal(new[] { "B1:12:L-B1", "B2:3:L-B2" }, clsCompraTMP.funSelectUno("SELECT_UNO", intCoh, "002-001-77")
                .Select(l => l.COM_CODIGO_PROD + ":" + l.COM_CANTIDAD_RECIBIDA + ":" + l.COM_LOTE));
            clsCompraTMP objCabecera = Assert.Single(clsCompraTMP.funSelect("SELECT", intProveedor, "", intEmp, 1));
            // The header now points to the document and shows its authorization, with a total of
            // 24 + 6 = 30.
            Assert.Equal(new object[] { intCoh, intDoc, "AUT-77", 30m }, new object[] { objCabecera.COH_ID, objCabecera.DOC_ID, objCabecera.COM_AUTORIZACION, objCabecera.COM_TOTAL });
        }
    }
}
