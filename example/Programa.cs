// Does the COM client's part where there is no COM: creates KNmIscucBD.KNmIscuc, as a MIDAS data
// client does by its ProgId, and calls it. mono Example.exe HOST PORT USER PROVIDER COMMAND
using System;
using KNmIscucBD;

namespace Example
{
    class Programa
    {
        static int Main(string[] args)
        {
            KNmIscuc servidor = new KNmIscuc();
            try
            {
                servidor.Set_Appserver(args[0], args[1]);
                object datosLogin;
                string error;
                int resultado = servidor.ProgramLogin(new object[] { args[2] }, out datosLogin, out error);
                Console.WriteLine("ProgramLogin: " + resultado + " " + error);
                if (resultado == 1)
                    return 1;
                Console.WriteLine("BuscarFechaServidor: " + servidor.BuscarFechaServidor());
                Console.WriteLine("AS_GetProviderNames: " + servidor.AS_GetProviderNames());
                int registros;
                object parametros = DBNull.Value;
                object propietario = null;
                object datos = servidor.AS_GetRecords(args[3], -1, out registros, 0, args[4], ref parametros, ref propietario);
                Console.WriteLine("AS_GetRecords: " + datos + " (RecsOut " + registros + ")");
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
                return 1;
            }
            finally
            {
                servidor.Dispose();
            }
        }
    }
}
