/*
 * Runs a console check of the brand data class: each of exactly two arguments becomes a brand of
 * company 1, is inserted, then read back by description and by the returned id, and both reads are
 * printed.
 */
using System;
using InventarioLogica;

namespace Ejemplo
{
    // Inserta dos marcas (descripciones dadas en la linea de comandos) con clsMarca en la empresa 1
    // y muestra lo que leen funSelectDesc y funSelectUno.
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Any other argument count ends with exit code 2; a normal run returns 0.
            if (args.Length != 2)
            {
                Console.WriteLine("uso: dotnet run --project example -- \"<marca 1>\" \"<marca 2>\"");
                return 2;
            }
            const int intEmpID = 1;
            foreach (string strDescripcion in args)
            {
                clsMarca objMarca = new clsMarca();
                objMarca.MAR_EMP_ID = intEmpID;
                // The code is the first three characters upper-cased, or the whole text if it is
                // shorter: "Samsung" gives "SAM", while "LG" stays "LG".
                objMarca.MAR_CODIGO = strDescripcion.Substring(0, Math.Min(3, strDescripcion.Length)).ToUpper();
                objMarca.MAR_DESCRIPCION = strDescripcion;
                objMarca.MAR_ESTADO = 1;
                objMarca.MAR_USUARIO_CREA = "ejemplo";
                // The returned number is taken as the new MAR_ID and reused for funSelectUno
                // below.
                int intID = objMarca.funInsert(null);
                Console.WriteLine("insertada MAR_ID " + intID + ": " + strDescripcion);
                foreach (clsMarca objEncontrada in clsMarca.funSelectDesc(strDescripcion, intEmpID))
                {
                    Console.WriteLine("  funSelectDesc(\"" + strDescripcion + "\") -> " + objEncontrada.MAR_ID + " " + objEncontrada.MAR_DESCRIPCION);
                }
                clsMarca objUna = clsMarca.funSelectUno(intID, intEmpID);
                Console.WriteLine("  funSelectUno(" + intID + ") -> " + objUna.MAR_CODIGO + " | " + objUna.MAR_DESCRIPCION + " | estado " + objUna.MAR_ESTADO + " | creada por " + objUna.MAR_USUARIO_CREA + " el " + objUna.MAR_FECHA_CREA.ToString("yyyy-MM-dd HH:mm"));
            }
            return 0;
        }
    }
}
