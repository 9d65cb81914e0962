/*
 * Tests the file loader and the config-table system through the Global singletons. The static
 * constructor reads World.Root and inits LoadSys once for the whole class, so the loader test
 * inits it again after calling Reset. Config files come from the Data/Config folder beside this
 * source file. The load test writes temporary files into World's streaming-assets and persistent
 * folders and deletes them afterwards.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using Xunit;

public class ConfigTests
{
    /// <summary>
    /// CallerFilePath is filled in by the compiler with this source file's path, so the data is
    /// read from the source tree and not from the build output.
    /// </summary>
    static string Data(string name, [CallerFilePath] string src = "")
    {
        return Path.Combine(Path.GetDirectoryName(src), "Data", "Config", name);
    }

    static ConfigTests()
    {
        // World.Root is read only for its side effect, before LoadSys is inited.
        var _ = World.Root;
        ((IRelease)Global.__LoadSys__).Init();
    }

    [Fact]
    public void LoadSys_reads_device_storage_then_streaming_assets_and_reports_errors()
    {
        var load = Global.__LoadSys__;
        Directory.CreateDirectory(Path.Combine(World.StreamingAssets, "loadtest"));
        Directory.CreateDirectory(Path.Combine(World.Persistent, "loadtest"));
        // a.txt exists only in streaming assets, while b.txt exists in both places with different
        // text, which shows which source wins.
        File.WriteAllText(Path.Combine(World.StreamingAssets, "loadtest/a.txt"), "pack");
        File.WriteAllText(Path.Combine(World.StreamingAssets, "loadtest/b.txt"), "pack");
        File.WriteAllText(Path.Combine(World.Persistent, "loadtest/b.txt"), "device!");
        try
        {
            var a = load.Load("loadtest/a.txt");
            Assert.Null(a.error);
            Assert.Equal("pack", Encoding.UTF8.GetString(a.data));
            // length is a byte count: "pack" is 4 UTF-8 bytes.
            Assert.Equal(4u, a.length);
            Assert.Equal(1f, a.progress);
            // The device copy of b.txt shadows the packed one.
            Assert.Equal("device!", Encoding.UTF8.GetString(load.Load("loadtest/b.txt").data));

            var missing = load.Load("loadtest/none.txt");
            Assert.NotNull(missing.error);
            Assert.Null(missing.data);
            // A failed load still echoes the requested path, with data null.
            Assert.Equal("loadtest/none.txt", missing.path);

            ILoadData async = null;
            load.LoadAsync("loadtest/b.txt", d => async = d);
            // async is read right after the call, so the test expects the callback to have run
            // before LoadAsync returns.
            Assert.Equal("device!", Encoding.UTF8.GetString(async.data));

            // Reset drops the handlers (coded errors come back); starting again registers them.
            ((IRelease)load).Reset();
            // These exact texts are the coded errors for a missing sync handler and a missing
            // async handler.
            Assert.Equal("没有设置同步加载函数", load.Load("loadtest/a.txt").error);
            load.LoadAsync("loadtest/a.txt", d => async = d);
            Assert.Equal("没有设置异步加载函数", async.error);
        }
        finally
        {
            ((IRelease)load).Init();
            // LoadSys was inited again just above, so later tests get working handlers; the
            // temporary folders are removed next.
            Directory.Delete(Path.Combine(World.StreamingAssets, "loadtest"), true);
            Directory.Delete(Path.Combine(World.Persistent, "loadtest"), true);
        }
    }

    [Fact]
    public void ConfigSys_loads_tables_once_after_missing_and_broken_files()
    {
        var errors = new List<string>();
        // Collects only error-level messages; their text is searched below for the exception name.
        Application.LogCallback onLog = (c, s, t) => { if (t == LogType.Error) errors.Add(c); };
        Application.logMessageReceived += onLog;
        try
        {
            // Not loaded: every lookup is empty.
            Assert.Null(StaticConfig.Get(1));
            // Before any load, lookups by id, by predicate, by a null predicate and by config id
            // all give null.
            Assert.Null(StaticConfig.Get(c => true));
            Assert.Null(StaticConfig.Gets(null));
            Assert.Null(Global.__ConfigSys__.GetConfigs(StaticConfig.CID));

            int missing = 0, broken = 0, good = 0, again = 0;
            // A missing file still calls back once and loads nothing.
            Global.__ConfigSys__.Load(Data("none.json"), () => missing++);
            Assert.Equal(1, missing);
            Global.__ConfigSys__.Load(Data("broken.json"), () => broken++);
            Assert.Equal(1, broken);
            // A malformed file is reported in the error log with a FormatException and still calls
            // back, leaving the table unloaded.
            Assert.Contains(errors, e => e.Contains("FormatException"));
            Assert.Null(StaticConfig.Get(1));

            Global.__ConfigSys__.Load(Data("static.json"), () => good++);
            // Each callback ran exactly once, so the earlier failed loads were not run again.
            Assert.Equal(new[] { 1, 1, 1 }, new[] { missing, broken, good });
            Assert.Equal("one", StaticConfig.Get(1)["name"]);
            // JSON numbers come back as boxed double, so value must be cast to double; only id 2
            // has a value above 10.
            Assert.Equal(2, StaticConfig.Get(c => (double)c["value"] > 10).id);
            Assert.Equal(new[] { 1, 2 }, StaticConfig.Gets(c => true).ConvertAll(c => c.id).ToArray());
            // StaticConfig and ConfigSys return the same object for an id, not a copy.
            Assert.Same(StaticConfig.Get(2), Global.__ConfigSys__.GetConfig(StaticConfig.CID, 2));
            Assert.Equal(2, Global.__ConfigSys__.GetConfigs(StaticConfig.CID, c => c["name"] != null).Count);
            Assert.Null(StaticConfig.Get(3));

            // Loaded once: a later load only calls back.
            Global.__ConfigSys__.Load(Data("broken.json"), () => again++);
            // With the table already loaded, even the broken file is not read again: only the
            // callback runs, and the data from static.json stays.
            Assert.Equal(1, again);
            Assert.Equal("one", StaticConfig.Get(1)["name"]);
        }
        finally
        {
            // The handler is removed so that later tests' errors are not collected.
            Application.logMessageReceived -= onLog;
        }
    }
}
