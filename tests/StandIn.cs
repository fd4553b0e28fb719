using System;
using System.IO;
using System.Runtime.CompilerServices;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;

[assembly: Bravinex.eHealthPlatform.IK.Tests.RunFinalizersAfterEachTest]

namespace Bravinex.eHealthPlatform.IK.Tests
{
    /// <summary>
    /// Under Mono, VarnostnaShema's finalizer (Logout → ServicePoint.CloseConnectionGroup) waits
    /// for the thread pool, which no longer runs at process exit, until Mono's 40 s finalizer
    /// timeout. Collecting after each test runs those finalizers while the pool still works.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    class RunFinalizersAfterEachTest : Xunit.Sdk.BeforeAfterTestAttribute
    {
        public override void After(System.Reflection.MethodInfo methodUnderTest)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    /// <summary>
    /// Where the stand-ins of stubs/ listen (stubs/start.sh; ports from STANDINS_HTTPS_PORT and
    /// STANDINS_HTTP_PORT) and the certificates stubs/setup.sh made for the stand-in user.
    /// </summary>
    static class StandIn
    {
        public static readonly string HttpsPort = Environment.GetEnvironmentVariable("STANDINS_HTTPS_PORT") ?? "8443";
        public static readonly string HttpPort = Environment.GetEnvironmentVariable("STANDINS_HTTP_PORT") ?? "8080";

        public static string StsUrl => $"https://127.0.0.1:{HttpsPort}/VS.wsAuthToken/services/PicketLinkSTS12";
        public static string HttpUrl(string path) => $"http://127.0.0.1:{HttpPort}/{path}";

        static string Stubs => Path.Combine(Path.GetDirectoryName(SourceFile()), "..", "stubs");

        static string SourceFile([CallerFilePath] string path = null) => path;

        /// <summary>The stand-in user's certificate (in CurrentUser\My with its key), base64.</summary>
        public static string UserCertificate => File.ReadAllText(Path.Combine(Stubs, "out", "user.b64")).Trim();

        /// <summary>A certificate that is not in the user's store.</summary>
        public static string OtherCertificate => File.ReadAllText(Path.Combine(Stubs, "out", "other.b64")).Trim();

        /// <summary>An institution the stand-in user has a role for (IPPOWS_DELAVNICE).</summary>
        public static Institucija Institution => new Institucija { IdBPI = "10001" };

        /// <summary>Configuration XML that points the library at the stand-ins.</summary>
        public static string Konfiguracija(string stsQuery = "") =>
            "<Konfiguracija>" +
            $"<UrlVarnostnaShema>{StsUrl}{stsQuery}</UrlVarnostnaShema>" +
            $"<KonfiguracijaIH><UrlPoizvedbe>{HttpUrl("ihAdapter")}</UrlPoizvedbe></KonfiguracijaIH>" +
            $"<KonfiguracijaIPPO_Delavnice><UrlPoizvedbe>{HttpUrl("ippo/delavnice")}</UrlPoizvedbe></KonfiguracijaIPPO_Delavnice>" +
            $"<KonfiguracijaIHServices><UrlPoizvedbe>{HttpUrl("ihServices")}</UrlPoizvedbe></KonfiguracijaIHServices>" +
            $"<KonfiguracijaCPACS><UrlPoizvedbe>{HttpUrl("cpacs")}</UrlPoizvedbe></KonfiguracijaCPACS>" +
            "</Konfiguracija>";
    }
}
