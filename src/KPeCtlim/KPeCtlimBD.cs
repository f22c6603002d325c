using System;
using KactusDiscovery;
using System.Runtime.InteropServices;

namespace KPeCtlimBD
{
    [Guid("92FD1E57-A780-40EF-9642-F333285DA072")]
    [ComVisible(true)]
    public interface IKPeCtlim
    {
        void Set_Appserver(string pStServidor, string pStPuerto);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }

    [Guid("BCD3FE53-7552-4476-85C4-188152A1EF4B")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("KPeCtlimBD.KPeCtlim")]
    [ComVisible(true)]
    public class KPeCtlim : IKPeCtlim, Midas.IAppServer, IDisposable
    {
        #region Variables
        private ServiceReference.IKPeCtlimWCF com;
        private object g_data_in;
        private object g_data_out;
        private string g_Txterror;
        private string g_servidor;
        private string g_puerto;
        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        #endregion

        #region MTS
        public object AS_ApplyUpdates(string ProviderName, object Delta, Int32 MaxErrors, out Int32 ErrorCount, ref object OwnerData)
        {
            try
            {
                object objeto = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (objeto == null)
                {
                    return DBNull.Value;
                }
                else
                {
                    return objeto;
                }
            }
            catch (System.ServiceModel.FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                InicializaServer();
                object objeto = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (objeto == null)
                {
                    return DBNull.Value;
                }
                else
                {
                    return objeto;
                }
            }
            catch (System.TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        public object AS_GetRecords(string ProviderName, Int32 Count, out Int32 RecsOut, Int32 Options, string CommandText, ref object Params, ref object OwnerData)
        {
            if (CommandText == null)
            {
                CommandText = "";
            }
            if (Params is DBNull)
            {
                Params = "";
            }
            object[] parametros;
            if (Params is object[] && (Params is DBNull) == false)
            {
                parametros = (object[])Params;
            }
            else
            {
                parametros = new object[1];
                parametros[0] = Params;
            }
            try
            {
                object objeto = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref parametros, ref OwnerData);
                Params = "";
                return objeto;
            }
            catch (System.ServiceModel.FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                InicializaServer();
                object objeto = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref parametros, ref OwnerData);
                Params = "";
                return objeto;
            }
            catch (System.TimeoutException exception)
            {
                InicializaServer();
                object objeto = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref parametros, ref OwnerData);
                Params = "";
                return objeto;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] parametros;
            if ((Data is DBNull) == false)
            {
                parametros = (object[])Data;
            }
            else
            {
                parametros = new object[1];
                parametros[0] = "";
            }
            try
            {
                return com.AS_DataRequest(ProviderName, parametros);
            }
            catch (System.ServiceModel.FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                InicializaServer();
                return com.AS_DataRequest(ProviderName, parametros);
            }
            catch (System.TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (System.TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        public object AS_RowRequest(string ProviderName, object Row, Int32 RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        #endregion

        #region Metodos
        public KPeCtlim()
        {
        }
        private void InicializaServer()
        {
            Set_Appserver(g_servidor, g_puerto);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new COMException(g_Txterror);
            }
        }
        public void Set_Appserver(string pStServidor, string pStPuerto)
        {
            g_servidor = pStServidor;
            g_puerto = pStPuerto;
            com = new ServiceWrapper<ServiceReference.IKPeCtlimWCF>(pStServidor, pStPuerto).Channel;
        }
        public int ProgramLogin(Object p_data_in, out Object p_data_out, out string p_txtError)
        {
            try
            {
                g_data_in = p_data_in;
                Object[] p_data_in_arreglo = (Object[])p_data_in;
                Object[] objeto;
                Int32 resultado = com.ProgramLogin(p_data_in_arreglo, out objeto, out p_txtError);
                p_data_out = objeto;
                return resultado;
            }
            catch (System.ServiceModel.FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                p_data_out = 0;
                p_txtError = exception.Message;
                return 1;
            }
            catch (System.TimeoutException exception)
            {
                p_data_out = 0;
                p_txtError = exception.Message;
                return 1;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.Message);
            }
        }
        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }
        public int Generic(Object pDataIN, out Object pDataOUT)
        {
            Object[] o_pDataIN;
            if (pDataIN is DBNull)
            {
                o_pDataIN = new Object[1];
                o_pDataIN[0] = "";
            }
            else
            {
                o_pDataIN = (Object[])pDataIN;
            }
            try
            {
                Object[] objeto;
                Int32 resultado = com.Generic(o_pDataIN, out objeto);
                pDataOUT = objeto;
                return resultado;
            }
            catch (System.ServiceModel.FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                throw new COMException(exception.GetType().FullName + Message);
            }
            catch (System.TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        public void BuscarPathProgramaArreglo(Object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out Object pDataOUT)
        {
            try
            {
                Object[] o_pArrPrograma = (Object[])pArrPrograma;
                Object[] objeto;
                com.BuscarPathProgramaArreglo(o_pArrPrograma, pStParams, pStTipUsua, pStCodUsua, out objeto);
                pDataOUT = objeto;
            }
            catch (System.ServiceModel.FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        public int GenerarRMT(Object pDataIN)
        {
            try
            {
                Object[] o_pDataIN = (Object[])pDataIN;
                Int32 resultado = com.GenerarRMT(o_pDataIN);
                return resultado;
            }
            catch (System.ServiceModel.FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        public void AsignaEmpresa(Object pDataIN)
        {
            try
            {
                Object[] o_pDataIN = (Object[])pDataIN;
                com.AsignaEmpresa(o_pDataIN);
            }
            catch (System.ServiceModel.FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        public int EjecutarSQL(Object pDataIN, out Object pDataOUT, out string pStError)
        {
            Object[] o_pDataIN;
            Object[] objeto;
            Int32 resultado;
            try
            {
                o_pDataIN = (Object[])pDataIN;
                resultado = com.EjecutarSQL(o_pDataIN, out objeto, out pStError);
                pDataOUT = objeto;
                return resultado;
            }
            catch (System.ServiceModel.FaultException exception)
            {
                throw new COMException(exception.Message);
            }
            catch (System.ServiceModel.CommunicationException exception)
            {
                InicializaServer();
                o_pDataIN = (Object[])pDataIN;
                resultado = com.EjecutarSQL(o_pDataIN, out objeto, out pStError);
                pDataOUT = objeto;
                return resultado;
            }
            catch (System.TimeoutException exception)
            {
                throw new COMException(exception.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        public void Dispose()
        {
            if (com != null)
            {
                if (((System.ServiceModel.IClientChannel)com).State == System.ServiceModel.CommunicationState.Faulted)
                {
                    ((System.ServiceModel.IClientChannel)com).Abort();
                }
                else
                {
                    ((System.ServiceModel.IClientChannel)com).Close();
                }
            }
        }
        #endregion
    }
}

namespace KPeCtlimBD.ServiceReference {
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKPeCtlimWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IKPeCtlimWCF {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKPeCtlimWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKPeCtlimWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKPeCtlimWCF/AS_GetRecords", ReplyAction="http://kactus/IKPeCtlimWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKPeCtlimWCF/AS_DataRequest", ReplyAction="http://kactus/IKPeCtlimWCF/AS_DataRequestResponse")]
        object AS_DataRequest(string ProviderName, object[] Data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKPeCtlimWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKPeCtlimWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKPeCtlimWCF/AS_GetParams", ReplyAction="http://kactus/IKPeCtlimWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKPeCtlimWCF/AS_RowRequest", ReplyAction="http://kactus/IKPeCtlimWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKPeCtlimWCF/AS_Execute", ReplyAction="http://kactus/IKPeCtlimWCF/AS_ExecuteResponse")]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKPeCtlimWCF/ProgramLogin", ReplyAction="http://kactus/IKPeCtlimWCF/ProgramLoginResponse")]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKPeCtlimWCF/Generic", ReplyAction="http://kactus/IKPeCtlimWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKPeCtlimWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKPeCtlimWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKPeCtlimWCF/ActualizarSalidas", ReplyAction="http://kactus/IKPeCtlimWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKPeCtlimWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKPeCtlimWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKPeCtlimWCF/GenerarRMT", ReplyAction="http://kactus/IKPeCtlimWCF/GenerarRMTResponse")]
        int GenerarRMT(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKPeCtlimWCF/AsignaEmpresa", ReplyAction="http://kactus/IKPeCtlimWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKPeCtlimWCF/EjecutarSQL", ReplyAction="http://kactus/IKPeCtlimWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
    }
}
