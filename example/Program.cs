/*
 * Runs every tile source factory against one map server and prints what each one gives. It first
 * points the public *_Url fields of the factory subclasses at the server given. It then checks the
 * WMS and WMTS capability connections. Last, it calls each Create method, fetches the level-zero
 * tile (0, 0) and prints its level count and tile size.
 */
using System;
using System.IO;
using System.Linq;
using BruTile;
using HeurekaTileSources;

namespace Example
{
    /// <summary>
    /// Example.exe [server [apiKey]]: every tile source, asked of the map server given.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = args.Length > 0 ? args[0] : "http://127.0.0.1:8099";
            var apiKey = args.Length > 1 ? args[1] : "key";
            var factories = typeof(HeurekaTileSourceFactory).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(HeurekaTileSourceFactory))).ToList();
            foreach (var field in factories.SelectMany(type => type.GetFields()).Where(field => field.Name.EndsWith("_Url")))
            {
                var url = (string)field.GetValue(null);
                // Keeps the path and query, which start at the first '/' after the scheme's '//',
                // so only scheme and host are swapped and "/wms?x=1" stays; a URL needs a '/'
                // after its host.
                field.SetValue(null, server + url.Substring(url.IndexOf('/', url.IndexOf("//") + 2)));
            }
            Console.WriteLine("WMS connection: " + HeurekaTileSourceFactory.VerifyConnection(LantmaterietWmsTileSourceFactory.Lmv_Ortofoto_TELDEVEX_GetCapabilties_Url));
            Console.WriteLine("WMTS connection: " + HeurekaTileSourceFactory.VerifyConnection(LantMaterietTopowebbWMTSTileSource.GetCapabilitiesUrl(apiKey)));

            foreach (var method in factories.SelectMany(type => type.GetMethods().Where(method => method.DeclaringType == type && method.Name.StartsWith("Create"))))
            {
                // A method named just Create is the topowebb source and takes the API key; every
                // other one is invoked with the default authority code as its one argument.
                var source = method.Name == "Create" ? LantMaterietTopowebbWMTSTileSource.Create(apiKey)
                    : (ITileSource)method.Invoke(null, new object[] { HeurekaTileSourceFactory.DefaultAuthorityCode });
                using (var bitmap = new TileBitmap(new MemoryStream(source.GetTile(new TileInfo { Index = new TileIndex(0, 0, "0") }))))
                {
                    Console.WriteLine($"{source.Name ?? method.Name}: {source.Schema.Resolutions.Count} levels, tile {bitmap.Bitmap.Width} x {bitmap.Bitmap.Height}");
                    if (source.Name == "topowebb") bitmap.Bitmap.Save("topowebb.png");
                }
            }
            // The cast throws if anything but an EmptyTileSource comes back for an unsupported
            // coordinate system.
            Console.WriteLine(((EmptyTileSource)LantmaterietWmsTileSourceFactory.CreateSverigekartan("EPSG:4326")).Message);
        }
    }
}
