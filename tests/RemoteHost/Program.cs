// A host program of the remote-work test (RemoteWorkTests), one process per side, which prints its
// answer and then runs until the test ends it. "user KONFIGURACIJA CERTIFICATE": the user's computer
// signs in to IH (and so answers the remote session). "remote KONFIGURACIJA": a remote session asks
// IH for its login status. "query KONFIGURACIJA": a remote session queries IH's documents.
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
        Console.WriteLine(args[0] == "user"
            ? ih.Login(args[2], S35VirCertifikata.WindowsStore, new Institucija { IdBPI = "10001" }).Status.ToString()
            : args[0] == "query"
            ? SerializationHelper.Serialize(ih.QueryDocuments(null, null, null, 0))
            : SerializationHelper.Serialize(ih.VrniStatusPrijave()));
        Console.ReadLine();
    }
}
