/*
 * Wraps the capabilities version attribute as read, which is null when the attribute is absent.
 */
namespace BruTile.Wms
{
    public class WmsVersion
    {
        public WmsVersion(string versionString)
        {
            VersionString = versionString;
        }

        public string VersionString { get; }
    }
}
