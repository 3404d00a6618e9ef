// Stand-in for the retired Bing API 2.2 SOAP service: an HttpListener on this machine that answers SOAP 1.1
// Search requests for the Image source with TalnoRix's own data contract, searching a folder of image files by
// their names and real pixel sizes, and serving those files. It prints one line for each search.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Serialization;
using TalnoRix.BingServices;

namespace BingService
{
    public sealed class BingStandIn : IDisposable
    {
        public const string DefaultPrefix = "http://localhost:5123/";

        private const string SearchNamespace = "http://schemas.microsoft.com/LiveSearch/2008/03/Search";

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        private static readonly XmlSerializer RequestSerializer = new XmlSerializer(typeof(SearchRequest), new XmlRootAttribute("SearchRequest") { Namespace = SearchNamespace });

        private static readonly XmlSerializer ResponseSerializer = new XmlSerializer(typeof(SearchResponse), new XmlRootAttribute("SearchResponse") { Namespace = SearchNamespace });

        private readonly HttpListener listener = new HttpListener();

        private readonly string prefix;

        private readonly string folder;

        /// <summary>File name and pixel size of each image, read when the service starts.</summary>
        private readonly List<(string Name, int Width, int Height)> catalogue;

        public BingStandIn(string prefix, string folder)
        {
            this.prefix = prefix;
            this.folder = folder;
            catalogue = Directory.GetFiles(folder).Select(f => Path.GetFileName(f)).OrderBy(n => n, StringComparer.Ordinal)
                .Select(n => { var size = PixelSize(File.ReadAllBytes(Path.Combine(folder, n))); return (n, size.Width, size.Height); }).ToList();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Task.Run(Serve);
        }

        public static void Main(string[] args)
        {
            using var service = new BingStandIn(args.Length > 0 ? args[0] : DefaultPrefix, args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "images"));
            Console.WriteLine("Bing stand-in on " + service.prefix + ", " + service.catalogue.Count + " images in " + service.folder);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Dispose() => listener.Close();

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                try
                {
                    if (context.Request.HttpMethod == "GET")
                        ServeImage(context);
                    else
                        Answer(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                    // A failure gives status 500 with an empty body, where a SOAP 1.1 service puts
                    // a Fault element in the envelope.
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private void ServeImage(HttpListenerContext context)
        {
            string path = Path.Combine(folder, Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath)));
            if (!File.Exists(path))
            {
                Console.WriteLine("image not found: " + context.Request.Url.AbsolutePath);
                context.Response.StatusCode = 404;
                return;
            }
            byte[] data = File.ReadAllBytes(path);
            context.Response.OutputStream.Write(data, 0, data.Length);
        }

        private void Answer(HttpListenerContext context)
        {
            XElement body = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
            // The AppId is only printed, never checked; the Bing service answered an unknown AppId
            // with an error.
            var request = (SearchRequest)RequestSerializer.Deserialize(body.CreateReader());
            ImageRequest image = request.Image ?? new ImageRequest();
            string[] filters = image.Filters ?? new string[0];
            string[] words = (request.Query ?? String.Empty).ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Only Strict removes anything, and only names containing "adult"; Moderate and Off
            // keep every image, unlike Bing, whose Moderate also filtered explicit images.
            List<string> page = catalogue
                .Where(i => words.All(w => i.Name.ToLowerInvariant().Contains(w)))
                .Where(i => !(request.AdultSpecified && request.Adult == AdultOption.Strict && i.Name.Contains("adult")))
                .Where(i => filters.All(f => Matches(i, f)))
                .Skip((int)(image.OffsetSpecified ? image.Offset : 0)).Take((int)(image.CountSpecified ? image.Count : 10))
                .Select(i => i.Name).ToList();
            Console.WriteLine("search appid={0} query=\"{1}\" adult={2} offset={3} count={4} filters=[{5}] -> {6} results",
                request.AppId, request.Query, request.AdultSpecified ? request.Adult.ToString() : "-", image.Offset, image.Count, String.Join(" ", filters), page.Count);

            // Each result carries only MediaUrl; Bing's image results also gave a title, pixel
            // size and thumbnail.
            var response = new SearchResponse { Image = new ImageResponse { Results = page.Select(n => new ImageResult { MediaUrl = prefix + "images/" + n }).ToArray() } };
            var result = new XDocument();
            using (var writer = result.CreateWriter())
                ResponseSerializer.Serialize(writer, response);
            byte[] data = Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XElement(Soap + "Body", result.Root)).ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(data, 0, data.Length);
        }

        /// <summary>A "Key:Value" image filter: sizes from the pixels, Color, Style and Face from words of the name.</summary>
        private static bool Matches((string Name, int Width, int Height) image, string filter)
        {
            string[] parts = filter.Split(':');
            string value = parts.Last();
            int longest = Math.Max(image.Width, image.Height);
            switch (parts[0] + ":" + (parts.Length > 2 ? parts[1] : String.Empty))
            {
                case "Size:Width": return image.Width == Int32.Parse(value);
                case "Size:Height": return image.Height == Int32.Parse(value);
                case "Size:": return value == "Small" ? longest < 200 : value == "Medium" ? longest >= 200 && longest < 600 : value == "Large" && longest >= 600;
                case "Aspect:": return value == "Square" ? image.Width == image.Height : value == "Wide" ? image.Width > image.Height : value == "Tall" && image.Height > image.Width;
                case "Color:":
                case "Style:":
                case "Face:": return image.Name.Split('-', '.').Contains(value.ToLowerInvariant());
                default: return false;
            }
        }

        /// <summary>Width and height from a PNG, GIF or JPEG header.</summary>
        private static (int Width, int Height) PixelSize(byte[] b)
        {
            if (b.Length > 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                return (b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
            if (b.Length > 10 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
                return (b[6] | b[7] << 8, b[8] | b[9] << 8);
            for (int i = 2; i + 8 < b.Length && b[i] == 0xFF; i += 2 + (b[i + 2] << 8 | b[i + 3]))
                if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xC3)
                    return (b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6]);
            return (0, 0);
        }
    }
}
