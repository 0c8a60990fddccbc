/*
 * Checks what KNmIscuc does when the server has dropped its session. Reiniciar restarts the host,
 * so the next call meets a broken channel. Some calls are expected to sign in again with the
 * stored login and repeat the call; the others give the session message.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;

namespace KNmIscucBD.Tests
{
    public class ReconexionTests
    {
        private const string Sesion = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        [Fact]
        public void LasLlamadasQueReintentan_RepitenElLoginYLaLlamada()
        {
            using (Conexion conexion = new Conexion("admin"))
            {
                object parametros = DBNull.Value;
                object propietario = null;
                int registros;
                conexion.Reiniciar();
                // The retried call succeeds: DBNull params become {""}, and the stub answers "x
                // {\"\"}".
                Assert.Equal("x {\"\"}", conexion.Cliente.AS_GetRecords("Empleados", -1, out registros, 0, "x", ref parametros, ref propietario));
                conexion.Reiniciar();
                Assert.Equal(DBNull.Value, conexion.Cliente.AS_ApplyUpdates("Empleados", "d", 0, out registros, ref propietario));
                conexion.Reiniciar();
                object salida;
                string error;
                Assert.Equal(1, conexion.Cliente.EjecutarSQL(new object[] { "SELECT 1" }, out salida, out error));
            }
        }

        [Fact]
        public void UnLoginRepetidoQueDevuelveUno_LlegaComoCOMException()
        {
            // The fixture's login with "" returned 1, and the client repeats that same login after
            // the restart.
            using (Conexion conexion = new Conexion(""))
            {
                conexion.Reiniciar();
                object salida;
                string error;
                COMException ex = Assert.Throws<COMException>(() => conexion.Cliente.EjecutarSQL(new object[] { "SELECT 1" }, out salida, out error));
                // A repeated login that returns 1 is expected to arrive as a COMException carrying
                // that login's error text.
                Assert.Equal("Usuario no indicado", ex.Message);
            }
        }

        [Fact]
        public void LasLlamadasQueNoReintentan_DanElMensajeDeSesion()
        {
            using (Conexion conexion = new Conexion("admin"))
            {
                conexion.Reiniciar();
                object salida;
                string error;
                COMException ex = Assert.Throws<COMException>(() => conexion.Cliente.procesar(new object[] { 1 }, out salida, out error));
                Assert.Contains(Sesion, ex.Message);
            }
            // A fresh fixture, signed in and then restarted, tests AS_Execute from the same state
            // that procesar was tested from.
            using (Conexion conexion = new Conexion("admin"))
            {
                conexion.Reiniciar();
                object parametros = null;
                object propietario = null;
                COMException ex = Assert.Throws<COMException>(() => conexion.Cliente.AS_Execute("Empleados", "x", ref parametros, ref propietario));
                Assert.Contains(Sesion, ex.Message);
            }
        }
    }
}
