// Plays the COM caller's part: does through KPeCtlim what a Delphi client does.
using System;
using KPeCtlimBD;

namespace Example
{
    public class Program
    {
        public static int Main(string[] args)
        {
            KPeCtlim kactus = new KPeCtlim();
            // Arguments in order: server, port, user, password, company code, SQL text.
            kactus.Set_Appserver(args[0], args[1]);
            object datos;
            string error;
            int codigo = kactus.ProgramLogin(new object[] { args[2], args[3] }, out datos, out error);
            Console.WriteLine("ProgramLogin: " + codigo + " " + string.Join(", ", (object[])datos) + error);
            // 1 is the code the server gives for a rejected login; the example then stops without
            // choosing a company.
            if (codigo == 1)
            {
                return 1;
            }
            kactus.AsignaEmpresa(new object[] { args[4] });
            codigo = kactus.EjecutarSQL(new object[] { args[5] }, out datos, out error);
            Console.WriteLine("EjecutarSQL: " + codigo + " " + string.Join(", ", (object[])datos) + error);
            Console.WriteLine("BuscarFechaServidor: " + kactus.BuscarFechaServidor());
            // Last, because the tests expect every call after Dispose to fail.
            kactus.Dispose();
            return 0;
        }
    }
}
