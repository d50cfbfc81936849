// Stand-in de SQL Server (no es SQL Server): ejecuta en MariaDB la llamada RPC a un procedimiento y
// devuelve sus resultados como tokens TDS (COLMETADATA, ROW, DONEINPROC). Cada parametro enviado se casa
// por nombre (sin @, sin distinguir mayusculas) con los que declara el procedimiento; los no enviados van NULL.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Text;
using MySqlConnector;

namespace SqlServerStandIn
{
    // Una llamada que SQL Server rechazaria antes de ejecutarla, con su numero de error.
    public class LlamadaInvalida : Exception
    {
        public int Numero { get; }
        public LlamadaInvalida(int intNumero, string strMensaje) : base(strMensaje) { Numero = intNumero; }
    }

    public class LlamadaMaria
    {
        private readonly MySqlConnection conMaria;
        private readonly MySqlTransaction objTransaccion;

        public LlamadaMaria(MySqlConnection conMaria, MySqlTransaction objTransaccion)
        {
            this.conMaria = conMaria;
            this.objTransaccion = objTransaccion;
        }

        private MySqlCommand funComando(string strSql)
        {
            return new MySqlCommand(strSql, conMaria, objTransaccion);
        }

        private List<string> funParametrosDeclarados(string strNombre)
        {
            MySqlCommand cmdExiste = funComando("SELECT COUNT(*) FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE() AND ROUTINE_NAME = @nombre AND ROUTINE_TYPE = 'PROCEDURE'");
            cmdExiste.Parameters.AddWithValue("@nombre", strNombre);
            if (Convert.ToInt32(cmdExiste.ExecuteScalar()) == 0)
            {
                throw new LlamadaInvalida(2812, "Could not find stored procedure '" + strNombre + "'.");
            }
            MySqlCommand cmdParametros = funComando("SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @nombre AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ORDINAL_POSITION");
            cmdParametros.Parameters.AddWithValue("@nombre", strNombre);
            List<string> lisDeclarados = new List<string>();
            using (MySqlDataReader rdr = cmdParametros.ExecuteReader())
            {
                while (rdr.Read())
                {
                    lisDeclarados.Add(rdr.GetString(0));
                }
            }
            return lisDeclarados;
        }

        /// <summary>
        /// Unlike SQL Server, which uses a parameter's declared default and otherwise rejects the
        /// call with error 201, this stub passes NULL for every declared parameter the caller left
        /// out.
        /// </summary>
        public void funEjecutar(string strNombre, List<KeyValuePair<string, object>> lisEnviados, EscritorTds objSalida)
        {
            List<string> lisDeclarados = funParametrosDeclarados(strNombre);
            object[] objValores = new object[lisDeclarados.Count];
            foreach (KeyValuePair<string, object> objEnviado in lisEnviados)
            {
                int intPos = lisDeclarados.FindIndex(x => string.Equals(x, objEnviado.Key, StringComparison.OrdinalIgnoreCase));
                if (intPos < 0)
                {
                    throw new LlamadaInvalida(8145, "@" + objEnviado.Key + " is not a parameter for procedure " + strNombre + ".");
                }
                objValores[intPos] = objEnviado.Value;
            }
            StringBuilder sbSql = new StringBuilder("CALL `" + strNombre + "`(");
            MySqlCommand cmdLlamada = funComando("");
            for (int k = 0; k < objValores.Length; k++)
            {
                sbSql.Append(k == 0 ? "@p" : ", @p").Append(k);
                cmdLlamada.Parameters.AddWithValue("@p" + k, objValores[k] ?? DBNull.Value);
            }
            cmdLlamada.CommandText = sbSql.Append(')').ToString();
            using (MySqlDataReader rdr = cmdLlamada.ExecuteReader())
            {
                do
                {
                    if (rdr.FieldCount > 0)
                    {
                        funResultado(rdr, objSalida);
                    }
                }
                while (rdr.NextResult());
            }
        }

        /// <summary>
        /// The column metadata here is coarser than SQL Server's: every column is marked nullable,
        /// every decimal is declared with precision 38, and every column not mapped to a number or
        /// date goes out as NVARCHAR(MAX) with one fixed collation, whereas SQL Server reports each
        /// column's declared type, precision, length and collation.
        /// </summary>
        private static void funResultado(MySqlDataReader rdr, EscritorTds objSalida)
        {
            ReadOnlyCollection<DbColumn> lisColumnas = rdr.GetColumnSchema();
            char[] chrTipos = new char[lisColumnas.Count];
            int[] intEscalas = new int[lisColumnas.Count];
            objSalida.funByte(0x81);
            objSalida.funU16(lisColumnas.Count);
            for (int k = 0; k < lisColumnas.Count; k++)
            {
                Type objTipo = rdr.GetFieldType(k);
                objSalida.funU32(0);
                objSalida.funU16(0x0001);
                if (objTipo == typeof(long) || objTipo == typeof(ulong) || objTipo == typeof(uint))
                {
                    chrTipos[k] = 'L';
                    objSalida.funBytes(new byte[] { 0x26, 8 });
                }
                else if (objTipo == typeof(int) || objTipo == typeof(short) || objTipo == typeof(ushort) || objTipo == typeof(sbyte) || objTipo == typeof(byte) || objTipo == typeof(bool))
                {
                    chrTipos[k] = 'I';
                    objSalida.funBytes(new byte[] { 0x26, 4 });
                }
                else if (objTipo == typeof(decimal))
                {
                    chrTipos[k] = 'D';
                    // Scale is capped at 28 to fit .NET decimal; SQL Server allows scales up to
                    // 38.
                    intEscalas[k] = Math.Min(lisColumnas[k].NumericScale ?? 0, 28);
                    objSalida.funBytes(new byte[] { 0x6A, 17, 38, (byte)intEscalas[k] });
                }
                else if (objTipo == typeof(double) || objTipo == typeof(float))
                {
                    chrTipos[k] = 'F';
                    objSalida.funBytes(new byte[] { 0x6D, 8 });
                }
                else if (objTipo == typeof(DateTime))
                {
                    chrTipos[k] = 'T';
                    objSalida.funBytes(new byte[] { 0x6F, 8 });
                }
                else
                {
                    chrTipos[k] = 'S';
                    objSalida.funBytes(new byte[] { 0xE7, 0xFF, 0xFF });
                    objSalida.funBytes(Tds.COLACION);
                }
                objSalida.funBVarchar(lisColumnas[k].ColumnName);
            }
            long lngFilas = 0;
            while (rdr.Read())
            {
                objSalida.funByte(0xD1);
                for (int k = 0; k < chrTipos.Length; k++)
                {
                    object objValor = rdr.GetValue(k);
                    bool blnNulo = objValor is DBNull;
                    switch (chrTipos[k])
                    {
                        case 'L':
                            objSalida.funByte(blnNulo ? (byte)0 : (byte)8);
                            if (!blnNulo) objSalida.funI64(Convert.ToInt64(objValor));
                            break;
                        case 'I':
                            objSalida.funByte(blnNulo ? (byte)0 : (byte)4);
                            if (!blnNulo) objSalida.funI32(Convert.ToInt32(objValor));
                            break;
                        case 'D':
                            if (blnNulo) objSalida.funByte(0); else objSalida.funDecimal((decimal)objValor, intEscalas[k]);
                            break;
                        case 'F':
                            objSalida.funByte(blnNulo ? (byte)0 : (byte)8);
                            if (!blnNulo) objSalida.funDoble(Convert.ToDouble(objValor));
                            break;
                        case 'T':
                            if (blnNulo) objSalida.funByte(0); else objSalida.funFecha((DateTime)objValor);
                            break;
                        default:
                            if (blnNulo) objSalida.funI64(-1); else objSalida.funTextoPlp(Convert.ToString(objValor, System.Globalization.CultureInfo.InvariantCulture));
                            break;
                    }
                }
                lngFilas++;
            }
            objSalida.funDone(0xFF, Tds.DONE_MAS | Tds.DONE_CUENTA, lngFilas);
        }
    }
}
