// Stand-in for the settings of System.Net.ServicePointManager that Program.Main sets. Mono's own
// class throws NotImplementedException for EnableDnsRoundRobin, so within this program this class
// takes its place: every setting is handed on to the framework's class, except that one, which
// Mono does not have and which is only kept.
namespace System.Net
{
    internal static class ServicePointManager
    {
        private static readonly Type framework = typeof(WebRequest).Assembly.GetType("System.Net.ServicePointManager");

        private static void Set(string name, object value) => framework.GetProperty(name).SetValue(null, value);

        public static bool UseNagleAlgorithm { set => Set(nameof(UseNagleAlgorithm), value); }

        public static int DefaultConnectionLimit { set => Set(nameof(DefaultConnectionLimit), value); }

        public static bool Expect100Continue { set => Set(nameof(Expect100Continue), value); }

        public static bool CheckCertificateRevocationList { set => Set(nameof(CheckCertificateRevocationList), value); }

        public static Security.RemoteCertificateValidationCallback ServerCertificateValidationCallback { set => Set(nameof(ServerCertificateValidationCallback), value); }

        public static bool EnableDnsRoundRobin { get; set; }

        public static int DnsRefreshTimeout { set => Set(nameof(DnsRefreshTimeout), value); }

        public static int MaxServicePoints { set => Set(nameof(MaxServicePoints), value); }

        public static int MaxServicePointIdleTime { set => Set(nameof(MaxServicePointIdleTime), value); }
    }
}
