// Stand-in for the Kactus application server: a plain WCF host of the KPeCtlimWCF contract that
// lets KPeCtlimBD run. Its answers are computed from each request, the session's user and company
// and the server's providers. IncludeExceptionDetailInFaults: Mono sends a fault's text only so.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using KPeCtlimBD.ServiceReference;

namespace AppServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class ServidorKactus : IKPeCtlimWCF
    {
        private string usuario;
        private object empresa;
        private List<string> salidas = new List<string>();
        private static Dictionary<string, List<string>> proveedores = new Dictionary<string, List<string>>();

        public static void Main(string[] args)
        {
            Abrir(int.Parse(args[0]));
            Thread.Sleep(Timeout.Infinite);
        }

        public static ServiceHost Abrir(int puerto)
        {
            ServiceHost host = new ServiceHost(typeof(ServidorKactus));
            host.AddServiceEndpoint(typeof(IKPeCtlimWCF), new NetTcpBinding(SecurityMode.Transport), "net.tcp://localhost:" + puerto + "/");
            host.Open();
            Console.WriteLine("Servidor en el puerto " + puerto);
            return host;
        }

        private static object Escribir(string operacion, object respuesta)
        {
            object[] arreglo = respuesta as object[];
            Console.WriteLine(operacion + " -> " + (arreglo == null ? respuesta : string.Join(", ", arreglo)));
            return respuesta;
        }

        private void Verificar()
        {
            if (usuario == null)
            {
                throw new FaultException("La sesión no tiene usuario: ingrese primero");
            }
        }

        private List<string> Proveedor(string nombre)
        {
            Verificar();
            if (!proveedores.ContainsKey(nombre))
            {
                throw new FaultException("El proveedor " + nombre + " no existe");
            }
            return proveedores[nombre];
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            if (string.IsNullOrEmpty(pDataIN[0] as string) || string.IsNullOrEmpty(pDataIN[1] as string))
            {
                pDataOUT = new object[0];
                pStError = (string)Escribir("ProgramLogin", "Falta el usuario o la clave");
                return 1;
            }
            usuario = (string)pDataIN[0];
            pDataOUT = (object[])Escribir("ProgramLogin", new object[] { usuario });
            pStError = "";
            return 0;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Verificar();
            empresa = Escribir("AsignaEmpresa", pDataIN[0]);
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Verificar();
            string sql = pDataIN[0] as string;
            if (string.IsNullOrEmpty(sql))
            {
                pDataOUT = new object[0];
                pStError = (string)Escribir("EjecutarSQL", "Falta el texto SQL");
                return 1;
            }
            pDataOUT = (object[])Escribir("EjecutarSQL", new object[] { usuario, empresa, sql });
            pStError = "";
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Verificar();
            pDataOUT = (object[])Escribir("Generic", pDataIN);
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            Verificar();
            return (DateTime)Escribir("BuscarFechaServidor", DateTime.Now);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Verificar();
            pDataOUT = (object[])Escribir("BuscarPathProgramaArreglo", pArrPrograma.Select(codigo => (object)("C:\\Kactus\\" + codigo + ".exe")).ToArray());
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Verificar();
            if (string.IsNullOrEmpty(pStCodProg))
            {
                throw new FaultException("Falta el código del programa");
            }
            salidas.Add((string)Escribir("ActualizarSalidas", pStCodProg));
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Verificar();
            return (int)Escribir("GenerarRMT", pDataIN.Length);
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Verificar();
            if (!proveedores.ContainsKey(ProviderName))
            {
                proveedores[ProviderName] = new List<string>();
            }
            proveedores[ProviderName].Add(Convert.ToString(Escribir("AS_ApplyUpdates", Delta)));
            ErrorCount = 0;
            return null;
        }

        public object AS_GetProviderNames()
        {
            Verificar();
            return Escribir("AS_GetProviderNames", string.Join(",", proveedores.Keys));
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            List<string> registros = Proveedor(ProviderName);
            if (Count != -1)
            {
                registros = registros.Take(Count).ToList();
            }
            RecsOut = registros.Count;
            return Escribir("AS_GetRecords", string.Join("\n", registros));
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Proveedor(ProviderName);
            return Escribir("AS_GetParams", ProviderName + "|" + OwnerData);
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Proveedor(ProviderName);
            return Escribir("AS_DataRequest", ProviderName + "|" + string.Join("|", Data));
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Proveedor(ProviderName);
            return Escribir("AS_RowRequest", Row + "|" + RequestType);
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Proveedor(ProviderName);
            Params = Escribir("AS_Execute", CommandText + "|" + Params);
        }
    }
}
