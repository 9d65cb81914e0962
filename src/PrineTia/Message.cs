// The project's own network message: IMessage / Message (one frame of the game protocol) and
// IStreamConvert, the byte stream that MessageTool.Split reads frames from.
using System;
using System.Net;

namespace PrineTia
{
    /// <summary>
    /// 网络消息
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// 长度字段之后的字节数（code + msgID + body = 8 + body长度）
        /// </summary>
        int length { get; set; }

        /// <summary>
        /// 协议号
        /// </summary>
        int code { get; set; }

        /// <summary>
        /// 消息序号
        /// </summary>
        int msgID { get; set; }

        /// <summary>
        /// 消息体
        /// </summary>
        byte[] body { get; set; }

        /// <summary>
        /// 转为发送字节流
        /// </summary>
        byte[] ToArray();
    }

    /// <summary>
    /// 网络消息。帧格式（网络字节序）：
    /// [length:int32][code:int32][msgID:int32][body:length-8 字节]，length 不含自身 4 字节。
    /// </summary>
    public class Message : IMessage
    {
        /// <summary>
        /// code 与 msgID 两个字段的字节数
        /// </summary>
        public const int C_HEAD_SIZE = 8;

        public int length { get; set; }

        public int code { get; set; }

        public int msgID { get; set; }

        public byte[] body { get; set; }

        /// <summary>
        /// 按帧格式打包；length 按当前 body 重新计算（空 body 记为 0 字节）
        /// </summary>
        public byte[] ToArray()
        {
            byte[] content = body != null ? body : new byte[0];
            length = C_HEAD_SIZE + content.Length;

            byte[] bytes = new byte[4 + length];
            WriteInt(bytes, 0, length);
            WriteInt(bytes, 4, code);
            WriteInt(bytes, 8, msgID);
            Array.Copy(content, 0, bytes, 12, content.Length);
            return bytes;
        }

        /// <summary>
        /// 以网络字节序写入（与 ReadInt + NetworkToHostOrder 对称）
        /// </summary>
        private static void WriteInt(byte[] bytes, int offset, int value)
        {
            byte[] temp = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value));
            Array.Copy(temp, 0, bytes, offset, 4);
        }
    }

    /// <summary>
    /// 对象-字节流转化接口
    /// </summary>
    public interface IStreamConvert
    {
        /// <summary>
        /// 剩余可读长度
        /// </summary>
        long Length { get; }

        /// <summary>
        /// 当前位置
        /// </summary>
        int Position { get; set; }

        /// <summary>
        /// 清理
        /// </summary>
        bool Clear();

        /// <summary>
        /// 剪裁流：丢弃已读部分
        /// </summary>
        void Pack();

        void WriteBytes(byte[] value);

        int ReadInt();

        byte[] ReadBytes(int length);
    }
}
