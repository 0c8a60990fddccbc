/*
 * Exposes a COM class that forwards IAppServer provider calls and a set of business operations to
 * a sessionful WCF service, converting between COM variants and the object[] arguments the
 * contract uses. Set_Appserver must run first: it saves the server and port and builds the channel
 * that every method calls through. ProgramLogin saves its input so that InicializaServer can
 * rebuild the channel and log in again after a connection drop or timeout. A server fault becomes
 * a COMException carrying the server's message. On a connection or timeout failure, some methods
 * reconnect and retry once, and the rest report an inactivity message as a COMException.
 */
using Midas;
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KNmIscucBD.ServiceReference;
using KactusDiscovery;

namespace KNmIscucBD
{
    [
    ClassInterface(ClassInterfaceType.AutoDual),
    Guid("91298D31-7998-4DE4-A5A0-BACA5E654E94"),
    ComVisible(true),
    ProgId("KNmIscucBD.KNmIscuc")
    ]
    public class KNmIscuc : IKNmIscuc, IAppServer, IDisposable
    {

        /// <summary>
        /// WCF proxy for the remote service. It is null until Set_Appserver runs and is replaced
        /// with a new channel on each reconnect.
        /// </summary>
        private IKactusService com;
        /// <summary>
        /// Login input saved by ProgramLogin and replayed by InicializaServer; it stays null if no
        /// login has run on this instance.
        /// </summary>
        private object g_data_in;
        /// <summary>
        /// Receives the output of the replayed login. Only InicializaServer writes it, and it puts
        /// g_Txterror in its exception when the replayed login returns 1.
        /// </summary>
        private object g_data_out;
        private string g_Txterror;
        /// <summary>
        /// Server and port from the last Set_Appserver call, reused by InicializaServer to open an
        /// equivalent channel.
        /// </summary>
        private string g_servidor;
        private string g_puerto;

        /// <summary>
        /// Fixed user-facing text saying the inactivity time was exceeded and asking the user to
        /// log in again. It follows the exception type name whenever a connection or timeout
        /// failure is not retried.
        /// </summary>
        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        /// <summary>
        /// Leaves the proxy unset, so a forwarding call made before Set_Appserver raises a
        /// NullReferenceException, which the catch-all handlers turn into a COMException.
        /// </summary>
        public KNmIscuc()
        {
        }

        /// <summary>
        /// Rebuilds the channel from the saved server and port and replays the saved login; the
        /// contract requires a session, so a new channel starts a new server session that needs the
        /// login again. Only a login result of 1 raises a COMException with the login's error text.
        /// A login that itself fails to connect returns 0, so the caller goes on to its retry.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(g_servidor, g_puerto);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
                throw new COMException(g_Txterror);
        }

        /// <summary>
        /// Keeps both values so InicializaServer can open an equivalent channel after a drop. Any
        /// earlier channel is aborted before it is replaced.
        /// </summary>
        public void Set_Appserver(string servidor, string puerto)
        {
            g_servidor = servidor;
            g_puerto = puerto;
            // The proxy must be a WCF client channel, because this line and Dispose cast it to
            // IClientChannel. Abort is used on the old channel because it does not wait on the
            // server and is valid in any channel state.
            if (this.com != null)
                ((IClientChannel)this.com).Abort();
            this.com = new ServiceWrapper<IKactusService>(servidor, puerto).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A faulted WCF channel throws on Close, so it must be aborted instead. Close on an open
        /// channel can still throw when the server is lost or slow; the channel is then aborted.
        /// </summary>
        public void Dispose()
        {
            // There is nothing to release when Set_Appserver never ran.
            if (this.com != null)
            {
                IClientChannel channel = (IClientChannel)this.com;
                if (channel.State == CommunicationState.Faulted)
                {
                    channel.Abort();
                    return;
                }
                try
                {
                    channel.Close();
                }
                catch (CommunicationException)
                {
                    channel.Abort();
                }
                catch (TimeoutException)
                {
                    channel.Abort();
                }
            }
        }

        /// <summary>
        /// Handler order matters: FaultException derives from CommunicationException, so it must be
        /// caught first, or a server-side error would trigger a reconnect and a second apply
        /// instead of a COMException.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                object obj = this.com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                // A null result is returned as DBNull.Value, so the COM caller receives a null
                // variant rather than an empty one.
                if (obj == null)
                    return DBNull.Value;
                else
                    return obj;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Reconnects and repeats the call once with the same arguments. An exception from
                // this retry is not caught by the sibling handlers and reaches the caller
                // unwrapped.
                InicializaServer();
                object obj = this.com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (obj == null)
                    return DBNull.Value;
                else
                    return obj;
            }
            catch (TimeoutException)
            {
                // A timeout gets the same single reconnect-and-retry as a connection failure.
                InicializaServer();
                object obj = this.com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (obj == null)
                    return DBNull.Value;
                else
                    return obj;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Normalises the COM arguments first because the contract takes Params as object[]: a null
        /// CommandText becomes an empty string, a DBNull Params becomes "", and any non-array value
        /// is wrapped in a one-element array.
        /// </summary>
        public object
          AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            object[] odatParam;

            // ugly conversion - sole param is a string instead of object[]
            if (CommandText == null)
                CommandText = "";
            if (Params is System.DBNull)
                Params = "";

            // For example, Params = 5 is sent as { 5 }, DBNull is sent as { "" }, a null Params is
            // sent as { null }, and an object[] passes through unchanged.
            if ((Params is object[]) && !(Params is System.DBNull))
                odatParam = ((object[])Params);
            else
                odatParam = new object[] { Params };

            try
            {
                object Ret;
                Ret = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref odatParam, ref OwnerData);
                // The array returned through ref odatParam is not copied back; each path that
                // returns sets the caller's Params to an empty string instead.
                Params = "";
                return Ret;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Same single reconnect-and-retry as AS_ApplyUpdates, reusing the already
                // normalised odatParam.
                InicializaServer();
                object Ret = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref odatParam, ref OwnerData);
                Params = "";
                return Ret;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object Ret = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref odatParam, ref OwnerData);
                Params = "";
                return Ret;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// Unlike the apply and fetch calls, only a connection failure is retried here; a timeout
        /// is reported with the inactivity message.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data)
        {

            // Declared outside the try so the CommunicationException handler can resend the same
            // array.
            object[] odatDataRequest = null;

            try
            {
                // DBNull becomes { "" }. Any other non-array value fails the cast with
                // InvalidCastException, which the last handler reports as a COMException with the
                // type name.
                if (!(Data is System.DBNull))
                    odatDataRequest = ((object[])Data);
                else
                    odatDataRequest = new object[] { "" };

                return this.com.AS_DataRequest(ProviderName, odatDataRequest);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return this.com.AS_DataRequest(ProviderName, odatDataRequest);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Retries once after a connection failure; a timeout is not retried.
        /// </summary>
        public object AS_GetProviderNames()
        {
            try
            {
                return this.com.AS_GetProviderNames();
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return this.com.AS_GetProviderNames();
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Same handling as AS_GetProviderNames. OwnerData is passed by ref, so the value the
        /// service returns reaches the caller.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return this.com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return this.com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Same handling as AS_GetProviderNames. Row is forwarded as received, without the array
        /// conversion the other provider calls apply.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return this.com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return this.com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// This is the only provider call with no reconnect: a connection failure is reported with
        /// its own message, and a timeout with the inactivity message.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                this.com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Connection and timeout failures do not throw here. They return 0, put the exception text
        /// in p_txtError and a boxed 0 in p_data_out, which lets InicializaServer proceed, since
        /// its only failure test is a result of 1.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                // Saved before the call, so a later reconnect can replay this login even if this
                // call fails.
                g_data_in = p_data_in;
                // A non-array input fails this cast, and the last handler turns it into a
                // COMException carrying only the message.
                object[] _param = (object[])p_data_in;
                object[] _param2;
                int _res = com.ProgramLogin(_param, out _param2, out p_txtError);
                p_data_out = _param2;
                return _res;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (TimeoutException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.Message);
            }
        }

        /// <summary>
        /// procesar, progreso and ProcFactura share one pattern: cast the input to object[],
        /// forward it, copy the array out, and turn every failure into a COMException. None of them
        /// reconnects, so they use the current channel as it is; only a reconnecting method or
        /// Set_Appserver replaces it.
        /// </summary>
        public int procesar(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] _param = (object[])pDataIn;
                object[] _param2;
                int _res = com.procesar(_param, out _param2, out pStError);
                pDataOut = _param2;
                return _res;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // The exception's own text is dropped; the caller sees the type name, two spaces
                // and the inactivity message.
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern as procesar.
        /// </summary>
        public int progreso(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] _param = (object[])pDataIn;
                object[] _param2;
                int _res = com.progreso(_param, out _param2, out pStError);
                pDataOut = _param2;
                return _res;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern as procesar.
        /// </summary>
        public int ProcFactura(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] _param = (object[])pDataIn;
                object[] _param2;
                int _res = com.ProcFactura(_param, out _param2, out pStError);
                pDataOut = _param2;
                return _res;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int Generic(object pDataIN, out object pDataOUT)
        {

            object[] obj;
            // The DBNull check and the cast run before the try, so an input that is neither DBNull
            // nor an array throws InvalidCastException directly instead of a COMException. DBNull
            // is sent as { "" }.
            if (pDataIN is System.DBNull)
            {
                obj = new object[] { "" };
            }
            else
            {
                obj = (object[])pDataIN;
            }

            try
            {
                object[] _DataOUT2;
                int _Result = com.Generic(obj, out _DataOUT2);
                pDataOUT = _DataOUT2;
                return _Result;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // Here the type name and message are joined with no separator, unlike the two
                // spaces procesar uses.
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Returns the DateTime the service produces. Failures follow the procesar pattern, with no
        /// reconnect.
        /// </summary>
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Forwards the code string unchanged; failures follow the procesar pattern.
        /// </summary>
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        /// <summary>
        /// pDataOUT is assigned only when the call succeeds; every failure path throws, so the
        /// caller never receives a partial result.
        /// </summary>
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] _pArrPrograma = (object[])pArrPrograma;
                object[] _pData2;
                com.BuscarPathProgramaArreglo(_pArrPrograma, pStParams, pStTipUsua, pStCodUsua, out _pData2);
                pDataOUT = _pData2;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {
                // The cast is inside the try, so a non-array input is reported as a COMException,
                // unlike in Generic.
                object[] _param = (object[])pDataIN;
                return com.GenerarRMT(_param);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                // Same cast-inside-try handling as GenerarRMT.
                object[] _param = (object[])pDataIN;
                com.AsignaEmpresa(_param);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// This is the only business operation that reconnects: a connection failure or timeout
        /// triggers InicializaServer and one retry.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] _param = (object[])pDataIN;
                object[] _param2;
                int _res = com.EjecutarSQL(_param, out _param2, out pStError);
                pDataOUT = _param2;
                return _res;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // The input is cast again here because the try block's locals are out of scope in
                // the handler. An exception from the retry reaches the caller unwrapped.
                InicializaServer();
                object[] _param = (object[])pDataIN;
                object[] _param2;
                int _res = com.EjecutarSQL(_param, out _param2, out pStError);
                pDataOUT = _param2;
                return _res;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object[] _param = (object[])pDataIN;
                object[] _param2;
                int _res = com.EjecutarSQL(_param, out _param2, out pStError);
                pDataOUT = _param2;
                return _res;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
    }
}
