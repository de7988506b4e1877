// Stand-in for the public WMS and WMTS map services that the tile sources ask, which can't be
// reached from here: capabilities, maps, legends and tiles of the layers in layers.txt.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Stubs
{
    public static class MapServer
    {
        private static readonly XNamespace Xlink = "http://www.w3.org/1999/xlink";
        private static readonly XNamespace Wmts = "http://www.opengis.net/wmts/1.0";
        private static readonly XNamespace Ows = "http://www.opengis.net/ows/1.1";

        private static readonly string[] Layers = new StreamReader(typeof(MapServer).Assembly.GetManifestResourceStream("layers.txt"))
            .ReadToEnd().Split('\n').Select(line => line.Trim()).Where(line => line.Length > 0).ToArray();

        /// <summary>
        /// Bounding box of every layer (around Sweden), x first, by the CRS codes that it supports.
        /// </summary>
        private static readonly Dictionary<string, double[]> Boxes = new Dictionary<string, double[]>
        {
            { "EPSG:3006", new double[] { 200000, 6100000, 1000000, 7700000 } },
            { "EPSG:3857", new double[] { 1100000, 7300000, 2700000, 11100000 } }
        };

        /// <summary>
        /// WMTS tile matrix sets: identifier, top left corner (x first) and metres per pixel at level 0.
        /// </summary>
        private static readonly Tuple<string, double, double, double>[] MatrixSets =
        {
            Tuple.Create("3006", -1200000.0, 8500000.0, 4096.0),
            Tuple.Create("3857", -20037508.3428, 20037508.3428, 156543.0339)
        };

        /// <summary>
        /// MapServer.exe [port]: serves on 127.0.0.1, port 8099 by default, until stopped.
        /// </summary>
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 8099;
            Start(port);
            Console.WriteLine("Serving http://127.0.0.1:" + port + "/ until stopped");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts serving in this process, on a background thread.
        /// </summary>
        public static void Start(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        try
                        {
                            Serve(context);
                        }
                        catch (Exception e)
                        {
                            Report(context.Response, e.Message);
                        }
                    });
                }
            }) { IsBackground = true }.Start();
        }

        private static void Serve(HttpListenerContext context)
        {
            var query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var raw = context.Request.RawUrl;
            foreach (var pair in raw.Substring(raw.IndexOf('?') + 1).Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2))
            {
                query[Uri.UnescapeDataString(pair[0])] = Uri.UnescapeDataString(pair[1]);
            }
            string Get(string key) => query.TryGetValue(key, out var value) ? value : "";

            var self = context.Request.Url.GetLeftPart(UriPartial.Path);
            var response = context.Response;
            var request = Get("REQUEST").ToUpperInvariant();
            switch (request)
            {
                case "GETCAPABILITIES":
                    // Any VERSION not starting with "1.3", a missing one included, gets 1.1.1
                    // here, whereas WMS version negotiation answers a request without a version in
                    // the highest version the server supports.
                    var capabilities = Get("SERVICE").ToUpperInvariant() == "WMTS"
                        ? WmtsCapabilities(context.Request.Url.GetLeftPart(UriPartial.Authority))
                        : WmsCapabilities(self, Get("VERSION").StartsWith("1.3"));
                    Send(response, "text/xml", Encoding.UTF8.GetBytes(capabilities.ToString()));
                    break;
                case "GETMAP":
                    var crs = query.ContainsKey("CRS") ? Get("CRS") : Get("SRS");
                    var missing = Get("LAYERS").Split(',').Where(layer => !Layers.Contains(layer)).ToList();
                    // GetMap ignores BBOX, STYLES and FORMAT: every map is the same PNG of the
                    // asked size, white or transparent, with a green border and a blue diagonal,
                    // whereas a WMS renders the layers for the requested box in the requested
                    // format.
                    if (missing.Count > 0) Report(response, "Layer not defined: " + string.Join(",", missing));
                    else if (!Boxes.ContainsKey(crs)) Report(response, "CRS not supported: " + crs);
                    else Send(response, "image/png", Png(int.Parse(Get("WIDTH")), int.Parse(Get("HEIGHT")), Get("TRANSPARENT").ToUpperInvariant() == "TRUE"));
                    break;
                case "GETLEGENDGRAPHIC":
                case "GETTILE":
                    // GetTile ignores TILEMATRIXSET, TILEMATRIX, TILEROW and TILECOL and gives
                    // every defined layer the same 256-pixel PNG, whereas a WMTS serves the tile
                    // at that position of that matrix.
                    var size = request == "GETTILE" ? 256 : 20;
                    response.StatusCode = Layers.Contains(Get("LAYER")) ? 200 : 404;
                    Send(response, "image/png", response.StatusCode == 404 ? new byte[0] : Png(size, size, false));
                    break;
                default:
                    Report(response, "Request not supported: " + Get("REQUEST"));
                    break;
            }
        }

        private static XElement WmsCapabilities(string self, bool version13)
        {
            XNamespace ns = version13 ? "http://www.opengis.net/wms" : "";
            var crs = version13 ? "CRS" : "SRS";
            XElement Element(string name, params object[] content) => new XElement(ns + name, content);
            XElement Resource(string href) => Element("OnlineResource", new XAttribute(Xlink + "href", href));
            // Codes and bounding boxes stand on the root layer only: the named layers inherit them.
            return Element((version13 ? "WMS_Capabilities" : "WMT_MS_Capabilities"),
                new XAttribute("version", version13 ? "1.3.0" : "1.1.1"),
                new XAttribute(XNamespace.Xmlns + "xlink", Xlink),
                Element("Service", Element("Name", "WMS"), Element("Title", "Stand-in map server")),
                Element("Capability",
                    Element("Request", Element("GetMap", Element("Format", "image/png"),
                        Element("DCPType", Element("HTTP", Element("Get", Resource(self)))))),
                    Element("Layer", Element("Title", "Layers"),
                        Boxes.Keys.Select(code => Element(crs, code)),
                        Boxes.Select(box => Element("BoundingBox", new XAttribute(crs, box.Key),
                            new XAttribute("minx", box.Value[0]), new XAttribute("miny", box.Value[1]),
                            new XAttribute("maxx", box.Value[2]), new XAttribute("maxy", box.Value[3]))),
                        Layers.Select(name => Element("Layer", Element("Name", name), Element("Title", name),
                            Element("Style", Element("Name", "default"), Element("Title", "default"),
                                Element("LegendURL", Element("Format", "image/png"),
                                    Resource(self + "?SERVICE=WMS&REQUEST=GetLegendGraphic&FORMAT=image/png&LAYER=" + Uri.EscapeDataString(name)))))))));
        }

        private static XElement WmtsElement(string name, params object[] content) => new XElement(Wmts + name, content);
        private static XElement OwsElement(string name, params object[] content) => new XElement(Ows + name, content);

        private static XElement WmtsCapabilities(string root)
        {
            return WmtsElement("Capabilities", new XAttribute("version", "1.0.0"), new XAttribute(XNamespace.Xmlns + "ows", Ows),
                WmtsElement("Contents",
                    WmtsElement("Layer", OwsElement("Title", "topowebb"), OwsElement("Identifier", "topowebb"),
                        WmtsElement("Style", new XAttribute("isDefault", "true"), OwsElement("Identifier", "default")),
                        WmtsElement("Format", "image/png"),
                        MatrixSets.Select(set => WmtsElement("TileMatrixSetLink", WmtsElement("TileMatrixSet", set.Item1))),
                        WmtsElement("ResourceURL", new XAttribute("format", "image/png"), new XAttribute("resourceType", "tile"),
                            new XAttribute("template", root + "/wmts?SERVICE=WMTS&REQUEST=GetTile&LAYER=topowebb&TILEMATRIXSET={TileMatrixSet}&TILEMATRIX={TileMatrix}&TILEROW={TileRow}&TILECOL={TileCol}"))),
                    MatrixSets.Select(set => WmtsElement("TileMatrixSet", OwsElement("Identifier", set.Item1),
                        OwsElement("SupportedCRS", "urn:ogc:def:crs:EPSG::" + set.Item1),
                        Enumerable.Range(0, 4).Select(level => WmtsElement("TileMatrix",
                            OwsElement("Identifier", level),
                            WmtsElement("ScaleDenominator", set.Item4 / (1 << level) / 0.00028),
                            WmtsElement("TopLeftCorner", string.Format(CultureInfo.InvariantCulture, "{0} {1}", set.Item2, set.Item3)),
                            WmtsElement("TileWidth", 256), WmtsElement("TileHeight", 256),
                            WmtsElement("MatrixWidth", 1 << level), WmtsElement("MatrixHeight", 1 << level)))))));
        }

        private static byte[] Png(int width, int height, bool transparent)
        {
            using (var bitmap = new Bitmap(width, height))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var png = new MemoryStream())
            {
                if (!transparent) graphics.Clear(Color.White);
                graphics.DrawRectangle(Pens.Green, 0, 0, width - 1, height - 1);
                graphics.DrawLine(Pens.Blue, 0, 0, width, height);
                bitmap.Save(png, ImageFormat.Png);
                return png.ToArray();
            }
        }

        private static void Report(HttpListenerResponse response, string message)
        {
            var report = new XElement("ServiceExceptionReport", new XAttribute("version", "1.3.0"), new XElement("ServiceException", message));
            Send(response, "text/xml", Encoding.UTF8.GetBytes(report.ToString()));
        }

        private static void Send(HttpListenerResponse response, string contentType, byte[] body)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
