/*
 * Holds a read-only package name and version string as static fields.
 */
namespace Alsanor.SDK.Meta
{
    public static class Alsanor_Tracking_Unity3D
    {
        public static readonly string name = "Alsanor.Tracking.Unity3D";
        public static readonly string version = "2.17.3";
    }
}
