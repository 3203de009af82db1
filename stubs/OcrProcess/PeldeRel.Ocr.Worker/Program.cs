// Stand-in for the OCR worker process: configures .NET Remoting from the server configuration
// file named as its argument (else its own .config file), publishes ProcessForOcr and waits until
// a client calls Quit.
using System;
using System.Runtime.Remoting;
using PeldeRel.Ocr;

namespace PeldeRel.Ocr.Worker
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var configFile = args.Length > 0 ? args[0] : AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            RemotingConfiguration.Configure(configFile, false);
            ProcessForOcr.QuitRequested.WaitOne();
            return 0;
        }
    }
}
