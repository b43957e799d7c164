/*
 * Test fixture that runs the example web application as a real server. It copies example/ to a
 * fresh temp folder and adds the built assemblies to its bin folder. It then starts the folder's
 * run script on a free loopback port and waits until Default.aspx answers 200. Tests send blocking
 * GET requests through one HttpClient bound to that port, and Dispose stops the process and
 * deletes the copy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;

namespace AssetsOptimizer.Tests
{
    // Serves a copy of example/ through its own run script, with the built assemblies in its bin/.
    public class ExampleSite : IDisposable
    {
        private readonly Process server;
        private readonly HttpClient client = new HttpClient();

        public ExampleSite()
        {
            // Five levels up from the test output folder is taken as the repository root that
            // holds example/.
            string repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            Root = Path.Combine(Path.GetTempPath(), "ao-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(repo, "example"), Root);
            Directory.CreateDirectory(Path.Combine(Root, "bin"));
            foreach (string dll in new[] { "AssetsOptimizer.dll", "Yahoo.Yui.Compressor.dll", "NUglify.dll" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dll), Path.Combine(Root, "bin", dll));
            }

            // Binding to port 0 lets the OS pick a free port; the listener is stopped at once so
            // the server can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            client.BaseAddress = new Uri("http://127.0.0.1:" + port);
            server = Process.Start(new ProcessStartInfo("bash", Path.Combine(Root, "run") + " " + port) { UseShellExecute = false });
            // Polls up to 120 times at 500 ms, about one minute, ignoring connection errors while
            // the server is still starting.
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    if (Get("/Default.aspx").StatusCode == HttpStatusCode.OK)
                    {
                        return;
                    }
                }
                catch (HttpRequestException)
                {
                }

                Thread.Sleep(500);
            }

            // Stops the process and removes the copy before throwing, so a failed start leaves
            // nothing running.
            Dispose();
            throw new InvalidOperationException("The example site did not start");
        }

        public string Root { get; private set; }

        public HttpResponseMessage Get(string path, string acceptEncoding = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, path);
            // With no header the server is not asked to compress, which GetText relies on for
            // plain text.
            if (acceptEncoding != null)
            {
                request.Headers.Add("Accept-Encoding", acceptEncoding);
            }

            return client.SendAsync(request).Result;
        }

        public string GetText(string path)
        {
            return Get(path).Content.ReadAsStringAsync().Result;
        }

        public void Dispose()
        {
            // Sends SIGTERM through kill, then waits up to ten seconds for the exit before
            // deleting the folder.
            Process.Start("kill", "-TERM " + server.Id).WaitForExit();
            server.WaitForExit(10000);
            Directory.Delete(Root, true);
        }

        private static void Copy(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            }

            foreach (string directory in Directory.GetDirectories(source))
            {
                // The example's own bin is skipped so copying the fresh assemblies never meets
                // existing files.
                if (Path.GetFileName(directory) != "bin")
                {
                    Copy(directory, Path.Combine(target, Path.GetFileName(directory)));
                }
            }
        }
    }
}
