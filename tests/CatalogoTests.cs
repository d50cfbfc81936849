/*
 * Tests for the product catalog: nested categories, product types and units of measure. Each
 * category is numbered with funSelectOrden before it is inserted, so its position depends on how
 * many siblings exist at that moment. Every test works inside a new company id, which keeps counts
 * and orderings exact. Updates pass the editing user through the creation-user field and read it
 * back as the modifying user.
 */
using System.Collections.Generic;
using System.Linq;
using InventarioLogica;
using Xunit;

namespace InventarioLogica.Tests
{
    public class CatalogoTests
    {
        private static clsCategoria funCategoria(int intEmp, int intPadre, string strDescripcion)
        {
            clsCategoria objCategoria = new clsCategoria
            {
                CAT_EMP_ID = intEmp, CAT_PADRE = intPadre, CAT_DESCRIPCION = strDescripcion,
                CAT_ORDEN = clsCategoria.funSelectOrden(intPadre, intEmp), CAT_ESTADO = 1, CAT_USUARIO_CREA = "prueba"
            };
            objCategoria.CAT_ID = objCategoria.funInsert(null);
            return objCategoria;
        }

        private static List<int> funIds(List<clsCategoria> lisCategorias) { return lisCategorias.Select(c => c.CAT_ID).ToList(); }

        [Fact]
        public void ArbolDeCategoriasConOrdenHijosPadresYSuperior()
        {
            int intEmp = Ayuda.funEmpresa();
            clsCategoria objPadre = funCategoria(intEmp, 0, "Medicamentos");
            clsCategoria objHijo1 = funCategoria(intEmp, objPadre.CAT_ID, "Analgesicos");
            clsCategoria objHijo2 = funCategoria(intEmp, objPadre.CAT_ID, "Antibioticos");
            // The root is first among parent-0 categories, and the children number 1 and 2 under
            // their parent, so the next free position there is 3.
            Assert.Equal(new[] { 1, 1, 2 }, new[] { objPadre.CAT_ORDEN, objHijo1.CAT_ORDEN, objHijo2.CAT_ORDEN });
            Assert.Equal(3, clsCategoria.funSelectOrden(objPadre.CAT_ID, intEmp));

            Assert.Equal(new[] { objHijo1.CAT_ID, objHijo2.CAT_ID }, funIds(clsCategoria.funSelectPorPadre(objPadre.CAT_ID.ToString(), intEmp)));
            Assert.Equal(new[] { objPadre.CAT_ID }, funIds(clsCategoria.funSelectPadres(intEmp)));
            // Ids are passed as strings. The second child's parent is the root, and a root has
            // nothing above it, so the next call returns an empty list.
            Assert.Equal(new[] { objPadre.CAT_ID }, funIds(clsCategoria.funSelectPadreSuperior(objHijo2.CAT_ID.ToString(), intEmp)));
            Assert.Empty(clsCategoria.funSelectPadreSuperior(objPadre.CAT_ID.ToString(), intEmp));
            // Given a child id, the group lists that child and its sibling; given the parent id
            // and "biot", the search narrows to the antibiotics entry.
            Assert.Equal(new[] { objHijo1.CAT_ID, objHijo2.CAT_ID }, funIds(clsCategoria.funSelectGrupo(1, intEmp, objHijo2.CAT_ID)));
            Assert.Equal(new[] { objHijo2.CAT_ID }, funIds(clsCategoria.funSelectPorGrupo(1, intEmp, objPadre.CAT_ID, "biot")));
            Assert.Equal(new[] { objHijo1.CAT_ID, objHijo2.CAT_ID }, funIds(clsCategoria.funSelectHijos(1, intEmp)).OrderBy(x => x));

            objHijo1.CAT_DESCRIPCION = "Analgesicos y antipireticos";
            objHijo1.CAT_ESTADO = 0;
            objHijo1.CAT_USUARIO_CREA = "editor";
            // This class updates through Update, not funUpdate; CAT_PADRE is untouched and the
            // read-back shows it unchanged.
            objHijo1.Update(null);
            clsCategoria objLeida = clsCategoria.funSelectUnoByID(objHijo1.CAT_ID.ToString(), intEmp);
            Assert.Equal("Analgesicos y antipireticos", objLeida.CAT_DESCRIPCION);
            Assert.Equal(objPadre.CAT_ID, objLeida.CAT_PADRE);
            Assert.Equal("editor", objLeida.CAT_USUARIO_MODIFICA);
            // After the first child is deactivated, the active list holds the root and the second
            // child; OrderBy removes any reliance on the returned order.
            Assert.Equal(new[] { objPadre.CAT_ID, objHijo2.CAT_ID }, funIds(clsCategoria.funSelectActivos(1, intEmp)).OrderBy(x => x));
            Assert.Equal(new[] { objHijo1.CAT_ID }, funIds(clsCategoria.funSelectTipo(0, intEmp)));
            // The search text matches the new description even though that category is now
            // inactive.
            Assert.Equal(new[] { objHijo1.CAT_ID }, funIds(clsCategoria.funSelectTodos("antipir", intEmp)));
        }

        [Fact]
        public void TipoDeProductoSeInsertaBuscaYActualiza()
        {
            int intEmp = Ayuda.funEmpresa();
            clsTipoProducto objTipo = new clsTipoProducto { TPR_EMP_ID = intEmp, TPR_DESCRIPCION = "Medicina", TPR_ESTADO = 1, TPR_USUARIO_CREA = "prueba" };
            objTipo.TPR_ID = objTipo.funInsert(null);
            // "dici" sits in the middle of "Medicina", so this search matches anywhere in the
            // description.
            Assert.Contains(clsTipoProducto.funSelectDesc("dici", intEmp), t => t.TPR_ID == objTipo.TPR_ID);
            Assert.Single(clsTipoProducto.funSelectParam("Medi", 1, intEmp));
            Assert.Empty(clsTipoProducto.funSelectParam("Medi", 0, intEmp));

            objTipo.TPR_DESCRIPCION = "Cosmetico";
            objTipo.TPR_ESTADO = 0;
            objTipo.TPR_USUARIO_CREA = "editor";
            objTipo.funUpdate(null);
            clsTipoProducto objLeido = clsTipoProducto.funSelectUnoByID(objTipo.TPR_ID, intEmp);
            Assert.Equal("Cosmetico", objLeido.TPR_DESCRIPCION);
            Assert.Equal("editor", objLeido.TPR_USUARIO_MODIFICA);
            Assert.Empty(clsTipoProducto.funSelectTodos(1, intEmp));
            Assert.Single(clsTipoProducto.funSelectTodos(0, intEmp));
        }

        [Fact]
        public void UnidadesDeMedidaEnQueSeVendeUnProducto()
        {
            int intEmp = Ayuda.funEmpresa();
            int intCaja = Ayuda.funUnidadMedida(intEmp, "CAJA");
            int intTableta = Ayuda.funUnidadMedida(intEmp, "TABLETA");
            Ayuda.funUnidadMedida(intEmp, "FRASCO");
            clsProducto objProducto = Ayuda.funProducto(intEmp, "PAR500", "Paracetamol 500 mg");
            Ayuda.funUnidad(objProducto, intCaja, "CAJA", 12.5m, 1);
            Ayuda.funUnidad(objProducto, intTableta, "FRACCION", 0.15m, 100);

            Assert.Equal(new[] { "CAJA", "TABLETA" }, clsUMedida.funSelectPorProducto(1, objProducto.PRD_ID, intEmp).Select(u => u.UDM_DESCRIPCION));
            // The units were inserted as CAJA, TABLETA, FRASCO but come back alphabetically; the
            // per-product list holds the two units the product is sold in.
            Assert.Equal(new[] { "CAJA", "FRASCO", "TABLETA" }, clsUMedida.funSelectTipo(1, intEmp).Select(u => u.UDM_DESCRIPCION));
        }
    }
}
