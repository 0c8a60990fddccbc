using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using AppServer;
using Xunit;

namespace KNmIscucBD.Tests
{
    /// <summary>
    /// Hosts the stand-in service on a free loopback port of its own, and a KNmIscuc that has
    /// opened a channel to it and, given a user, signed in.
    /// </summary>
    public class Conexion : IDisposable
    {
        public KNmIscuc Cliente = new KNmIscuc();
        private ServiceHost host;
        public int Puerto;

        public Conexion(string usuario)
        {
            ServicioKactus.Proveedores = new string[] { "Empleados" };
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            Puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            host = ServicioKactus.Abrir(Puerto);
            Cliente.Set_Appserver("localhost", Puerto.ToString());
            if (usuario != null)
                Assert.Equal(usuario == "" ? 1 : 0, Login(usuario));
        }

        public int Login(string usuario)
        {
            object salida;
            string error;
            return Cliente.ProgramLogin(new object[] { usuario }, out salida, out error);
        }

        /// <summary>
        /// Drops every session: the host is aborted and opened again on the same address.
        /// </summary>
        public void Reiniciar()
        {
            host.Abort();
            host = ServicioKactus.Abrir(Puerto);
        }

        public void Dispose()
        {
            host.Abort();
        }
    }
}
