// Stand-in for certutil.exe (a Windows program): "-importpfx -p <password> <file>" imports the PFX's
// certificate with its key into the machine's personal store (LocalMachine, My), as certutil does.
// Exit code 0 on success; otherwise the error goes to standard error with a non-zero code.
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

static class Program
{
    static int Main(string[] args)
    {
        try
        {
            if (args.Length != 4 || !args[0].Equals("-importpfx", StringComparison.OrdinalIgnoreCase) || args[1] != "-p")
                throw new ArgumentException("Expected: -importpfx -p <password> <file>");
            X509Certificate2 certificate = new X509Certificate2(args[3], args[2], X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            store.Add(certificate);
            // Mono's store keeps the certificate only: its key goes to the machine's key container
            // named after the certificate's hash, where the store finds it.
            RSA key = certificate.PrivateKey as RSA;
            if (key != null)
                new RSACryptoServiceProvider(new CspParameters { KeyContainerName = certificate.Thumbprint, Flags = CspProviderFlags.UseMachineKeyStore }) { PersistKeyInCsp = true }.ImportParameters(key.ExportParameters(true));
            store.Close();
            Console.WriteLine("Certificate \"" + certificate.Subject + "\" added to store.");
            Console.WriteLine("CertUtil: -importPFX command completed successfully.");
            return 0;
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine("CertUtil: -importPFX command FAILED: " + ex.Message);
            return 1;
        }
    }
}
