// A host program of the remote-work test (RemoteWorkTests), one process per side. "user KONFIGURACIJA
// CERTIFICATE": the user's computer signs in to IH, prints the answer's status and answers the remote
// session until the test ends it. "remote KONFIGURACIJA": a remote session prints IH's login status.
using System;
using Bravinex.eHealthPlatform.IK;
using Bravinex.eHealthPlatform.IK.Helpers;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;

static class Program
{
    static void Main(string[] args)
    {
        var ih = new IH();
        ih.Konfiguriraj(args[1]);
        if (args[0] == "user")
        {
            Console.WriteLine(ih.Login(args[2], S35VirCertifikata.WindowsStore, new Institucija { IdBPI = "10001" }).Status);
            Console.ReadLine();
        }
        else
        {
            Console.WriteLine(SerializationHelper.Serialize(ih.VrniStatusPrijave()));
            ih.Logout();
        }
    }
}
