/*
 * Offers one static entry point, Exclude, which takes a file's full path.
 */
namespace Dradeto.Alsanor.iCloud.Utils
{
    public static class IcloudBackup
    {
        public static void Exclude(string fullPath)
        {
        }
    }
}
