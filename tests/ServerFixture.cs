using System;
using System.IO;
using MilaNix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AldaVio.Tests
{
    // The server stand-in, in-process on a free loopback port, with HdxURL pointed at it as
    // Setup points it.
    public class ServerFixture : IDisposable
    {
        public const string IrisPassword = "iris-secret";
        public readonly string Repository = Path.Combine(Path.GetTempPath(), "milanix-" + Guid.NewGuid().ToString("N"));
        private readonly MilaNixServer _server;

        public ServerFixture()
        {
            int port = MilaNixServer.FreePort();
            _server = new MilaNixServer(port, IrisPassword, Repository);
            _server.Start();
            HdxConnectionParams.HdxURL = "http://127.0.0.1:" + port + "/esq";
            HdxConnectionParams.HdxSiteID = "527407651";
            HdxConnectionParams.HdxProfileId = "bob";
        }

        // A file of the given name in a folder of its own, with known bytes and last write time
        public string MakeFile(string name, DateTime lastWriteUtc)
        {
            string folder = Path.Combine(Repository + "-files", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            File.WriteAllBytes(path, new byte[] { 0x50, 0x4b, 3, 4, 0, 0xff, 13, 10 });
            File.SetLastWriteTimeUtc(path, lastWriteUtc);
            return path;
        }

        public void Dispose()
        {
            _server.Stop();
            Directory.Delete(Repository, true);
            Directory.Delete(Repository + "-files", true);
        }
    }
}
