// Stand-in de SQL Server (no es SQL Server). Escucha en 127.0.0.1 (puerto 1433, o TDS_PUERTO) y
// atiende a SqlClient con el protocolo TDS; cada llamada a procedimiento almacenado la pasa a MariaDB
// (cadena de conexion en MARIADB_CADENA, sin base: la base es la que pide el login).
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static void Main()
        {
            int intPuerto = int.Parse(Environment.GetEnvironmentVariable("TDS_PUERTO") ?? "1433");
            string strMaria = Environment.GetEnvironmentVariable("MARIADB_CADENA") ?? "Server=127.0.0.1;User ID=root";
            TcpListener objEscucha = new TcpListener(IPAddress.Loopback, intPuerto);
            objEscucha.Start();
            Console.WriteLine("Stand-in de SQL Server escuchando en 127.0.0.1," + intPuerto);
            int intSpid = 50;
            while (true)
            {
                TcpClient objCliente = objEscucha.AcceptTcpClient();
                SesionTds objSesion = new SesionTds(objCliente, strMaria, Interlocked.Increment(ref intSpid));
                new Thread(objSesion.funAtender) { IsBackground = true }.Start();
            }
        }
    }
}
