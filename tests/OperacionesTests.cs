using System;
using System.Runtime.InteropServices;
using Xunit;

namespace KNmIscucBD.Tests
{
    public class OperacionesTests
    {
        /// <summary>
        /// Matches the client's signature, where the data are plain objects rather than the
        /// object[] the service takes, so EjecutarSQL, procesar, progreso and ProcFactura all fit
        /// one delegate.
        /// </summary>
        private delegate int Operacion(object pDataIn, out object pDataOut, out string pStError);

        private static void Devuelve(Operacion operacion)
        {
            object salida;
            string error;
            Assert.Equal(2, operacion(new object[] { "a", 1 }, out salida, out error));
            Assert.Equal(new object[] { "a", 1 }, salida);
            Assert.Equal("", error);
        }

        [Fact]
        public void EjecutarSQL_LlegaAlServidor()
        {
            using (Conexion conexion = new Conexion("admin"))
                Devuelve(conexion.Cliente.EjecutarSQL);
        }

        [Fact]
        public void ProcesarYProgreso_LleganAlServidor()
        {
            using (Conexion conexion = new Conexion("admin"))
            {
                Devuelve(conexion.Cliente.procesar);
                Devuelve(conexion.Cliente.progreso);
            }
        }

        [Fact]
        public void ProcFactura_LlegaAlServidor()
        {
            using (Conexion conexion = new Conexion("admin"))
                Devuelve(conexion.Cliente.ProcFactura);
        }

        [Fact]
        public void Generic_EnviaDBNullComoVacio()
        {
            using (Conexion conexion = new Conexion("admin"))
            {
                object salida;
                // DBNull.Value is expected to go out as a one-element array holding "", so the
                // stub counts 1 and echoes {""}.
                Assert.Equal(1, conexion.Cliente.Generic(DBNull.Value, out salida));
                Assert.Equal(new object[] { "" }, salida);
            }
        }

        [Fact]
        public void BuscarFechaServidor_DevuelveElReloj()
        {
            using (Conexion conexion = new Conexion("admin"))
                Assert.InRange(conexion.Cliente.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void ActualizarSalidasYAsignaEmpresa_LleganAlServidor()
        {
            using (Conexion conexion = new Conexion(null))
            {
                // Without a session the stub refuses the call. After the login, these void calls
                // are only checked for not throwing.
                Assert.Throws<COMException>(() => conexion.Cliente.ActualizarSalidas("NM001"));
                Assert.Equal(0, conexion.Login("admin"));
                conexion.Cliente.ActualizarSalidas("NM001");
                conexion.Cliente.AsignaEmpresa(new object[] { "01" });
            }
        }

        [Fact]
        public void BuscarPathProgramaArreglo_DevuelveLaSalida()
        {
            using (Conexion conexion = new Conexion("admin"))
            {
                object salida;
                conexion.Cliente.BuscarPathProgramaArreglo(new object[] { "NM001" }, "p", "t", "u", out salida);
                // The stub appends the three strings to the program array, so {"NM001"} becomes
                // {"NM001", "p", "t", "u"}.
                Assert.Equal(new object[] { "NM001", "p", "t", "u" }, salida);
            }
        }

        [Fact]
        public void GenerarRMT_LlegaAlServidor()
        {
            using (Conexion conexion = new Conexion("admin"))
                Assert.Equal(3, conexion.Cliente.GenerarRMT(new object[] { "a", "b", "c" }));
        }
    }
}
