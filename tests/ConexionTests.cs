using System;
using System.Runtime.InteropServices;
using Xunit;

namespace KNmIscucBD.Tests
{
    public class ConexionTests
    {
        [Fact]
        public void Set_Appserver_AbreElCanal_YOtraLlamadaLoReemplaza()
        {
            using (Conexion conexion = new Conexion("admin"))
            {
                Assert.Equal("Empleados", conexion.Cliente.AS_GetProviderNames());
                // The host and port are the same, but the new channel is a new per-session service
                // instance that has not seen ProgramLogin, so the next call is refused.
                conexion.Cliente.Set_Appserver("localhost", conexion.Puerto.ToString());
                COMException ex = Assert.Throws<COMException>(() => conexion.Cliente.AS_GetProviderNames());
                // The message is exactly the FaultException text that the stub's Anotar throws.
                Assert.Equal("No ha iniciado sesión: AS_GetProviderNames", ex.Message);
            }
        }

        [Fact]
        public void ProgramLogin_DevuelveElResultado_YUnFalloDeTransporteDevuelveCero()
        {
            using (Conexion conexion = new Conexion(null))
            {
                object salida;
                string error;
                Assert.Equal(1, conexion.Cliente.ProgramLogin(new object[] { "" }, out salida, out error));
                Assert.Equal("Usuario no indicado", error);
                Assert.Equal(0, conexion.Cliente.ProgramLogin(new object[] { "admin", 7 }, out salida, out error));
                // The stub echoes pDataIN as pDataOUT, so both elements come back, the 7 included.
                Assert.Equal(new object[] { "admin", 7 }, salida);
                conexion.Reiniciar();
                Assert.Equal(0, conexion.Cliente.ProgramLogin(new object[] { "admin" }, out salida, out error));
                // After the host is aborted, the transport failure is expected to give 0, the same
                // as a successful login, so only the non-empty error text tells the two apart.
                Assert.NotEmpty(error);
            }
        }

        [Fact]
        public void FallosDelServidor_LleganComoCOMExceptionConSuTexto()
        {
            using (Conexion conexion = new Conexion(null))
            {
                COMException ex = Assert.Throws<COMException>(() => conexion.Cliente.AsignaEmpresa(new object[] { "01" }));
                Assert.Equal("No ha iniciado sesión: AsignaEmpresa", ex.Message);
                Assert.Equal(0, conexion.Login("admin"));
                object propietario = null;
                // With a session in place, the stub reaches its provider check; without one,
                // Anotar would have thrown the session message first.
                ex = Assert.Throws<COMException>(() => conexion.Cliente.AS_GetParams("Otro", ref propietario));
                Assert.Equal("Proveedor desconocido: Otro", ex.Message);
            }
        }

        [Fact]
        public void Dispose_CierraElCanal()
        {
            using (Conexion conexion = new Conexion("admin"))
            {
                conexion.Cliente.Dispose();
                // Any call after Dispose is expected to fail, here as a COMException.
                Assert.Throws<COMException>(() => conexion.Cliente.BuscarFechaServidor());
            }
        }
    }
}
