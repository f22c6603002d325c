/*
 * Runs KPeCtlim against a ServidorKactus host opened in this process on a fixed port, checking
 * return values, how server faults arrive and what happens after the host restarts. xUnit builds a
 * new instance per test, so each test gets its own host and a KPeCtlim already logged in as "ana",
 * and Dispose closes both. The server's provider table is static, so records outlive restarts and
 * tests. Server faults are expected as COMException with the same message.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using AppServer;
using Xunit;

namespace KPeCtlimBD.Tests
{
    public class KPeCtlimTests : IDisposable
    {
        /// <summary>
        /// Fixed so Reiniciar can reopen the host where the client already points; xUnit runs one
        /// class's tests one after another.
        /// </summary>
        private const int Puerto = 18523;
        private ServiceHost host = ServidorKactus.Abrir(Puerto);
        private KPeCtlim kactus = new KPeCtlim();
        private int codigo;
        private object datos;
        private string error;
        private object owner = "o";
        private object parametros = "p";
        private int cuenta;

        public KPeCtlimTests()
        {
            kactus.Set_Appserver("localhost", Puerto.ToString());
            // The server's Verificar faults every later call unless this login set the session's
            // user.
            codigo = kactus.ProgramLogin(new object[] { "ana", "secreto" }, out datos, out error);
        }

        public void Dispose()
        {
            kactus.Dispose();
            host.Close();
        }

        /// <summary>
        /// A new host means a new session without a user and a broken client channel; the static
        /// provider table keeps its records.
        /// </summary>
        private void Reiniciar()
        {
            host.Close();
            host = ServidorKactus.Abrir(Puerto);
        }

        [Fact]
        public void ProgramLogin_AceptaAlUsuario()
        {
            Assert.Equal(0, codigo);
            Assert.Equal(new object[] { "ana" }, (object[])datos);
        }

        [Fact]
        public void Generic_DevuelveLoEnviado()
        {
            Assert.Equal(2, kactus.Generic(new object[] { "a", "b" }, out datos));
            Assert.Equal(new object[] { "a", "b" }, (object[])datos);
        }

        [Fact]
        public void BuscarFechaServidor_DaElRelojDelServidor()
        {
            // The host shares this process's clock, so the server time must fall within a minute.
            Assert.InRange(kactus.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void BuscarPathProgramaArreglo_DaUnPathPorPrograma()
        {
            kactus.BuscarPathProgramaArreglo(new object[] { "NM001", "NM002" }, "", "U", "ana", out datos);
            Assert.Equal(new object[] { "C:\\Kactus\\NM001.exe", "C:\\Kactus\\NM002.exe" }, (object[])datos);
        }

        [Fact]
        public void ActualizarSalidas_LlegaAlServidor()
        {
            kactus.ActualizarSalidas("NM001");
            // The server's FaultException for an empty code is expected to arrive as a
            // COMException with its message unchanged.
            Assert.Equal("Falta el código del programa", Assert.Throws<COMException>(() => kactus.ActualizarSalidas("")).Message);
        }

        [Fact]
        public void GenerarRMT_DevuelveElNumeroDelServidor()
        {
            Assert.Equal(3, kactus.GenerarRMT(new object[] { "a", "b", "c" }));
        }

        [Fact]
        public void AsignaEmpresa_FijaLaEmpresaDeLaSesion()
        {
            kactus.AsignaEmpresa(new object[] { "01" });
            kactus.EjecutarSQL(new object[] { "select 1" }, out datos, out error);
            // The server answers {user, company, sql}, so index 1 is the company just set.
            Assert.Equal("01", ((object[])datos)[1]);
        }

        [Fact]
        public void EjecutarSQL_DevuelveLaFilaOElError()
        {
            Assert.Equal(0, kactus.EjecutarSQL(new object[] { "select 1" }, out datos, out error));
            Assert.Equal(new object[] { "ana", null, "select 1" }, (object[])datos);
            // Empty SQL is a soft error: code 1 and the text in error, no exception.
            Assert.Equal(1, kactus.EjecutarSQL(new object[] { "" }, out datos, out error));
            Assert.Equal("Falta el texto SQL", error);
        }

        [Fact]
        public void Midas_ReenviaCadaLlamada()
        {
            kactus.AS_ApplyUpdates("clientes", "r1", 0, out cuenta, ref owner);
            kactus.AS_ApplyUpdates("clientes", "r2", 0, out cuenta, ref owner);
            // Contains, not Equal: the static table also holds providers written by other tests.
            Assert.Contains("clientes", ((string)kactus.AS_GetProviderNames()).Split(','));
            // Count 1 takes only the first of r1 and r2, so RecsOut is 1.
            Assert.Equal("r1", kactus.AS_GetRecords("clientes", 1, out cuenta, 0, null, ref parametros, ref owner));
            Assert.Equal(1, cuenta);
            Assert.Equal("", parametros);
            Assert.Equal("clientes|o", kactus.AS_GetParams("clientes", ref owner));
            Assert.Equal("clientes|x|y", kactus.AS_DataRequest("clientes", new object[] { "x", "y" }));
            Assert.Equal("fila|3", kactus.AS_RowRequest("clientes", "fila", 3, ref owner));
            kactus.AS_Execute("clientes", "cmd", ref parametros, ref owner);
            // parametros is "" after AS_GetRecords, so the server's CommandText + "|" + Params
            // yields "cmd|".
            Assert.Equal("cmd|", parametros);
        }

        [Fact]
        public void ProgramLogin_RechazaSinClave()
        {
            Assert.Equal(1, kactus.ProgramLogin(new object[] { "ana", "" }, out datos, out error));
            Assert.Equal("Falta el usuario o la clave", error);
            Reiniciar();
            Assert.Equal(1, kactus.ProgramLogin(new object[] { "ana", "secreto" }, out datos, out error));
        }

        [Fact]
        public void DBNull_ViajaComoArregloConUnVacio()
        {
            // DBNull is expected to reach the server as a one-element array: 1 comes back as its
            // length and the element equals "".
            Assert.Equal(1, kactus.Generic(DBNull.Value, out datos));
            Assert.Equal(new object[] { "" }, (object[])datos);
            // The server returns null here; the caller is expected to see DBNull.Value.
            Assert.Equal(DBNull.Value, kactus.AS_ApplyUpdates("nulos", "r1", 0, out cuenta, ref owner));
            parametros = DBNull.Value;
            Assert.Equal("r1", kactus.AS_GetRecords("nulos", -1, out cuenta, 0, "", ref parametros, ref owner));
            Assert.Equal("nulos|", kactus.AS_DataRequest("nulos", DBNull.Value));
        }

        [Fact]
        public void FallaDelServidor_LlegaComoCOMException()
        {
            Assert.Equal("El proveedor nadie no existe", Assert.Throws<COMException>(() => kactus.AS_GetRecords("nadie", -1, out cuenta, 0, "", ref parametros, ref owner)).Message);
        }

        [Fact]
        public void ConexionPerdida_ReconectaEIngresaDeNuevo()
        {
            kactus.AS_ApplyUpdates("perdida", "r1", 0, out cuenta, ref owner);
            Reiniciar();
            // The restarted host's new session has no user, so Verificar would fault; success
            // means KPeCtlim logged in again, and r1 survives in the static table.
            Assert.Equal("r1", kactus.AS_GetRecords("perdida", -1, out cuenta, 0, "", ref parametros, ref owner));
            Reiniciar();
            // Each later restart is expected to surface as a COMException with this text; the test
            // then reconnects with Set_Appserver and ProgramLogin.
            Assert.Contains("El tiempo de inactividad ha sido superado", Assert.Throws<COMException>(() => kactus.BuscarFechaServidor()).Message);
            kactus.Set_Appserver("localhost", Puerto.ToString());
            kactus.ProgramLogin(new object[] { "ana", "secreto" }, out datos, out error);
            Reiniciar();
            Assert.Contains("El tiempo de inactividad ha sido superado", Assert.Throws<COMException>(() => kactus.EjecutarSQL(new object[] { "select 1" }, out datos, out error)).Message);
            kactus.Set_Appserver("localhost", Puerto.ToString());
            kactus.ProgramLogin(new object[] { "ana", "secreto" }, out datos, out error);
            Reiniciar();
            Assert.Contains("El tiempo de inactividad ha sido superado", Assert.Throws<COMException>(() => kactus.AS_ApplyUpdates("perdida", "r2", 0, out cuenta, ref owner)).Message);
            kactus.Set_Appserver("localhost", Puerto.ToString());
            kactus.ProgramLogin(new object[] { "ana", "" }, out datos, out error);
            Reiniciar();
            // This text comes only from the server's ProgramLogin, so the login repeated after the
            // restart is expected to use the empty password given last.
            Assert.Equal("Falta el usuario o la clave", Assert.Throws<COMException>(() => kactus.AS_GetRecords("perdida", -1, out cuenta, 0, "", ref parametros, ref owner)).Message);
        }

        [Fact]
        public void Dispose_CierraElCanal()
        {
            kactus.Dispose();
            Assert.Throws<COMException>(() => kactus.GenerarRMT(new object[] { "a" }));
        }
    }
}
