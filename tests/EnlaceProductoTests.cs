/*
 * Tests for what is linked to a product: symptoms, active ingredients, complementary products and
 * supplier conditions. The symptom and active-ingredient classes serve both as catalog entries,
 * through the Man methods, and as product links, with one id for the catalog row and another for
 * the link. Each test builds its product in a fresh company, so per-company lists can be counted
 * exactly. Supplier names carry the company number because the supplier table is shared.
 */
using System.Linq;
using InventarioLogica;
using Xunit;

namespace InventarioLogica.Tests
{
    // Sintomas, principios activos, productos complementarios y condiciones de proveedores de un producto.
    public class EnlaceProductoTests
    {
        [Fact]
        public void SintomaSeActualizaSinDuplicarseYSeEnlazaAProducto()
        {
            int intEmp = Ayuda.funEmpresa();
            clsProducto objProducto = Ayuda.funProducto(intEmp, "200100", "Paracetamol 500 mg");
            clsSintoma objFiebre = new clsSintoma { SIN_EMP_ID = intEmp, SIN_CODIGO = "FIE", SIN_DESCRIPCION = "Fiebre", SIN_ESTADO = 1, SIN_USUARIO_CREA = "prueba" };
            // funInsertMan writes the catalog symptom and returns SIN_ID; the product link gets
            // its own SIP_ID later.
            objFiebre.SIN_ID = objFiebre.funInsertMan(null);
            clsSintoma objDolor = new clsSintoma { SIN_EMP_ID = intEmp, SIN_CODIGO = "DOL", SIN_DESCRIPCION = "Dolor", SIN_ESTADO = 1, SIN_USUARIO_CREA = "prueba" };
            objDolor.SIN_ID = objDolor.funInsertMan(null);

            // funUpdateMan cambia ese sintoma y no agrega otro.
            objFiebre.SIN_DESCRIPCION = "Fiebre alta";
            objFiebre.SIN_USUARIO_CREA = "editor";
            // funUpdateMan returns the id of the symptom it changed, which must be the original
            // one.
            Assert.Equal(objFiebre.SIN_ID, objFiebre.funUpdateMan(null));
            // An empty filter lists every symptom of the company, and a count of two means the
            // update added no row.
            Assert.Equal(2, clsSintoma.funSelectDescMan("", intEmp).Count);
            // The code "FIE" and the fragment "alta" together find the updated symptom, and the
            // editing user is read from SIN_USUARIO_MODIFICA.
            clsSintoma objLeido = clsSintoma.funSelectParam("FIE", "alta", 1, intEmp).Single();
            Assert.Equal(new object[] { objFiebre.SIN_ID, "Fiebre alta", "editor" }, new object[] { objLeido.SIN_ID, objLeido.SIN_DESCRIPCION, objLeido.SIN_USUARIO_MODIFICA });

            clsSintoma objEnlace = new clsSintoma { SIN_EMP_ID = intEmp, PRD_ID = objProducto.PRD_ID, SIN_ID = objFiebre.SIN_ID, SIN_ESTADO = 1, SIN_USUARIO_CREA = "prueba" };
            // With PRD_ID and SIN_ID set, funInsert creates the product link and returns its id.
            objEnlace.SIP_ID = objEnlace.funInsert(null);
            objEnlace.SIN_ID = objDolor.SIN_ID;
            // funUpdate moves the existing link to the second symptom; the read-back shows that
            // symptom's description.
            objEnlace.funUpdate(null);
            Assert.Equal("Dolor", clsSintoma.funSelectUnoProdSintoma(objEnlace.SIP_ID, intEmp).SIN_DESCRIPCION);
            clsSintoma objDelProducto = clsSintoma.funSelectProdSintoma(objProducto.PRD_ID, intEmp).Single();
            Assert.Equal(new[] { objEnlace.SIP_ID, objDolor.SIN_ID, objProducto.PRD_ID, 1 }, new[] { objDelProducto.SIP_ID, objDelProducto.SIN_ID, objDelProducto.PRD_ID, objDelProducto.SIN_ESTADO });
        }

        [Fact]
        public void PrincipioActivoSeEnlazaAProductoConSuConcentracion()
        {
            int intEmp = Ayuda.funEmpresa();
            clsProducto objProducto = Ayuda.funProducto(intEmp, "200200", "Amoxicilina suspension");
            clsPrincipioActivo objPrincipio = new clsPrincipioActivo { PRA_EMP_ID = intEmp, PRA_CODIGO = "AMX", PRA_DESCRIPCION = "Amoxicilina", PRA_ESTADO = 1, PRA_USUARIO_CREA = "prueba" };
            // The same object is reused, so PRA_ID from this catalog insert is still set when it
            // is linked to the product below.
            objPrincipio.PRA_ID = objPrincipio.funInsertMan(null);
            objPrincipio.PRA_DESCRIPCION = "Amoxicilina trihidrato";
            objPrincipio.funUpdateMan(null);
            Assert.Equal("Amoxicilina trihidrato", clsPrincipioActivo.funSelectTodosMan("AMX", intEmp).Single().PRA_DESCRIPCION);

            objPrincipio.PRD_ID = objProducto.PRD_ID;
            objPrincipio.PRP_CONCENTRACION = "250 mg/5 ml";
            // funInsert creates the product link with its concentration and returns PRP_ID, which
            // funUpdate then uses to change it.
            objPrincipio.PRP_ID = objPrincipio.funInsert(null);
            objPrincipio.PRP_CONCENTRACION = "500 mg/5 ml";
            objPrincipio.funUpdate(null);
            Assert.Equal("500 mg/5 ml", clsPrincipioActivo.funSelectUnoProdPActivo(objPrincipio.PRP_ID, intEmp).PRP_CONCENTRACION);
            clsPrincipioActivo objDelProducto = clsPrincipioActivo.funSelectProdPActivo(objProducto.PRD_ID, intEmp).Single();
            // The product's list joins the link to the catalog entry, so it carries the updated
            // ingredient description.
            Assert.Equal(new object[] { objPrincipio.PRA_ID, "Amoxicilina trihidrato", "500 mg/5 ml" }, new object[] { objDelProducto.PRA_ID, objDelProducto.PRA_DESCRIPCION, objDelProducto.PRP_CONCENTRACION });
        }

        [Fact]
        public void ProductosComplementariosSeEnlazanListanYDesactivan()
        {
            int intEmp = Ayuda.funEmpresa();
            clsProducto objProducto = Ayuda.funProducto(intEmp, "200300", "Amoxicilina 500 mg");
            clsProducto objComplemento = Ayuda.funProducto(intEmp, "200301", "Probiotico en sobres");
            clsProdComplementario objEnlace = new clsProdComplementario { PCO_EMP_ID = intEmp, PRD_ID = objProducto.PRD_ID, PCO_PRD_ID_COMP = objComplemento.PRD_ID, PCO_ESTADO = 1, PCO_USUARIO_CREA = "prueba" };
            objEnlace.PCO_ID = objEnlace.funInsert(null);

            clsProdComplementario objLeido = clsProdComplementario.funSelectTodos(objProducto.PRD_ID, intEmp).Single();
            // PRD_COMPLEMENTARIO holds the description of the complementary product, reached
            // through its id.
            Assert.Equal(new object[] { objEnlace.PCO_ID, objComplemento.PRD_ID, "Probiotico en sobres" }, new object[] { objLeido.PCO_ID, objLeido.PCO_PRD_ID_COMP, objLeido.PRD_COMPLEMENTARIO });
            Assert.Equal(new[] { objEnlace.PCO_ID }, clsProdComplementario.funSelectTipo(1, intEmp).Select(c => c.PCO_ID));

            objEnlace.PCO_ESTADO = 0;
            objEnlace.funUpdate(null);
            // With state 0 the link is still readable by id but no longer appears among the active
            // ones.
            Assert.Equal(0, clsProdComplementario.funSelectUno(objEnlace.PCO_ID, intEmp).PCO_ESTADO);
            Assert.Empty(clsProdComplementario.funSelectActivos(1, intEmp));
        }

        [Fact]
        public void CondicionesDeProveedorDeUnProductoSeGuardanCambianYBuscan()
        {
            int intEmp = Ayuda.funEmpresa();
            clsProducto objProducto = Ayuda.funProducto(intEmp, "200400", "Loratadina 10 mg");
            int intProveedor = Ayuda.funProveedor("Quifatex " + intEmp, 1);
            int intInactivo = Ayuda.funProveedor("Quifatex cerrada " + intEmp, 0);
            clsProductoProveedor objCondicion = new clsProductoProveedor
            {
                PPR_EMP_ID = intEmp, PRD_ID = objProducto.PRD_ID, TER_ID = intProveedor, PPR_CODIGO_PROVEEDOR = "QF-77", PPR_PVF = 4.25m,
                PPR_PTJE_DESCUENTO = 5, PPR_BONIFICACION = 1, PPR_ESTADO = 1, PPR_USUARIO_CREA = "prueba"
            };
            // funInsert returns PPR_ID; funUpdate then changes the price, discount and bonus of
            // that same row.
            objCondicion.PPR_ID = objCondicion.funInsert(null);
            objCondicion.PPR_PVF = 3.90m;
            objCondicion.PPR_PTJE_DESCUENTO = 8;
            objCondicion.PPR_BONIFICACION = 2;
            objCondicion.funUpdate(null);

            clsProductoProveedor objLeida = clsProductoProveedor.funSelectPorProducto(objProducto.PRD_ID, intEmp).Single();
            // The supplier's name comes from the shared supplier table, and the discount set as 8
            // is compared as the decimal 8m.
            Assert.Equal(new object[] { objCondicion.PPR_ID, intProveedor, "Quifatex " + intEmp, "QF-77", 3.90m, 8m, 2 },
                new object[] { objLeida.PPR_ID, objLeida.TER_ID, objLeida.TER_RAZONSOCIAL, objLeida.PPR_CODIGO_PROVEEDOR, objLeida.PPR_PVF, objLeida.PPR_PTJE_DESCUENTO, objLeida.PPR_BONIFICACION });
            Assert.Equal(3.90m, clsProductoProveedor.funSelectUno(objCondicion.PPR_ID, intEmp).PPR_PVF);
            // SELECT_DESC lista los proveedores activos; SELECT_DESCRIPCION_ALL, todos.
            Assert.Equal(new[] { intProveedor }, clsProductoProveedor.funSelectDescripcion("Quifatex", intEmp).Select(t => t.TER_ID).Where(t => t == intProveedor || t == intInactivo));
            // The all-suppliers variant keeps the inactive supplier as well, after the active one.
            Assert.Equal(new[] { intProveedor, intInactivo }, clsProductoProveedor.funSelectDescripcionAll("SELECT_DESCRIPCION_ALL", "Quifatex", intEmp).Select(t => t.TER_ID).Where(t => t == intProveedor || t == intInactivo));
            Assert.Equal("Quifatex " + intEmp, clsProductoProveedor.funSelectUnoCombo(intProveedor, intEmp).Single().TER_RAZONSOCIAL);
        }
    }
}
