using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Shared.Database;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>A test on its own database in the fresh data folder.</summary>
public abstract class DataTest : EngineTest
{
    class Runner : MonoBehaviour { }

    /// <summary>Runs the coroutine on the frame loop until it ends, for at most about five seconds.</summary>
    protected static void Play(IEnumerator routine)
    {
        var done = false;
        IEnumerator Wrap()
        {
            yield return routine;
            done = true;
        }
        Add<Runner>().StartCoroutine(Wrap());
        for (var i = 0; i < 500 && !done; i++)
        {
            Engine.Step();
            Thread.Sleep(10);
        }
        Assert.True(done);
    }

    /// <summary>Closes the database and gives what the close logged: nothing when it closed.</summary>
    protected static string Close()
    {
        var stdout = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { SQLiteHelper.Instance.Close(); }
        finally { Console.SetOut(stdout); }
        return log.ToString();
    }

    protected static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>
    /// A master server on this machine at its prefix + "master", answering each master by its name, zipped:
    /// the shipped data with the first word's text "SERVED", which master can change. The paths asked for go into paths.
    /// </summary>
    protected static HttpListener ServeMaster(List<string> paths, out System.Text.Json.Nodes.JsonNode master)
    {
        master = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Shared", "MasterData", "master.json")));
        master["Game"]["Word"]["Records"][0][2] = "SERVED";
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{FreePort()}/");
        listener.Start();
        var served = master;
        _ = Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                var name = context.Request.Url.Segments.Last();
                lock (paths) paths.Add(context.Request.Url.AbsolutePath);
                var zip = new MemoryStream();
                using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                using (var entry = archive.CreateEntry(name + ".json").Open())
                    entry.Write(Encoding.UTF8.GetBytes(served[name].ToJsonString()));
                context.Response.OutputStream.Write(zip.ToArray());
                context.Response.Close();
            }
        });
        return listener;
    }
}
