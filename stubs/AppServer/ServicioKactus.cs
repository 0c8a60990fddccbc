// Stand-in for the application server, which can't be had here: a plain IKactusService that
// answers each call from what it received, and prints one line per call.
using System;
using System.Linq;
using System.ServiceModel;
using KNmIscucBD.ServiceReference;

namespace AppServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class ServicioKactus : IKactusService
    {
        /// <summary>
        /// The provider names that the AS_* calls accept.
        /// </summary>
        public static string[] Proveedores = new string[0];

        private bool sesionIniciada;

        public static ServiceHost Abrir(int puerto)
        {
            ServiceHost host = new ServiceHost(typeof(ServicioKactus));
            host.AddServiceEndpoint(typeof(IKactusService), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + puerto + "/");
            host.Open();
            return host;
        }

        private static string Texto(object valor)
        {
            if (valor is object[])
                return "{" + string.Join(", ", ((object[])valor).Select(Texto)) + "}";
            if (valor is string)
                return "\"" + valor + "\"";
            return valor == null ? "null" : valor.ToString();
        }

        private void Anotar(string operacion, params object[] entradas)
        {
            Console.WriteLine(operacion + " " + string.Join(" ", entradas.Select(Texto)));
            if (!sesionIniciada)
                throw new FaultException("No ha iniciado sesión: " + operacion);
        }

        private void AnotarProveedor(string operacion, string proveedor, params object[] entradas)
        {
            Anotar(operacion, new object[] { proveedor }.Concat(entradas).ToArray());
            if (!Proveedores.Contains(proveedor))
                throw new FaultException("Proveedor desconocido: " + proveedor);
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Console.WriteLine("ProgramLogin " + Texto(pDataIN));
            pDataOUT = pDataIN;
            if (pDataIN == null || pDataIN.Length == 0 || Convert.ToString(pDataIN[0]) == "")
            {
                pStError = "Usuario no indicado";
                return 1;
            }
            pStError = "";
            sesionIniciada = true;
            return 0;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            AnotarProveedor("AS_ApplyUpdates", ProviderName, Delta, MaxErrors, OwnerData);
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            AnotarProveedor("AS_GetRecords", ProviderName, Count, Options, CommandText, Params, OwnerData);
            RecsOut = Params.Length;
            return CommandText + " " + Texto(Params);
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            AnotarProveedor("AS_DataRequest", ProviderName, (object)Data);
            return Texto(Data);
        }

        public object AS_GetProviderNames()
        {
            Anotar("AS_GetProviderNames");
            return string.Join(",", Proveedores);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            AnotarProveedor("AS_GetParams", ProviderName, OwnerData);
            return OwnerData;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            AnotarProveedor("AS_RowRequest", ProviderName, Row, RequestType, OwnerData);
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            AnotarProveedor("AS_Execute", ProviderName, CommandText, Params, OwnerData);
            Params = CommandText;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Anotar("Generic", (object)pDataIN);
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            Anotar("BuscarFechaServidor");
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Anotar("ActualizarSalidas", pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Anotar("BuscarPathProgramaArreglo", pArrPrograma, pStParams, pStTipUsua, pStCodUsua);
            pDataOUT = pArrPrograma.Concat(new object[] { pStParams, pStTipUsua, pStCodUsua }).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Anotar("GenerarRMT", (object)pDataIN);
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Anotar("AsignaEmpresa", (object)pDataIN);
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            return Devolver("EjecutarSQL", pDataIN, out pDataOUT, out pStError);
        }

        public int procesar(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Devolver("procesar", pDataIn, out pDataOut, out pStError);
        }

        public int progreso(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Devolver("progreso", pDataIn, out pDataOut, out pStError);
        }

        public int ProcFactura(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Devolver("ProcFactura", pDataIn, out pDataOut, out pStError);
        }

        private int Devolver(string operacion, object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            Anotar(operacion, (object)pDataIn);
            pDataOut = pDataIn;
            pStError = "";
            return pDataIn.Length;
        }
    }
}
