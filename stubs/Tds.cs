// Stand-in de SQL Server (no es SQL Server): lectura y escritura de los paquetes y tokens TDS 7.4
// que necesita SqlClient, escritas desde la especificacion MS-TDS.
using System;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    // Un mensaje TDS completo: el tipo y el estado de su primer paquete y los datos de todos.
    public class MensajeTds
    {
        public byte Tipo;
        public byte Estado;
        public byte[] Datos;
    }

    public static class Tds
    {
        public const byte PAQ_RPC = 3, PAQ_RESPUESTA = 4, PAQ_ATENCION = 6, PAQ_TRANSACCION = 14, PAQ_LOGIN7 = 16, PAQ_PRELOGIN = 18;
        public const byte EST_FIN = 0x01, EST_RESET = 0x08;
        public const ushort DONE_FINAL = 0x00, DONE_MAS = 0x01, DONE_ERROR = 0x02, DONE_CUENTA = 0x10, DONE_ATENCION = 0x20;
        // Latin1_General_CI_AS: LCID 0x0409, sin distinguir mayusculas, acentos ni anchura.
        public static readonly byte[] COLACION = { 0x09, 0x04, 0xD0, 0x00, 0x00 };
        private static readonly DateTime FECHA_BASE = new DateTime(1900, 1, 1);

        public static MensajeTds funLeer(Stream objFlujo)
        {
            MensajeTds objMensaje = null;
            MemoryStream objDatos = new MemoryStream();
            byte[] bytCabecera = new byte[8];
            while (true)
            {
                if (!funLeerExacto(objFlujo, bytCabecera))
                {
                    return null;
                }
                if (objMensaje == null)
                {
                    objMensaje = new MensajeTds { Tipo = bytCabecera[0], Estado = bytCabecera[1] };
                }
                byte[] bytCuerpo = new byte[((bytCabecera[2] << 8) | bytCabecera[3]) - 8];
                if (!funLeerExacto(objFlujo, bytCuerpo))
                {
                    return null;
                }
                objDatos.Write(bytCuerpo, 0, bytCuerpo.Length);
                if ((bytCabecera[1] & EST_FIN) != 0)
                {
                    objMensaje.Datos = objDatos.ToArray();
                    return objMensaje;
                }
            }
        }

        private static bool funLeerExacto(Stream objFlujo, byte[] bytBuffer)
        {
            int intLeidos = 0;
            while (intLeidos < bytBuffer.Length)
            {
                int intN = objFlujo.Read(bytBuffer, intLeidos, bytBuffer.Length - intLeidos);
                if (intN <= 0)
                {
                    return false;
                }
                intLeidos += intN;
            }
            return true;
        }

        // Parte la respuesta en paquetes del tamano negociado; el ultimo lleva el fin de mensaje.
        public static void funEnviar(Stream objFlujo, byte[] bytDatos, int intTamPaquete, int intSpid)
        {
            int intMax = intTamPaquete - 8;
            int intPos = 0;
            byte bytNumero = 1;
            do
            {
                int intN = Math.Min(intMax, bytDatos.Length - intPos);
                bool blnUltimo = intPos + intN >= bytDatos.Length;
                byte[] bytPaquete = new byte[intN + 8];
                bytPaquete[0] = PAQ_RESPUESTA;
                bytPaquete[1] = blnUltimo ? EST_FIN : (byte)0;
                bytPaquete[2] = (byte)((intN + 8) >> 8);
                bytPaquete[3] = (byte)(intN + 8);
                bytPaquete[4] = (byte)(intSpid >> 8);
                bytPaquete[5] = (byte)intSpid;
                bytPaquete[6] = bytNumero++;
                Array.Copy(bytDatos, intPos, bytPaquete, 8, intN);
                objFlujo.Write(bytPaquete, 0, bytPaquete.Length);
                intPos += intN;
            }
            while (intPos < bytDatos.Length);
            objFlujo.Flush();
        }

        public static ushort funU16(byte[] d, int p) { return (ushort)(d[p] | (d[p + 1] << 8)); }
        public static uint funU32(byte[] d, int p) { return BitConverter.ToUInt32(d, p); }
        public static string funUnicode(byte[] d, int p, int intCaracteres) { return Encoding.Unicode.GetString(d, p, intCaracteres * 2); }

        // Salta ALL_HEADERS (tamano total en su primer DWORD) al inicio de un RPC o de una peticion de transaccion.
        public static int funSaltarCabeceras(byte[] d) { return (int)funU32(d, 0); }

        // Lee TYPE_INFO y el valor de un parametro RPC; deja p tras el valor. Devuelve null para NULL.
        // Los parametros de la libreria llegan como int y long (INTN), DateTime (DATETIMN de 8 bytes), decimal (NUMERICN)
        // y string (NVARCHAR, en forma PLP cuando es largo).
        public static object funLeerValor(byte[] d, ref int p)
        {
            byte bytTipo = d[p++];
            switch (bytTipo)
            {
                case 0x26: // INTN
                case 0x6F: // DATETIMN
                    {
                        p++;
                        int intLargo = d[p++];
                        int q = p;
                        p += intLargo;
                        if (intLargo == 0) return null;
                        if (bytTipo == 0x26) return intLargo == 4 ? BitConverter.ToInt32(d, q) : (object)BitConverter.ToInt64(d, q);
                        return FECHA_BASE.AddDays(BitConverter.ToInt32(d, q)).AddMilliseconds(Math.Round(funU32(d, q + 4) / 0.3));
                    }
                case 0x6C: // NUMERICN
                    {
                        p += 2;
                        byte bytEscala = d[p++];
                        int intLargo = d[p++];
                        int q = p;
                        p += intLargo;
                        if (intLargo == 0) return null;
                        byte[] bytMagnitud = new byte[intLargo];
                        Array.Copy(d, q + 1, bytMagnitud, 0, intLargo - 1);
                        // A magnitude beyond the range of .NET decimal makes this conversion throw
                        // OverflowException, although SQL Server accepts NUMERIC values of up to
                        // 38 digits.
                        decimal decValor = (decimal)new BigInteger(bytMagnitud) / (decimal)BigInteger.Pow(10, bytEscala);
                        return d[q] == 1 ? decValor : -decValor;
                    }
                case 0xE7: // NVARCHAR
                    {
                        ushort intMax = funU16(d, p);
                        p += 2 + 5;
                        if (intMax == 0xFFFF)
                        {
                            ulong lngTotal = BitConverter.ToUInt64(d, p);
                            p += 8;
                            if (lngTotal == ulong.MaxValue) return null;
                            MemoryStream objTexto = new MemoryStream();
                            uint intTrozo;
                            while ((intTrozo = funU32(d, p)) != 0)
                            {
                                objTexto.Write(d, p + 4, (int)intTrozo);
                                p += 4 + (int)intTrozo;
                            }
                            p += 4;
                            return Encoding.Unicode.GetString(objTexto.ToArray());
                        }
                        ushort intLargo = funU16(d, p);
                        p += 2;
                        if (intLargo == 0xFFFF) return null;
                        p += intLargo;
                        return Encoding.Unicode.GetString(d, p - intLargo, intLargo);
                    }
                // Any other parameter type, such as BIT, FLOAT, UNIQUEIDENTIFIER or VARBINARY, is
                // refused here and ends up as error 50000 from funRpc, while SQL Server accepts
                // these types.
                default:
                    throw new NotSupportedException("Tipo TDS 0x" + bytTipo.ToString("X2") + " no soportado por el stand-in.");
            }
        }
    }

    // Escribe los tokens de una respuesta TDS.
    public class EscritorTds
    {
        private readonly MemoryStream objDatos = new MemoryStream();
        private readonly BinaryWriter objEscritor;

        public EscritorTds() { objEscritor = new BinaryWriter(objDatos, Encoding.Unicode); }

        public byte[] funBytes() { objEscritor.Flush(); return objDatos.ToArray(); }
        public void funByte(byte b) { objEscritor.Write(b); }
        public void funU16(int v) { objEscritor.Write((ushort)v); }
        public void funI32(int v) { objEscritor.Write(v); }
        public void funU32(uint v) { objEscritor.Write(v); }
        public void funI64(long v) { objEscritor.Write(v); }
        public void funDoble(double v) { objEscritor.Write(v); }
        public void funBytes(byte[] b) { objEscritor.Write(b); }
        public void funTexto(string s) { objEscritor.Write(Encoding.Unicode.GetBytes(s)); }
        public void funBVarchar(string s) { funByte((byte)s.Length); funTexto(s); }
        public void funUsVarchar(string s) { funU16(s.Length); funTexto(s); }

        // Token con su largo USHORT delante: escribe el cuerpo aparte y lo mide.
        private void funConLargo(byte bytToken, Action<EscritorTds> accCuerpo)
        {
            EscritorTds objCuerpo = new EscritorTds();
            accCuerpo(objCuerpo);
            byte[] bytCuerpo = objCuerpo.funBytes();
            funByte(bytToken);
            funU16(bytCuerpo.Length);
            funBytes(bytCuerpo);
        }

        public void funEnvChangeTexto(byte bytTipo, string strNuevo, string strViejo)
        {
            funConLargo(0xE3, e => { e.funByte(bytTipo); e.funBVarchar(strNuevo); e.funBVarchar(strViejo); });
        }

        public void funEnvChangeBinario(byte bytTipo, byte[] bytNuevo, byte[] bytViejo)
        {
            funConLargo(0xE3, e => { e.funByte(bytTipo); e.funByte((byte)bytNuevo.Length); e.funBytes(bytNuevo); e.funByte((byte)bytViejo.Length); e.funBytes(bytViejo); });
        }

        public void funLoginAck()
        {
            funConLargo(0xAD, e =>
            {
                e.funByte(1);
                e.funBytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                e.funBVarchar("Stand-in de SQL Server");
                e.funBytes(new byte[] { 16, 0, 0x07, 0xD0 });
            });
        }

        public void funError(int intNumero, string strMensaje, string strProcedimiento)
        {
            // Severity is fixed at 16, state at 1, the server name at standin and the line at 1;
            // SQL Server reports the actual values of the error raised.
            funConLargo(0xAA, e =>
            {
                e.funI32(intNumero);
                e.funByte(1);
                e.funByte(16);
                e.funUsVarchar(strMensaje);
                e.funBVarchar("standin");
                e.funBVarchar(strProcedimiento ?? "");
                e.funI32(1);
            });
        }

        public void funDone(byte bytToken, int intEstado, long lngFilas)
        {
            funByte(bytToken);
            funU16(intEstado);
            funU16(0);
            funI64(lngFilas);
        }

        /// <summary>
        /// The return status is 0 or -6 whatever the procedure returns, whereas SQL Server sends
        /// the procedure's own RETURN value.
        /// </summary>
        public void funTerminarProcedimiento(bool blnError)
        {
            funByte(0x79);
            funI32(blnError ? -6 : 0);
            funDone(0xFE, blnError ? Tds.DONE_ERROR : Tds.DONE_FINAL, 0);
        }

        // Un valor DECIMALN de 17 bytes: signo y magnitud (valor por 10^escala) en 16 bytes.
        public void funDecimal(decimal decValor, int intEscala)
        {
            int[] intBits = decimal.GetBits(decValor);
            BigInteger objEntero = ((BigInteger)(uint)intBits[2] << 64) | ((BigInteger)(uint)intBits[1] << 32) | (uint)intBits[0];
            int intEscalaValor = (intBits[3] >> 16) & 0xFF;
            if (intEscala >= intEscalaValor)
            {
                objEntero *= BigInteger.Pow(10, intEscala - intEscalaValor);
            }
            else
            {
                BigInteger objDivisor = BigInteger.Pow(10, intEscalaValor - intEscala);
                objEntero = (objEntero + objDivisor / 2) / objDivisor;
            }
            byte[] bytFijo = new byte[16];
            byte[] bytMagnitud = objEntero.ToByteArray();
            Array.Copy(bytMagnitud, bytFijo, Math.Min(16, bytMagnitud.Length));
            funByte(17);
            funByte(intBits[3] < 0 ? (byte)0 : (byte)1);
            funBytes(bytFijo);
        }

        public void funFecha(DateTime datValor)
        {
            int intDias = (datValor.Date - new DateTime(1900, 1, 1)).Days;
            uint intTics = (uint)Math.Round(datValor.TimeOfDay.TotalMilliseconds * 0.3);
            if (intTics >= 25920000)
            {
                intDias++;
                intTics = 0;
            }
            funByte(8);
            funI32(intDias);
            funU32(intTics);
        }

        // Texto en forma PLP (NVARCHAR(MAX)): largo total, un trozo y el terminador.
        public void funTextoPlp(string strValor)
        {
            byte[] bytTexto = Encoding.Unicode.GetBytes(strValor);
            funI64(bytTexto.Length);
            if (bytTexto.Length > 0)
            {
                funU32((uint)bytTexto.Length);
                funBytes(bytTexto);
            }
            funU32(0);
        }
    }
}
