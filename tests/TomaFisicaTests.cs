/*
 * Checks that recording a physical count sets stock to the counted amount and that the counts can
 * be listed back. The test buys 15 units of one product in two lots. It records a count against
 * one lot, then another against the inventory record, checking the company total after each.
 * Finally it queries the count listing with several filters.
 */
using System;
using System.Data;
using System.Linq;
using InventarioLogica;
using Xunit;

namespace InventarioLogica.Tests
{
    public class TomaFisicaTests
    {
        [Fact]
        public void UnConteoDejaLaExistenciaRealYSeListaConSuDiferencia()
        {
            int intEmp = Ayuda.funEmpresa();
            clsBodega objBodega = new clsBodega { BOG_EMP_ID = intEmp, BOG_TIPO_BODEGA = "PRINCIPAL", BOG_DESCRIPCION = "Bodega conteo", BOG_ESTADO = 1, BOG_USUARIO_CREA = "prueba" };
            objBodega.BOG_ID = objBodega.funInsert(null);
            clsDetalleProducto objUnidad = Ayuda.funUnidad(Ayuda.funProducto(intEmp, "TOM1", "Tomate jarabe"), Ayuda.funUnidadMedida(intEmp, "FRASCO"), "FRASCO", 6m, 1);
            int intInv = Ayuda.funCompra(objUnidad, objBodega.BOG_ID, "T1", 10, 2m);
            Ayuda.funCompra(objUnidad, objBodega.BOG_ID, "T2", 5, 2m);
            // Picks the lot T2 row so its DEI_ID can be the count's target; Single fails unless
            // the query returns exactly one T2 row.
            DataRow drwLote = clsInventario.funSelectPorParamLoteDT("TOM1", 0, "", 0, "", "", intEmp, 0, 1).Rows.Cast<DataRow>().Single(r => (string)r["DEI_LOTE"] == "T2");

            clsTomaFisica objConteo = new clsTomaFisica
            {
                PRU_ID = objUnidad.PRU_ID, TFI_STOCK_SISTEMA = 5, TFI_STOCK_REAL = 3, TFI_DIFERENCIA = -2, TFI_COSTO = 2m, TFI_USUARIO_CREA = "contador",
                TFI_EMP_ID = intEmp, TFI_ESTADO = 1, TFI_ID = Convert.ToInt32(drwLote["DEI_ID"])
            };
            objConteo.funInsertLote(null);
            // 15 bought minus the difference of 2 on lot T2 (5 in system, 3 counted) leaves 13 for
            // the company.
            Assert.Equal(13, Assert.Single(clsInventario.funSelectPorCodigo("TOM1", intEmp, 0)).INV_EXISTENCIA_ACTUAL);
            // The same object is reused with the id returned by the first purchase, so this count
            // goes through funInsert rather than the lot path and brings 13 down to 12.
            objConteo.TFI_ID = intInv;
            objConteo.TFI_STOCK_SISTEMA = 13;
            objConteo.TFI_STOCK_REAL = 12;
            objConteo.TFI_DIFERENCIA = -1;
            objConteo.funInsert(null);
            Assert.Equal(12, Assert.Single(clsInventario.funSelectPorCodigo("TOM1", intEmp, 0)).INV_EXISTENCIA_ACTUAL);

            var lstConteos = clsTomaFisica.funSelect("SELECT", DateTime.Today, DateTime.Today, intEmp, objBodega.BOG_ID, "contador", "", 0);
            // Both counts come back for user "contador" in insertion order, each as product name,
            // difference and counted stock.
            Assert.Equal(new object[] { "Tomate jarabe", -2m, 3, "Tomate jarabe", -1m, 12 }, lstConteos.SelectMany(c => new object[] { c.PRD_PRODUCTO, c.TFI_DIFERENCIA, c.TFI_STOCK_REAL }));
            // With the code filter, a last argument of 1 returns both counts while 0 returns none.
            Assert.Equal(2, clsTomaFisica.funSelect("SELECT", DateTime.Today, DateTime.Today, intEmp, 0, "", "786TOM1", 1).Count);
            Assert.Empty(clsTomaFisica.funSelect("SELECT", DateTime.Today, DateTime.Today, intEmp, 0, "", "786TOM1", 0));
            Assert.Equal(objBodega.BOG_ID, Assert.Single(clsTomaFisica.funSelectTipo("SELECT_TIPO", intEmp)).TFI_ID);
        }
    }
}
