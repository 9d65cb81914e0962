/*
 * Sends synchronous and asynchronous loads through two static delegate slots, which the Register
 * methods replace rather than combine. OnInit installs LoadFile for both. The async slot simply
 * calls LoadFile at once and passes the result to the callback. With no handler set, before OnInit
 * or after Reset, callers get a LoadData carrying an error message. LoadData collects bytes in a
 * buffer that grows as chunks are appended.
 */
using System;
using System.IO;
using PrineTia;

/// <summary>
/// 加载管理类
/// </summary>
[Singleton]
[InjectFlag(isSingleton = true, key = typeof(ILoadSys))]
public class LoadSys : Instance<LoadSys>, ILoadSys, IRelease, IDisposable
{
  

    /// <summary>
    /// 默认同步加载方法
    /// </summary>
    private static event RAction<string, ILoadData> DE_LoadMethod;

    /// <summary>
    /// 默认异步加载方法
    /// </summary>
    private static event CAction<string, CAction<ILoadData>> DE_LoadAsyncMethod;

    public LoadSys()
    {
    }

    /// <summary>
    /// 同步加载资源数据
    /// </summary>
    /// <param name="path">加载路径</param>
    /// <returns>加载数据对象</returns>
    public ILoadData Load(string path)
    {
        ILoadData data = null;
        if (null != DE_LoadMethod)
            data = DE_LoadMethod(path);
        else
        {
            data = new LoadData(path);
            (data as LoadData).SetError("没有设置同步加载函数");
        }

        return data;
    }

    /// <summary>
    /// 异步加载资源数据
    /// </summary>
    /// <param name="path">加载路径</param>
    /// <param name="call">加载回调</param>
    public void LoadAsync(string path, CAction<ILoadData> call)
    {
        // With no handler and no callback, nothing happens.
        if (null != DE_LoadAsyncMethod)
            DE_LoadAsyncMethod(path, call);
        else if (null != call)
        {
            LoadData data = new LoadData(path);
            data.SetError("没有设置异步加载函数");
            call(data);
        }
    }

    protected override void OnUpdate(float deltaTime)
    {
    }

    /// <summary>
    /// 启动时注册默认加载程序
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        RegisterLoadHandler(LoadFile);
        // This default async handler runs synchronously, so the callback fires before LoadAsync
        // returns.
        RegisterLoadAsyncHandler((path, call) => { var data = LoadFile(path); if (null != call) call(data); });
    }

    /// <summary>
    /// 默认加载程序：先读设备存储(persistentDataPath)，再读包内(streamingAssetsPath)
    /// </summary>
    private static ILoadData LoadFile(string path)
    {
        LoadData data = new LoadData(path);
        try
        {
            string file = Path.Combine(UnityEngine.Application.persistentDataPath, path);
            // The streamingAssetsPath copy is read only when no file exists under
            // persistentDataPath.
            if (!File.Exists(file)) file = Path.Combine(UnityEngine.Application.streamingAssetsPath, path);
            data.AppendData(File.ReadAllBytes(file));
        }
        catch (Exception e) { data.SetError(e.Message); }
        // Progress is set to 1 whether or not the read succeeded.
        data.SetProgress(1);
        return data;
    }

    /// <summary>
    /// 注册异步加载程序句柄
    /// </summary>
    /// <param name="method">异步加载程序</param>
    public void RegisterLoadAsyncHandler(CAction<string, CAction<ILoadData>> method)
    {
        if (null != method)
        {
            // Replaces the previous handler. A null method is ignored and the old handler stays.
            DE_LoadAsyncMethod = method;
        }
    }

    /// <summary>
    /// 注册加载程序句柄, 注意不要直接调用，loadsys初始化时自动调用 可以在资源初启动时重设加载程序 
    /// </summary>
    /// <param name="method">加载程序</param>
    public void RegisterLoadHandler(RAction<string, ILoadData> method)
    {
        if (null != method)
        {
            DE_LoadMethod = method;
        }
    }

    public override void Reset()
    {
        DE_LoadMethod = null;
        DE_LoadAsyncMethod = null;
        base.Reset();
    }


    private class LoadData : ILoadData
    {
        public LoadData(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// 资源数据
        /// </summary>
        public byte[] data { get; protected set; }

        /// <summary>
        /// 加载错误信息
        /// </summary>
        public string error { get; protected set; }

        /// <summary>
        /// 资源路径
        /// </summary>
        public string path { get; protected set; }

        /// <summary>
        /// 资源加载进度
        /// </summary>
        public float progress { get; protected set; }

        /// <summary>
        /// 资源长度
        /// </summary>
        public uint length { get; protected set; }

        /// <summary>
        /// 流加载对象
        /// </summary>
        public Object obj { get; protected set; }

        /// <summary>
        /// Next write position in data.
        /// </summary>
        private uint offset = 0;

        public void SetLength(uint len)
        {
            byte[] newData = new byte[len];
            if (null != data && data.Length > 0)
            {
                // Copies the smaller of the old and new lengths, so shrinking truncates. The write
                // position then moves to the old length.
                Array.Copy(data, 0, newData, 0, len > this.length ? this.length : len);
            }

            offset = this.length;
            this.length = len;
            data = newData;
        }

        public void AppendData(byte[] data)
        {
            if (null == data) return;

            // Worked example: appending 10 bytes to an empty buffer sizes it to 10 and writes at
            // 0. Appending 4 more grows it to 14, keeps the first 10 bytes and writes at 10,
            // leaving offset at 14.
            if (length == 0)
            {
                SetLength((uint) data.Length);
            }
            else if ((length - offset) < data.Length)
            {
                SetLength((uint) (offset + data.Length));
            }

            Array.Copy(data, 0, this.data, offset, data.Length);
            offset += (uint) data.Length;
        }

        public void SetError(string error)
        {
            this.error = error;
        }

        public void SetProgress(float progress)
        {
            this.progress = progress;
        }

        /// <summary>
        /// 加载成功回调
        /// </summary>
        public event CAction<ILoadData> DE_Load;
    }
}
