/*
 * Runs the CheckUpdate game state end to end against a minimal HTTP/1.0 file server on the
 * loopback address. xUnit builds one instance per test. Each instance locates the Resources
 * folder, points the persistent asset-bundle path at a fresh folder, adds a disabled GameRoot to
 * host coroutines and starts the accept loop. Serve(table) then publishes a version table, sets
 * resUrl to the server and enters a new state. The tests pump frames with World.RunUntil, read the
 * loading panel's labels through Text and poll FSMUpdate for the next state, and Dispose stops the
 * server and puts back the globals the constructor and Serve changed.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>The CheckUpdate state against a static HTTP server (in-process, 127.0.0.1, OS-chosen port).</summary>
public class CheckUpdateTests : IDisposable
{
    /// <summary>
    /// The served tree is shared by all instances and left in place, while files gets a new GUID
    /// name per instance, so each test starts with an empty persistent folder.
    /// </summary>
    readonly string server = Path.Combine(World.Root, "update-server");
    readonly string files = Path.Combine(World.Root, "update-files-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Port 0 lets the OS pick a free port; the real one is read from LocalEndpoint after Start.
    /// </summary>
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly GameObject uiRoot = new GameObject("UI Root"), game = new GameObject("GameRoot");
    /// <summary>
    /// These globals are captured at construction so that Dispose can restore them.
    /// </summary>
    readonly string oldFiles = Global.AssetBundlePersistentPath, oldRes = Resources.root;
    readonly bool oldLua = Global.IsLocalLua, oldLocalRes = Global.IsLocalRes;
    FSMState state;

    public CheckUpdateTests()
    {
        var root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "Resources"))) root = Path.GetDirectoryName(root);
        Resources.root = Path.Combine(root, "Resources");
        Global.AssetBundlePersistentPath = files;
        // Coroutines run on GameRoot; kept disabled so that its Start does not begin the whole game.
        game.SetActive(false);
        game.AddComponent<GameRoot>().enabled = false;
        game.SetActive(true);
        // Creating the deepest folder also creates Test/Android/3, where the tests put version-3
        // files, and Test/Android, which holds the table.
        Directory.CreateDirectory(Path.Combine(server, "Test/Android/3/ui"));
        listener.Start();
        // Runs the parameterless async Serve on the thread pool; it keeps accepting until the
        // listener is stopped.
        Task.Run(Serve);
    }

    async Task Serve()
    {
        // Stopping the listener makes the pending accept throw; the catch below swallows that and
        // ends the loop.
        try
        {
            while (true)
            {
                using (var c = await listener.AcceptTcpClientAsync())
                using (var s = c.GetStream())
                {
                    // Only the request line is read, and its second token is the path, e.g. "GET
                    // /Test/Android/3/a.lykd HTTP/1.1" gives "/Test/Android/3/a.lykd"; headers are
                    // ignored.
                    var head = new StreamReader(s).ReadLine().Split(' ')[1];
                    // Leading slashes are trimmed and a doubled slash is collapsed, so
                    // "/Test/Android//3/a.lykd" still maps to server/Test/Android/3/a.lykd.
                    var f = Path.Combine(server, head.TrimStart('/').Replace("//", "/"));
                    var body = File.Exists(f) ? File.ReadAllBytes(f) : new byte[0];
                    // A missing file gets a 404 with an empty body; Content-Length and Connection:
                    // close mark where the body ends, and the using blocks close the connection
                    // after each response.
                    var h = Encoding.ASCII.GetBytes((File.Exists(f) ? "HTTP/1.0 200 OK" : "HTTP/1.0 404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    await s.WriteAsync(h, 0, h.Length);
                    await s.WriteAsync(body, 0, body.Length);
                }
            }
        }
        catch (Exception) { }
    }

    void Serve(string table, string url = null)
    {
        // Clearing VersionMgr's callbacks first means a second Serve in the same test starts
        // without the previous state's handlers.
        Release();
        File.WriteAllText(Path.Combine(server, "Test/Android/HotUpdateAbFileContent"), table);
        // Without an explicit url, resUrl points at the live listener's port.
        Config.Set("resUrl", url ?? "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        // Each call makes a fresh state through the container and enters it with no previous
        // state.
        state = CLR.__Creator__.Create<FSMState>(GameFSMState.CheckUpdate);
        state.Enter(null);
    }

    /// <summary>
    /// Paths are relative to the cloned loading panel under UI Root.
    /// </summary>
    string Text(string path) { return uiRoot.transform.Find("panel_ui_versionLoading(Clone)/" + path).GetComponent<UILabel>().text; }

    static void Release()
    {
        // VersionMgr.Instance is shared across tests, so these four callbacks are nulled both in
        // Serve and in Dispose.
        VersionMgr.Instance.UpdateDownFileBack = null;
        VersionMgr.Instance.UpdateVersionFinishBack = null;
        VersionMgr.Instance.UpdateVersionStateBack = null;
        VersionMgr.Instance.SetFileSize = null;
    }

    public void Dispose()
    {
        listener.Stop();
        Release();
        Config.Set("resUrl", null);
        Global.AssetBundlePersistentPath = oldFiles;
        Resources.root = oldRes;
        Global.IsLocalLua = oldLua;
        Global.IsLocalRes = oldLocalRes;
        UnityEngine.Object.DestroyImmediate(uiRoot);
        UnityEngine.Object.DestroyImmediate(game);
        // Only the per-test persistent folder is deleted; the served tree stays for the next test.
        if (Directory.Exists(files)) Directory.Delete(files, true);
    }

    [Fact]
    public void Update_downloads_the_listed_files_on_OK_writes_the_version_and_reaches_Init()
    {
        File.WriteAllText(Path.Combine(server, "Test/Android/3/a.lykd"), "A");
        File.WriteAllText(Path.Combine(server, "Test/Android/3/ui/b.lykd"), "B");
        // The table holds key=value lines: the version, a size text shown as-is, and entries that
        // map a name to a path under the version folder.
        var table = "version=3\nresSize=2 KB\na=a.lykd\nb=ui/b.lykd\n";
        Serve(table);
        // content2 shows the resSize value verbatim.
        Assert.True(World.RunUntil(() => Text("tips/content2") == "资源大小：2 KB"));
        Assert.True(uiRoot.transform.Find("panel_ui_versionLoading(Clone)/tips").gameObject.activeSelf);
        Assert.Equal("下载文件", Text("state"));
        // The test expects the progress label to read "1/2" before the download is confirmed.
        Assert.Equal("1/2", Text("progress"));
        // Pressing OK is simulated by sending OnClick to the button.
        UICamera.Notify(GameObject.Find("okBtn"), "OnClick", null);
        Assert.True(World.RunUntil(() => GameFSMState.Init.Equals(state.FSMUpdate())));
        Assert.Equal("A", File.ReadAllText(Path.Combine(files, "a.lykd")));
        Assert.Equal("B", File.ReadAllText(Path.Combine(files, "ui/b.lykd")));
        // After the download, the table is stored locally byte for byte.
        Assert.Equal(table, File.ReadAllText(Path.Combine(files, "HotUpdateAbFileContent")));
        // The loading panel must be gone once the state has finished.
        Assert.Equal(0, uiRoot.transform.childCount);

        // Up to date: nothing to download, straight on to Init.
        Serve(table);
        // No click happens here, so reaching Init shows that the state did not wait on the
        // confirmation panel.
        Assert.True(World.RunUntil(() => GameFSMState.Init.Equals(state.FSMUpdate())));
    }

    [Fact]
    public void Without_a_server_the_state_ends_in_error_after_the_retries()
    {
        // The URL is captured before Stop, because after Stop LocalEndpoint no longer gives the
        // bound port.
        var url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Serve("", url);
        // Connections are refused once the listener is stopped; the failure text comes only after
        // the retries, so the limit is raised to 30.
        Assert.True(World.RunUntil(() => Text("state") == "更新失败，请检查网络连接状态", 30));
        // A predicate that never holds turns RunUntil into a plain 0.5 wait, after which FSMUpdate
        // must still give no next state.
        World.RunUntil(() => false, 0.5);
        Assert.Null(state.FSMUpdate());
    }

    [Fact]
    public void Entries_outside_the_persistent_folder_are_refused_and_version_0_goes_to_the_app()
    {
        File.WriteAllText(Path.Combine(server, "Test/Android/3/a.lykd"), "A");
        File.WriteAllText(Path.Combine(server, "Test/Android/out.lykd"), "X");
        // The x entry climbs out of the version folder, so its target would lie outside the
        // persistent folder; only a is counted, hence "1/1".
        Serve("version=3\na=a.lykd\nx=../out.lykd\n");
        Assert.True(World.RunUntil(() => Text("progress") == "1/1"));
        UICamera.Notify(GameObject.Find("okBtn"), "OnClick", null);
        Assert.True(World.RunUntil(() => GameFSMState.Init.Equals(state.FSMUpdate())));
        Assert.True(File.Exists(Path.Combine(files, "a.lykd")));
        // files/../out.lykd is the parent of the per-test folder, where the refused entry would
        // have been written.
        Assert.False(File.Exists(Path.Combine(files, "../out.lykd")));

        // With version 0 and an openUrl, the state is expected to show its own state text and stop
        // there instead of downloading.
        Serve("version=0\nopenUrl=http://127.0.0.1/app\n");
        Assert.True(World.RunUntil(() => Text("state") == "重新下载包体"));
        World.RunUntil(() => false, 0.3);
        Assert.Null(state.FSMUpdate());
    }
}
