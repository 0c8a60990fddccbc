// Starts the stand-in application server (see ServicioKactus): mono AppServer.exe PORT PROVIDER...
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading;

namespace AppServer
{
    class Programa
    {
        static void Main(string[] args)
        {
            ServicioKactus.Proveedores = args.Skip(1).ToArray();
            ServiceHost host = ServicioKactus.Abrir(int.Parse(args[0]));
            Console.WriteLine("Servidor en net.tcp://localhost:" + args[0] + "/ (Enter lo detiene)");
            // With no console input (started in the background) it runs until it is killed.
            if (Console.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite);
            host.Close();
        }
    }
}
