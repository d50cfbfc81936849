/*
 * Wraps one stored procedure for product cost records behind four stateless methods that differ
 * only in the @varSentencia value and the parameters they send. Each method fills a parameter
 * array, then calls Datos.SqlData.Scalar. With no transaction it runs on the BDD_PUNTO_VENTA
 * connection; otherwise it runs on the caller's SqlTransaction, so it commits or rolls back with
 * the caller's work. The scalar is converted to int and returned as is, so its meaning comes from
 * the procedure. Because the class keeps no state, its methods can be called in any order.
 */
using System;


using System.Data.SqlClient;

namespace InventarioLogica
{
    public class clsArchivoCostos
    {
        #region Atributos
        private const string strSP = "prc_ptv_mantenimiento_archivo_costos";

        #region Varibles
        #endregion

        #endregion

        #region Funciones SELECT

        #region funSelect
        /// <summary>
        /// Sends SELECT_PRODUCTO with the company and SAP code and returns the procedure's scalar
        /// as int. Convert.ToInt32 turns a null object into 0 but throws on DBNull or non-numeric
        /// text, so the procedure must return a number or nothing.
        /// </summary>
        public int funSelect(SqlTransaction tran, int intIdEmpresa, string strCodigoSAP)
        {
            int intRowAffected = 0;
            // The array is sized exactly for the three parameters assigned below. Adding a
            // parameter without enlarging it throws IndexOutOfRangeException at the extra i++
            // assignment.
            SqlParameter[] paParameters = new SqlParameter[3];

            int i = -1;
            i++; paParameters[i] = new SqlParameter("@varSentencia", "SELECT_PRODUCTO");
            i++; paParameters[i] = new SqlParameter("@intIdEmpresa", intIdEmpresa);
            i++; paParameters[i] = new SqlParameter("@varCodigoSAP", strCodigoSAP);

            // A null tran runs the call on its own connection outside any transaction. A non-null
            // tran makes the call part of the caller's unit of work.
            if (tran == null)
            {
                intRowAffected = Convert.ToInt32(Datos.SqlData.Scalar(Datos.Constantes.BDD_PUNTO_VENTA, strSP, paParameters));
            }
            else
            {
                intRowAffected = Convert.ToInt32(Datos.SqlData.Scalar(tran, strSP, paParameters));
            }
            return intRowAffected;
        }
        #endregion
        #region funSelectAll
        /// <summary>
        /// Identical to funSelect except for the SELECT_PRODUCTO_ALL sentence, so any difference in
        /// the result comes only from the procedure's handling of that value.
        /// </summary>
        public int funSelectAll(SqlTransaction tran, int intIdEmpresa, string strCodigoSAP)
        {
            int intRowAffected = 0;
            SqlParameter[] paParameters = new SqlParameter[3];

            int i = -1;
            i++; paParameters[i] = new SqlParameter("@varSentencia", "SELECT_PRODUCTO_ALL");
            i++; paParameters[i] = new SqlParameter("@intIdEmpresa", intIdEmpresa);
            i++; paParameters[i] = new SqlParameter("@varCodigoSAP", strCodigoSAP);

            if (tran == null)
            {
                intRowAffected = Convert.ToInt32(Datos.SqlData.Scalar(Datos.Constantes.BDD_PUNTO_VENTA, strSP, paParameters));
            }
            else
            {
                intRowAffected = Convert.ToInt32(Datos.SqlData.Scalar(tran, strSP, paParameters));
            }
            return intRowAffected;
        }
        #endregion

        #endregion

        #region Funciones UPDATE

        #region funUpdateDatos
        /// <param name="tran">
        /// Transaccion existente en la que se registra la operacion; en caso de ser null se usa la conexion por defecto
        /// </param>
        /// <param name="intIdEmpresa">
        /// id de la empresa principal
        /// </param>        
        public int funUpdate(SqlTransaction tran
                            , int intIdEmpresa
                            , string strCodigoSAP
                            , decimal decPVP
                            , decimal decCosto
                            , decimal decPorIVA
                            , string strUsuario)
        {
            int intRowAffected = 0;
            try
            {
                // Seven parameters for UPDATE_DATOS: company and SAP code select the product,
                // followed by PVP, cost, IVA percentage and user. The decimal values go out with
                // the type SqlParameter infers from them.
                SqlParameter[] paParameters = new SqlParameter[7];
                int i = -1;

                i++; paParameters[i] = new SqlParameter("@varSentencia", "UPDATE_DATOS");
                i++; paParameters[i] = new SqlParameter("@intIdEmpresa", intIdEmpresa);
                i++; paParameters[i] = new SqlParameter("@varCodigoSAP", strCodigoSAP);
                i++; paParameters[i] = new SqlParameter("@decPVP", decPVP);
                i++; paParameters[i] = new SqlParameter("@decCosto", decCosto);
                i++; paParameters[i] = new SqlParameter("@decPorIVA", decPorIVA);
                i++; paParameters[i] = new SqlParameter("@varUsuario", strUsuario);

                if (tran == null)
                {
                    intRowAffected = Convert.ToInt32(Datos.SqlData.Scalar(Datos.Constantes.BDD_PUNTO_VENTA, strSP, paParameters));
                }
                else
                {
                    intRowAffected = Convert.ToInt32(Datos.SqlData.Scalar(tran, strSP, paParameters));
                }
            }
            catch (Exception)
            {
                throw;
            }
            return intRowAffected;
        }
        #endregion

        #region funUpdateAll
        /// <param name="tran">
        /// Transaccion existente en la que se registra la operacion; en caso de ser null se usa la conexion por defecto
        /// </param>
        /// <param name="intIdEmpresa">
        /// id de la empresa principal
        /// </param>        
        public int funUpdateAll(SqlTransaction tran
                            , int intIdEmpresa
                            , string strCodigoSAP
                            , decimal decPVP
                            , decimal decCosto
                            , decimal decPorIVA
                            , decimal decPVF
                            , string strUsuario
                            , int intProveedor
                            , string strSentencia)
        {
            int intRowAffected = 0;
            try
            {
                // Unlike funUpdate, the caller chooses the sentence through strSentencia, so the
                // same values can drive whichever procedure branch it names. This method also
                // sends PVF and passes intProveedor as @intIdTercero, giving nine parameters in
                // total.
                SqlParameter[] paParameters = new SqlParameter[9];
                int i = -1;

                i++; paParameters[i] = new SqlParameter("@varSentencia", strSentencia);
                i++; paParameters[i] = new SqlParameter("@intIdEmpresa", intIdEmpresa);
                i++; paParameters[i] = new SqlParameter("@varCodigoSAP", strCodigoSAP);
                i++; paParameters[i] = new SqlParameter("@decPVP", decPVP);
                i++; paParameters[i] = new SqlParameter("@decCosto", decCosto);
                i++; paParameters[i] = new SqlParameter("@decPorIVA", decPorIVA);
                i++; paParameters[i] = new SqlParameter("@decPVF", decPVF);
                i++; paParameters[i] = new SqlParameter("@varUsuario", strUsuario);
                i++; paParameters[i] = new SqlParameter("@intIdTercero", intProveedor);

                if (tran == null)
                {
                    intRowAffected = Convert.ToInt32(Datos.SqlData.Scalar(Datos.Constantes.BDD_PUNTO_VENTA, strSP, paParameters));
                }
                else
                {
                    intRowAffected = Convert.ToInt32(Datos.SqlData.Scalar(tran, strSP, paParameters));
                }
            }
            catch (Exception)
            {
                throw;
            }
            return intRowAffected;
        }
        #endregion

        #endregion

        #region Funciones AUXILIARES
        #endregion

        #region Funciones GENERALES
        #endregion
    }
}
