using System;
using System.Runtime.InteropServices;
using Xunit;

namespace KNmIscucBD.Tests
{
    public class ProveedorTests
    {
        private static object Registros(KNmIscuc cliente, object parametros, out int registros, out object despues)
        {
            object propietario = null;
            object datos = cliente.AS_GetRecords("Empleados", -1, out registros, 0, "SELECT 1", ref parametros, ref propietario);
            // Params is read after the call to see what the client left in the ref argument.
            despues = parametros;
            return datos;
        }

        [Fact]
        public void AS_GetRecords_EnvuelveParamsEnUnArreglo_YLosBorraDespues()
        {
            using (Conexion conexion = new Conexion("admin"))
            {
                int registros;
                object despues;
                // The scalar 5 is expected to be wrapped as {5}. The stub returns CommandText plus
                // that array as text, and RecsOut is the array's length, 1.
                Assert.Equal("SELECT 1 {5}", Registros(conexion.Cliente, 5, out registros, out despues));
                Assert.Equal(1, registros);
                // After the call the client is expected to leave "" in Params, not the array it
                // sent.
                Assert.Equal("", despues);
                // DBNull.Value goes out as {""}; the escaped quotes are there because the stub
                // quotes strings.
                Assert.Equal("SELECT 1 {\"\"}", Registros(conexion.Cliente, DBNull.Value, out registros, out despues));
                Assert.Equal("SELECT 1 {1, \"a\"}", Registros(conexion.Cliente, new object[] { 1, "a" }, out registros, out despues));
                Assert.Equal(2, registros);
                Assert.Equal("", despues);
            }
        }

        [Fact]
        public void Lecturas_LleganAlProveedor()
        {
            using (Conexion conexion = new Conexion("admin"))
            {
                object propietario = "p";
                Assert.Equal("p", conexion.Cliente.AS_GetParams("Empleados", ref propietario));
                Assert.Equal("fila", conexion.Cliente.AS_RowRequest("Empleados", "fila", 1, ref propietario));
                Assert.Equal("Empleados", conexion.Cliente.AS_GetProviderNames());
            }
        }

        [Fact]
        public void AS_DataRequest_EnviaDBNullComoVacio_YRechazaLoQueNoEsArreglo()
        {
            using (Conexion conexion = new Conexion("admin"))
            {
                Assert.Equal("{\"\"}", conexion.Cliente.AS_DataRequest("Empleados", DBNull.Value));
                Assert.Equal("{\"a\", 2}", conexion.Cliente.AS_DataRequest("Empleados", new object[] { "a", 2 }));
                COMException ex = Assert.Throws<COMException>(() => conexion.Cliente.AS_DataRequest("Empleados", "a"));
                // The service takes an object[], so a plain string is expected to fail in the
                // client, with the cast exception named in the message.
                Assert.Contains("InvalidCastException", ex.Message);
            }
        }

        [Fact]
        public void Escrituras_LleganAlProveedor()
        {
            using (Conexion conexion = new Conexion("admin"))
            {
                int errores;
                object propietario = null;
                // The stub returns null, which the client is expected to turn into DBNull.Value.
                Assert.Equal(DBNull.Value, conexion.Cliente.AS_ApplyUpdates("Empleados", new byte[] { 1 }, 0, out errores, ref propietario));
                Assert.Equal(0, errores);
                object parametros = null;
                conexion.Cliente.AS_Execute("Empleados", "DELETE", ref parametros, ref propietario);
                // The stub writes CommandText into Params, and the ref argument carries it back.
                Assert.Equal("DELETE", parametros);
            }
        }
    }
}
