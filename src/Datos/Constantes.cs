namespace Datos
{
    /// <summary>
    /// Every data class passes this name to SqlData as its first argument.
    /// </summary>
    public static class Constantes
    {
        // Nombre de la conexion del punto de venta: SqlData lee la cadena de conexion
        // de la variable de entorno con este mismo nombre.
        public const string BDD_PUNTO_VENTA = "BDD_PUNTO_VENTA";
    }
}
