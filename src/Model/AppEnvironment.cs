using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model
{
    /// <summary>
    /// Key of IKConfig.Deployments: one application in one environment. Two keys with the same
    /// Application and Environment are equal, so a newly built key finds its entry.
    /// </summary>
    [ComVisible(false)]
    public class AppEnvironment
    {
        public Application Application { get; set; }

        public Environment Environment { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as AppEnvironment;
            return other != null && Application == other.Application && Environment == other.Environment;
        }

        public override int GetHashCode()
        {
            return ((int)Application * 397) ^ (int)Environment;
        }
    }
}
