// Stand-in for the package server (see README): serves the files of a folder over HTTP to clients
// that send the right basic credentials, and answers 401 to all others.
// Usage: PackageServer.exe FOLDER URL USER PASSWORD
using System;
using System.IO;
using System.Net;
using System.Text;

namespace PackageServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string folder = Path.GetFullPath(args[0]);
            string credentials = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(args[2] + ":" + args[3]));

            var listener = new HttpListener();
            listener.Prefixes.Add(args[1]);
            listener.Start();
            Console.WriteLine("Serving " + folder + " on " + args[1]);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                HttpListenerResponse response = context.Response;
                string file = Path.Combine(folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/'));
                if (context.Request.Headers["Authorization"] != credentials)
                {
                    response.StatusCode = 401;
                    response.AddHeader("WWW-Authenticate", "Basic realm=\"packages\"");
                }
                else if (!File.Exists(file))
                {
                    response.StatusCode = 404;
                }
                else
                {
                    byte[] content = File.ReadAllBytes(file);
                    response.ContentLength64 = content.Length;
                    response.OutputStream.Write(content, 0, content.Length);
                }
                Console.WriteLine(response.StatusCode + " " + context.Request.Url.AbsolutePath);
                response.Close();
            }
        }
    }
}
