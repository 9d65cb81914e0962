/*
 * Frames and unframes messages for the socket layer. Split appends raw received bytes to a pooled
 * stream that the caller keeps between calls, cuts out complete frames made of a big-endian
 * length, code and message id followed by a body, and compacts any partial frame so the next call
 * can finish it. Pack stamps an outgoing body with a running message id, and Send hands the packed
 * bytes to the session held by Global. Encoder XORs a buffer with a key built once per run.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using LuaInterface;

namespace PrineTia
{
    /// <summary>
    /// 消息工具
    /// </summary>
    public static class MessageTool
    {
        /// <summary>
        /// 消息ID
        /// </summary>
        private static int _MID = 0;

        /// <summary>
        /// 加解密字节流
        /// </summary>
        private static readonly byte[] _encoderBytes = Encoding.ASCII.GetBytes("Digimon" + (int)DateTime.Now.Ticks + "Evolution");

        /// <summary>
        /// 加解密线路尝试
        /// </summary>
        /// <param name="bs"></param>
        /// <returns></returns>
        [NoToLua]
        public static byte[] Encoder(byte[] bs)
        {
            // Works in place on bs and returns the same array, so running it twice with the same
            // key restores the input. The key is built at type initialisation from fixed text plus
            // the current tick count, so it differs between runs and only data XORed in the same
            // run can be restored. The key repeats cyclically: with a key of length k, byte i of
            // bs uses key byte i mod k.
            if (!_encoderBytes.IsNullOrEmpty() && !bs.IsNullOrEmpty())
            {
                int index = 0;
                for (int i = 0; i < bs.Length; i++)
                {
                    bs[i] ^= _encoderBytes[index++];
                    if (index >= _encoderBytes.Length)
                        index = 0;
                }
            }

            return bs;
        }
        /// <summary>
        /// 分包
        /// </summary>
        [NoToLua]
        public static List<IMessage> Split(ref IStreamConvert stream, byte[] bytes)
        {
            List<IMessage> _ret = new List<IMessage>();
            if (stream == null)
            {
                // A null stream is replaced by one from the shared pool and written back through
                // ref. The caller must keep passing that same reference so a frame split across
                // reads is completed on a later call.
                stream = StreamConvertManager.GetInstance().TakeStreamConvert();
                if (stream != null)
                {
                    stream.Clear();
                    stream.Position = 0;
                }
            }

            // When the pool is exhausted the caller gets null, not an empty list.
            if (stream == null)
                return null;

            if (bytes != null && bytes.Length > 0)
            {
                int lp = 0;
                IMessage data = null;
                // New bytes go after any partial frame left by earlier calls, and reading restarts
                // at offset 0, where Pack left the unread bytes.
                stream.WriteBytes(bytes);
                stream.Position = lp;

                while (true)
                {
                    // lp marks the start of the current frame, including its length field, so an
                    // incomplete frame can be rewound.
                    lp = stream.Position;
                    //长度解析
                    if (stream.Length >= 12)
                    {
                        try
                        {
                            data = new Message();
                            if (data != null)
                            {
                                // Wire integers are big-endian: ReadInt decodes in host order and
                                // NetworkToHostOrder converts them. length counts code, id and
                                // body but not the length field itself, so it is compared with
                                // what remains after that field.
                                data.length = IPAddress.NetworkToHostOrder(stream.ReadInt());
                                // A length below the header size cannot be a frame, so the
                                // buffered data is dropped and the frames decoded so far are
                                // returned.
                                if (data.length < Message.C_HEAD_SIZE)
                                {
                                    Log.logger.Error("Invalid message length: " + data.length);
                                    stream.Clear();
                                    break;
                                }
                                if (data.length <= stream.Length)
                                {
                                    data.code = IPAddress.NetworkToHostOrder(stream.ReadInt());
                                    data.msgID = IPAddress.NetworkToHostOrder(stream.ReadInt());
                                    // The body is length minus the 8 bytes of code and id. For
                                    // example, length 20 gives a 12-byte body and a 24-byte frame
                                    // on the wire.
                                    data.body = stream.ReadBytes(data.length - 12 + 4);
                                    lp = stream.Position;
                                    _ret.Add(data);
                                    continue;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // After an exception the loop falls through to rewind and compact, so
                            // the frame start at lp is kept for the next call.
                            Log.logger.Exception(e);
                        }
                    }
                    // Reached with fewer than 12 unread bytes, or with a length larger than what
                    // has arrived. The stream rewinds to the frame start, and Pack moves that tail
                    // to offset 0.
                    stream.Position = lp;
                    stream.Pack();
                    break;
                }
            }
            return _ret;
        }

        /// <summary>
        /// 数据包包装
        /// </summary>
        /// <returns></returns>
        [LuaByteBuffer]
        public static IMessage Pack(int code, byte[] buffer)
        {
            // A null body is packed as an empty array.
            buffer = buffer == null ? new byte[0] : buffer;

            // msgID takes the current counter and then advances it, so the first message gets id
            // 0.
            Message msg = new Message()
            {
                code = code,
                msgID = _MID++,
                body = buffer
            };
            return msg;
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="buffer"></param>
        [LuaByteBuffer]
        public static void Send(int code, byte[] buffer)
        {
            IMessage message = Pack(code, buffer);
            // Pack returns a new message every time, so this check always passes.
            if (message != null)
                Global.__SessionSys__.Send(message.ToArray());
        }
    }
}
