/*
 * Tests for warehouse and supplier queries through the library's static select methods. Each
 * warehouse test takes a fresh company number from Ayuda.funEmpresa, so its lists can be compared
 * exactly. Suppliers sit in a table shared by all companies and must be narrowed by a unique name
 * suffix. Objects are inserted first with their returned ids stored back, and later reads are
 * checked against those ids.
 */
using System.Linq;
using InventarioLogica;
using Xunit;

namespace InventarioLogica.Tests
{
    public class BodegaProveedorTests
    {
        private static clsBodega funBodega(int intEmp, string strTipo, string strDescripcion, string strUbicacion, int intEstado, int intFlagVenta)
        {
            clsBodega objBodega = new clsBodega
            {
                BOG_EMP_ID = intEmp, BOG_TIPO_BODEGA = strTipo, BOG_DESCRIPCION = strDescripcion, BOG_UBICACION = strUbicacion,
                BOG_ESTADO = intEstado, BOG_USUARIO_CREA = "prueba", BOG_FLAG_VENTA = intFlagVenta
            };
            // funInsert returns the new id; keeping it in BOG_ID is what lets funUpdate and
            // funSelectUno find this row later.
            objBodega.BOG_ID = objBodega.funInsert(null);
            return objBodega;
        }

        [Fact]
        public void BodegasSeInsertanBuscanPorDescripcionTipoYUbicacionYSeActualizan()
        {
            int intEmp = Ayuda.funEmpresa();
            clsBodega objMatriz = funBodega(intEmp, "PRINCIPAL", "Bodega matriz", "Quito centro", 1, 1);
            clsBodega objSur = funBodega(intEmp, "SUCURSAL", "Bodega sur", "Quito sur", 1, 0);

            Assert.Equal(new[] { objMatriz.BOG_ID }, clsBodega.funSelectDesc("matriz", intEmp).Select(b => b.BOG_ID));
            // The first two filters are left empty and "SUCUR" is the start of the branch type, so
            // the expected single hit is the southern warehouse.
            Assert.Equal(new[] { objSur.BOG_ID }, clsBodega.funSelectParam("", "", "SUCUR", 1, intEmp).Select(b => b.BOG_ID));
            Assert.Equal(new[] { objSur.BOG_ID }, clsBodega.funSelectTodos("sur", intEmp).Select(b => b.BOG_ID));
            // "centro" appears in the main warehouse's location and in no description, so this
            // search matches by location.
            clsBodega objLeida = clsBodega.funSelectTodosMan("centro", intEmp).Single();
            Assert.Equal(new object[] { objMatriz.BOG_ID, "PRINCIPAL", "Quito centro", 1 }, new object[] { objLeida.BOG_ID, objLeida.BOG_TIPO_BODEGA, objLeida.BOG_UBICACION, objLeida.BOG_FLAG_VENTA });

            objSur.BOG_DESCRIPCION = "Bodega sur cerrada";
            objSur.BOG_ESTADO = 0;
            // The editing user is written into BOG_USUARIO_CREA, yet after funUpdate the test
            // reads it back from BOG_USUARIO_MODIFICA.
            objSur.BOG_USUARIO_CREA = "editor";
            objSur.funUpdate(null);
            objLeida = clsBodega.funSelectUno(objSur.BOG_ID, intEmp);
            Assert.Equal(new object[] { "Bodega sur cerrada", 0, "editor" }, new object[] { objLeida.BOG_DESCRIPCION, objLeida.BOG_ESTADO, objLeida.BOG_USUARIO_MODIFICA });
            // Las de combo solo listan bodegas activas; las de mantenimiento, todas.
            Assert.Empty(clsBodega.funSelectDesc("sur", intEmp));
            Assert.Single(clsBodega.funSelectDescMan("sur", intEmp));
            Assert.Equal(new[] { objMatriz.BOG_ID }, clsBodega.funSelectActivos(1, intEmp).Select(b => b.BOG_ID));
            Assert.Equal(new[] { objSur.BOG_ID }, clsBodega.funSelectTipo(0, intEmp).Select(b => b.BOG_ID));
            Assert.Equal("Bodega matriz", clsBodega.funSelectUnoCombo(objMatriz.BOG_ID, intEmp).Single().BOG_DESCRIPCION);
        }

        [Fact]
        public void ComboDeProveedoresListaLosActivos()
        {
            string strSufijo = Ayuda.funEmpresa().ToString();
            int intActivo = Ayuda.funProveedor("Distribuidora activa " + strSufijo, 1);
            int intInactivo = Ayuda.funProveedor("Distribuidora inactiva " + strSufijo, 0);

            // Suppliers from other runs share the table, so rows are narrowed to this run's suffix
            // before expecting just the active one.
            var lisActivos = clsProveedor.funSelectTipo(1).Where(p => p.PRV_RAZONSOCIAL.EndsWith(strSufijo)).ToList();
            Assert.Equal(new[] { intActivo }, lisActivos.Select(p => p.PRV_ID));
            // Contains rather than Equal, because inactive suppliers from other runs also come
            // back with state 0.
            Assert.Contains(clsProveedor.funSelectTipo(0), p => p.PRV_ID == intInactivo);
        }
    }
}
