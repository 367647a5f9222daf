/*
 * Holds a read-only package name and version string as static fields.
 */
namespace Alsanor.SDK.Meta
{
    public static class Alsanor_iCloud_Utils
    {
        public static readonly string name = "Alsanor.iCloud.Utils";
        public static readonly string version = "0.0.2";
    }
}
