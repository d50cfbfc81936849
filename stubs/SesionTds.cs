// Stand-in de SQL Server (no es SQL Server): una conexion de SqlClient. Responde PRELOGIN (sin cifrado),
// LOGIN7, llamadas RPC a procedimientos (que ejecuta con CALL en MariaDB, en la conexion MariaDB propia
// de la sesion), peticiones de transaccion (BEGIN/COMMIT/ROLLBACK como transaccion de MariaDB),
// el reinicio de conexion del pool y la atencion (cancelar).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using MySqlConnector;

namespace SqlServerStandIn
{
    public class SesionTds
    {
        private readonly TcpClient objCliente;
        private readonly string strMaria;
        private readonly int intSpid;
        private Stream objFlujo;
        private int intTamPaquete = 4096;
        private int intTamNuevo;
        private MySqlConnection conMaria;
        private MySqlTransaction objTransaccion;
        private byte[] bytDescriptor;
        private static long lngDescriptores;

        public SesionTds(TcpClient objCliente, string strMaria, int intSpid)
        {
            this.objCliente = objCliente;
            this.strMaria = strMaria;
            this.intSpid = intSpid;
        }

        public void funAtender()
        {
            try
            {
                objFlujo = objCliente.GetStream();
                MensajeTds objMensaje;
                while ((objMensaje = Tds.funLeer(objFlujo)) != null)
                {
                    EscritorTds objRespuesta = new EscritorTds();
                    if ((objMensaje.Estado & Tds.EST_RESET) != 0)
                    {
                        funReiniciar(objRespuesta);
                    }
                    switch (objMensaje.Tipo)
                    {
                        case Tds.PAQ_PRELOGIN: funPrelogin(objRespuesta); break;
                        case Tds.PAQ_LOGIN7: funLogin(objMensaje.Datos, objRespuesta); break;
                        case Tds.PAQ_RPC: funRpc(objMensaje.Datos, objRespuesta); break;
                        case Tds.PAQ_TRANSACCION: funTransaccion(objMensaje.Datos, objRespuesta); break;
                        // Attention only gets an acknowledging DONE: each request is answered
                        // before the next one is read, so there is never a running call to cancel,
                        // unlike in SQL Server.
                        case Tds.PAQ_ATENCION: objRespuesta.funDone(0xFD, Tds.DONE_ATENCION, 0); break;
                        default:
                            objRespuesta.funError(50000, "El stand-in solo atiende llamadas a procedimientos almacenados.", null);
                            objRespuesta.funDone(0xFD, Tds.DONE_ERROR, 0);
                            break;
                    }
                    Tds.funEnviar(objFlujo, objRespuesta.funBytes(), intTamPaquete, intSpid);
                    if (intTamNuevo > 0)
                    {
                        // El tamano negociado rige desde el mensaje que sigue a la respuesta del login.
                        intTamPaquete = intTamNuevo;
                        intTamNuevo = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                if (!(ex is IOException || ex is SocketException))
                {
                    Console.Error.WriteLine(ex);
                }
            }
            finally
            {
                conMaria?.Dispose();
                objCliente.Dispose();
            }
        }

        /// <summary>
        /// No encryption is offered, so a client that requires encryption cannot connect, whereas
        /// SQL Server can negotiate TLS.
        /// </summary>
        private void funPrelogin(EscritorTds objRespuesta)
        {
            // Opciones: VERSION (6 bytes), ENCRYPTION = NOT_SUP, INSTOPT = 0, MARS = 0; 4 opciones de 5 bytes y el terminador.
            byte[][] bytValores = { new byte[] { 16, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            byte[] bytOpciones = { 0, 1, 2, 4 };
            int intPos = bytOpciones.Length * 5 + 1;
            for (int k = 0; k < bytOpciones.Length; k++)
            {
                objRespuesta.funBytes(new byte[] { bytOpciones[k], (byte)(intPos >> 8), (byte)intPos, 0, (byte)bytValores[k].Length });
                intPos += bytValores[k].Length;
            }
            objRespuesta.funByte(0xFF);
            foreach (byte[] bytValor in bytValores)
            {
                objRespuesta.funBytes(bytValor);
            }
        }

        /// <summary>
        /// The login name and password are never read, so any credentials are accepted; SQL Server
        /// authenticates them.
        /// </summary>
        private void funLogin(byte[] d, EscritorTds objRespuesta)
        {
            int intPedido = (int)Tds.funU32(d, 8);
            string strBase = Tds.funUnicode(d, Tds.funU16(d, 68), Tds.funU16(d, 70));
            try
            {
                conMaria = new MySqlConnection(new MySqlConnectionStringBuilder(strMaria)
                {
                    Database = strBase,
                    TreatTinyAsBoolean = false,
                    GuidFormat = MySqlGuidFormat.None,
                    ConvertZeroDateTime = true
                }.ConnectionString);
                conMaria.Open();
            }
            catch (MySqlException ex)
            {
                objRespuesta.funError(4060, "Cannot open database \"" + strBase + "\" requested by the login. " + ex.Message, null);
                objRespuesta.funDone(0xFD, Tds.DONE_ERROR, 0);
                return;
            }
            int intNuevo = Math.Clamp(intPedido, 512, 32767);
            objRespuesta.funEnvChangeTexto(1, strBase, "master");
            objRespuesta.funEnvChangeBinario(7, Tds.COLACION, new byte[0]);
            objRespuesta.funLoginAck();
            objRespuesta.funEnvChangeTexto(4, intNuevo.ToString(), intTamPaquete.ToString());
            objRespuesta.funDone(0xFD, Tds.DONE_FINAL, 0);
            intTamNuevo = intNuevo;
        }

        // Reinicio de la conexion al volver del pool: deshace la transaccion abierta y lo confirma (ENVCHANGE 18).
        private void funReiniciar(EscritorTds objRespuesta)
        {
            // Only the open transaction is undone; SQL Server's reset also clears session state
            // such as SET options and temporary tables.
            if (objTransaccion != null)
            {
                objTransaccion.Rollback();
                objTransaccion = null;
            }
            objRespuesta.funEnvChangeBinario(18, new byte[0], new byte[0]);
        }

        /// <summary>
        /// Only begin (5), commit (7) and rollback (8) are handled, and the isolation level sent
        /// with a begin is ignored; SQL Server applies that level, and other requests such as save
        /// points get error 3902 here.
        /// </summary>
        private void funTransaccion(byte[] d, EscritorTds objRespuesta)
        {
            int p = Tds.funSaltarCabeceras(d);
            ushort intPeticion = Tds.funU16(d, p);
            try
            {
                if (intPeticion == 5)
                {
                    objTransaccion = conMaria.BeginTransaction();
                    bytDescriptor = BitConverter.GetBytes(System.Threading.Interlocked.Increment(ref lngDescriptores));
                    objRespuesta.funEnvChangeBinario(8, bytDescriptor, new byte[0]);
                }
                else if ((intPeticion == 7 || intPeticion == 8) && objTransaccion != null)
                {
                    if (intPeticion == 7)
                    {
                        objTransaccion.Commit();
                    }
                    else
                    {
                        objTransaccion.Rollback();
                    }
                    objTransaccion = null;
                    objRespuesta.funEnvChangeBinario(intPeticion == 7 ? (byte)9 : (byte)10, new byte[0], bytDescriptor);
                }
                else
                {
                    objRespuesta.funError(3902, "The transaction request " + intPeticion + " has no corresponding BEGIN TRANSACTION.", null);
                    objRespuesta.funDone(0xFD, Tds.DONE_ERROR, 0);
                    return;
                }
            }
            catch (MySqlException ex)
            {
                objRespuesta.funError(ex.Number, ex.Message, null);
                objRespuesta.funDone(0xFD, Tds.DONE_ERROR, 0);
                return;
            }
            objRespuesta.funDone(0xFD, Tds.DONE_FINAL, 0);
        }

        private void funRpc(byte[] d, EscritorTds objRespuesta)
        {
            string strNombre = null;
            EscritorTds objResultados = new EscritorTds();
            try
            {
                int p = Tds.funSaltarCabeceras(d);
                ushort intLargoNombre = Tds.funU16(d, p);
                p += 2;
                if (intLargoNombre == 0xFFFF)
                {
                    throw new LlamadaInvalida(2812, "El stand-in solo ejecuta procedimientos por nombre.");
                }
                strNombre = Tds.funUnicode(d, p, intLargoNombre);
                p += intLargoNombre * 2 + 2;
                List<KeyValuePair<string, object>> lisParametros = new List<KeyValuePair<string, object>>();
                while (p < d.Length && d[p] != 0x80 && d[p] != 0xFF && d[p] != 0xFE)
                {
                    int intLargo = d[p++];
                    string strParametro = Tds.funUnicode(d, p, intLargo);
                    p += intLargo * 2 + 1;
                    lisParametros.Add(new KeyValuePair<string, object>(strParametro.TrimStart('@'), Tds.funLeerValor(d, ref p)));
                }
                // Output parameters are never sent back, so a procedure's OUTPUT values do not
                // reach the client as they would from SQL Server.
                new LlamadaMaria(conMaria, objTransaccion).funEjecutar(strNombre, lisParametros, objResultados);
            }
            catch (Exception ex) when (!(ex is IOException))
            {
                int intNumero = ex is MySqlException exMaria ? exMaria.Number : ex is LlamadaInvalida exLlamada ? exLlamada.Numero : 50000;
                Console.Error.WriteLine(strNombre + ": " + ex.Message);
                objRespuesta.funError(intNumero, ex.Message, strNombre);
                objRespuesta.funTerminarProcedimiento(true);
                return;
            }
            objRespuesta.funBytes(objResultados.funBytes());
            objRespuesta.funTerminarProcedimiento(false);
        }
    }
}
