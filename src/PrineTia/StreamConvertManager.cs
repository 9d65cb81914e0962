/*
 * Keeps a process-wide stack of reusable ObjectBytesStreamConvert buffers, filled once when the
 * type is first used. TakeStreamConvert pops one under a lock, and Recover clears one and pushes
 * it back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrineTia
{
    /// <summary>
    /// 对象-字节流管理工具
    /// </summary>
    public class StreamConvertManager
    {
        /// <summary>
        /// 单例
        /// </summary>
        private static StreamConvertManager instance;

        /// <summary>
        /// 池子
        /// </summary>
        private static Stack<IStreamConvert> _streamPool;

        /// <summary>
        /// 默认池子容量
        /// </summary>
        public static int G_poolSize = 128;

        /// <summary>
        /// G_poolSize is read only here, so changing it later does not resize the pool.
        /// </summary>
        static StreamConvertManager()
        {
            _streamPool = new Stack<IStreamConvert>();
            for (int i = 0; i < G_poolSize; i++)
            {
                _streamPool.Push(new ObjectBytesStreamConvert());
            }
        }

        public StreamConvertManager()
        {

        }

        /// <summary>
        /// 获取单例
        /// </summary>
        /// <returns></returns>
        public static StreamConvertManager GetInstance()
        {
            // The pool is static, so every instance, including this singleton, shares one stack.
            if (instance == null)
            {
                instance = new StreamConvertManager();
            }

            return instance;
        }

        /// <summary>
        /// 获取流对象
        /// </summary>
        /// <returns></returns>
        public IStreamConvert TakeStreamConvert()
        {
            lock (_streamPool)
            {
                // An empty pool returns null rather than creating a buffer, and Split passes that
                // null on.
                if (_streamPool.Count > 0)
                {
                    return _streamPool.Pop();
                }
            }
            return null;
        }

        /// <summary>
        /// 回收
        /// </summary>
        /// <param name="convert"></param>
        public void Recover(IStreamConvert convert)
        {
            // Every recovered object is pushed with no upper bound or duplicate check, so one
            // recovered twice can be handed to two takers.
            if (convert != null)
            {
                convert.Clear();
                lock (_streamPool)
                {
                    _streamPool.Push(convert);
                }
            }
        }
    }
}
