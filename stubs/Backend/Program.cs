// Stand-in for the backend that the launcher starts (see README): it takes the newest App.config
// in the local application-data folder, which the launcher has just written, and appends the
// connection string found there to backend.log beside this program.
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace Backend
{
    internal static class Program
    {
        private static void Main()
        {
            string dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string config = Directory.EnumerateFiles(dataFolder, "App.config", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc)
                .First();

            var document = new XmlDocument();
            document.Load(config);
            string connectionString = document.SelectSingleNode("/AppConfig/item[key/string='ConnectionString']/value/string")!.InnerText;

            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "backend.log");
            File.AppendAllText(log, $"{DateTime.Now:s} started with {connectionString}{Environment.NewLine}");
        }
    }
}
