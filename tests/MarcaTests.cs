/*
 * Checks clsMarca's insert, lookups, search variants and update against the database, each test
 * inside companies made by Ayuda.funEmpresa. The helper funMarca builds an unsaved brand whose
 * sigla and SAP code derive from its code, so the assertions can predict them. The second test
 * makes two companies to show that searches stay within the one asked for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InventarioLogica;
using Xunit;

namespace InventarioLogica.Tests
{
    public class MarcaTests
    {
        /// <summary>
        /// Returns an unsaved brand. For code BAY01 the sigla is SBAY01 and the SAP code SAPBAY01,
        /// with state 1 and 30 return days.
        /// </summary>
        private static clsMarca funMarca(int intEmpID, string strCodigo, string strDescripcion)
        {
            clsMarca objMarca = new clsMarca();
            objMarca.MAR_EMP_ID = intEmpID;
            objMarca.MAR_CODIGO = strCodigo;
            objMarca.MAR_DESCRIPCION = strDescripcion;
            objMarca.MAR_SIGLA = "S" + strCodigo;
            objMarca.MAR_ESTADO = 1;
            objMarca.MAR_USUARIO_CREA = "prueba";
            objMarca.MAR_DIAS_DEVOLUCION = 30;
            objMarca.MAR_CODIGO_SAP = "SAP" + strCodigo;
            return objMarca;
        }

        [Fact]
        public void MarcaInsertadaSeLeeSeBuscaYSeActualiza()
        {
            int intEmp = Ayuda.funEmpresa();
            clsMarca objMarca = funMarca(intEmp, "BAY01", "Bayer Andina");
            // funInsert returns the new brand id, which every lookup below needs.
            objMarca.MAR_ID = objMarca.funInsert(null);
            Assert.True(objMarca.MAR_ID > 0);

            clsMarca objLeida = clsMarca.funSelectUno(objMarca.MAR_ID, intEmp);
            Assert.Equal("BAY01", objLeida.MAR_CODIGO);
            Assert.Equal("Bayer Andina", objLeida.MAR_DESCRIPCION);
            Assert.Equal("SBAY01", objLeida.MAR_SIGLA);
            Assert.Equal(1, objLeida.MAR_ESTADO);
            Assert.Equal(30, objLeida.MAR_DIAS_DEVOLUCION);
            Assert.Equal("SAPBAY01", objLeida.MAR_CODIGO_SAP);
            Assert.Equal(DateTime.Today, objLeida.MAR_FECHA_CREA.Date);

            // The code, description and sigla searches match on fragments such as BAY, Andina and
            // SBAY.
            Assert.Contains(clsMarca.funSelectTodosMan("BAY", intEmp), m => m.MAR_ID == objMarca.MAR_ID);
            Assert.Contains(clsMarca.funSelectDesc("Andina", intEmp), m => m.MAR_ID == objMarca.MAR_ID && m.MAR_DESCRIPCION == "Bayer Andina");
            Assert.Contains(clsMarca.funSelectParam("BAY01", "Bayer", "SBAY", 1, intEmp), m => m.MAR_ID == objMarca.MAR_ID);
            // The parameters combine: a non-matching code OTRO empties the result even though the
            // description matches.
            Assert.Empty(clsMarca.funSelectParam("OTRO", "Bayer", "", 1, intEmp));

            objMarca.MAR_DESCRIPCION = "Bayer Ecuador";
            objMarca.MAR_ESTADO = 0;
            // funUpdate stores the value in MAR_USUARIO_CREA as the modifying user, as the read
            // back shows.
            objMarca.MAR_USUARIO_CREA = "editor";
            objMarca.funUpdate(null);
            clsMarca objCambiada = clsMarca.funSelectUno(objMarca.MAR_ID, intEmp);
            Assert.Equal("Bayer Ecuador", objCambiada.MAR_DESCRIPCION);
            Assert.Equal(0, objCambiada.MAR_ESTADO);
            Assert.Equal("editor", objCambiada.MAR_USUARIO_MODIFICA);
            // With state set to 0, the brand leaves the active list for state 1 and shows under
            // state 0.
            Assert.DoesNotContain(clsMarca.funSelectActivos(1, intEmp), m => m.MAR_ID == objMarca.MAR_ID);
            Assert.Contains(clsMarca.funSelectTipo(0, intEmp), m => m.MAR_ID == objMarca.MAR_ID);
        }

        [Fact]
        public void BusquedaVaciaDevuelveTodasLasMarcasDeLaEmpresaYNingunaDeOtra()
        {
            int intEmp = Ayuda.funEmpresa();
            int intOtra = Ayuda.funEmpresa();
            List<int> lisPropias = new List<int>
            {
                funMarca(intEmp, "A1", "Alfa").funInsert(null),
                funMarca(intEmp, "B1", "Beta").funInsert(null)
            };
            // The same code and description under another company, to prove that the empty search
            // does not cross companies.
            int intAjena = funMarca(intOtra, "A1", "Alfa").funInsert(null);

            List<int> lisLeidas = clsMarca.funSelectDescMan("", intEmp).Select(m => m.MAR_ID).ToList();
            // An empty search returns every brand of the company, exactly the two inserted. Both
            // lists are ordered here so they compare as sets.
            Assert.Equal(lisPropias.OrderBy(x => x), lisLeidas.OrderBy(x => x));
            Assert.DoesNotContain(intAjena, lisLeidas);
        }
    }
}
