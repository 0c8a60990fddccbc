/*
 * COM-visible contract, under a fixed interface GUID, for the operations KNmIscuc forwards to the
 * remote service. Array-shaped arguments are typed object so COM callers can pass variants, and
 * the implementation casts them to object[].
 */
using System;
using System.Runtime.InteropServices;

namespace KNmIscucBD
{
    [
    ComVisible(true),
    Guid("B423C40A-ECDB-4D0A-950E-F7FE075BC6B6")
    ]
    public interface IKNmIscuc
    {
        void Set_Appserver(string servidor, string puerto);
        /// <summary>
        /// The implementation returns 0 with the exception text, rather than throwing, when the
        /// connection fails or times out.
        /// </summary>
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
        int procesar(object pDataIn, out object pDataOut, out string pStError);
        int progreso(object pDataIn, out object pDataOut, out string pStError);
        int ProcFactura(object pDataIn, out object pDataOut, out string pStError);
    }
}
