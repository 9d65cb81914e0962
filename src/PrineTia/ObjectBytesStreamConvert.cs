/*
 * Growable byte buffer used both to build and to parse binary data. Writes append at _count and
 * grow the backing array in 1024-byte blocks, while reads consume from _position; Length is the
 * unread span between the two. Each fixed-size read returns 0 and leaves the position unchanged
 * when too few bytes remain, and BitConverter lays values out in host byte order. Strings carry a
 * ushort byte-count prefix, and ReadObject and WriteObject pick a typed read or write from a
 * runtime Type. Pack discards consumed bytes so a partly read buffer can keep taking appends.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace PrineTia
{
    /// <summary>
    /// 对象-字节流转化流
    /// </summary>
    public class ObjectBytesStreamConvert : IStreamConvert, IDisposable
    {
        /// <summary>
        ///  流位置
        /// </summary>
        private int _position = 0;

        /// <summary>
        /// 字节流
        /// </summary>
        private byte[] _stream = null;

        /// <summary>
        /// Scratch array reassigned by reads and writes. ReadBytes and ToArray return a freshly
        /// allocated one, so an array already handed out is replaced by later calls, not
        /// overwritten.
        /// </summary>
        private byte[] _temps;

        /// <summary>
        /// 流总数
        /// </summary>
        private int _count = 0;
        /// <summary>
        /// 预留内存块大小
        /// </summary>
        int _size = 1024;

        /// <summary>
        /// 预留内存块数
        /// </summary>
        int _block = 1;

        /// <summary>
        /// Starts with one 1024-byte block; CheckSpace grows capacity in whole multiples of 1024.
        /// </summary>
        public ObjectBytesStreamConvert()
        {
            _stream = new byte[_size * _block];
        }

        /// <summary>
        /// The given bytes land at offset 0 with the read position at 0, so they can be read back
        /// at once. Null or empty input leaves the buffer empty.
        /// </summary>
        public ObjectBytesStreamConvert(byte[] bytes)
        {
            _stream = new byte[_size * _block];
            WriteBytes(bytes);
        }

        #region 属性

        /// <summary>
        /// 总数
        /// </summary>
        public long Count { get { return _count; } }

        /// <summary>
        /// 剩余长度
        /// </summary>
        public long Length { get { return Count - Position; } }

        /// <summary>
        /// 当前读取位置（写入总是追加到末尾，不移动此位置）
        /// </summary>
        public int Position { get { return _position; } set { _position = value; } }
        #endregion

        /// <summary>
        /// 剪裁流
        /// </summary>
        public void Pack()
        {
            // Copies the unread bytes out, resets both counters and appends the bytes back, so
            // reading resumes at offset 0. For example, Count 30 with Position 12 leaves 18 bytes
            // at offsets 0 to 17. Capacity is not reduced.
            byte[] bytes = ReadBytes((int)Length);
            this.Clear();
            this.WriteBytes(bytes);
        }

        /// <summary>
        /// 清理
        /// </summary>
        public bool Clear()
        {
            // Only the counters reset. The backing array keeps its size and old contents until
            // later writes overwrite them.
            _position = 0;
            _count = 0;
            return true;
        }

        public void Dispose()
        {
            // After Dispose the buffer is null, so any later read or write throws on lock of a
            // null reference. A second Dispose returns early.
            if (_stream == null) return;
            Clear();
            lock (_stream)
            {
                _stream = null;
                _temps = null;
            }
        }

        /// <summary>
        /// 转化为 byte[]
        /// </summary>
        /// <returns></returns>
        public byte[] ToArray()
        {
            // Copies from offset 0 up to Count, so bytes already read are included, not just the
            // unread span.
            this._temps = new byte[this.Count];
            lock (this._stream)
            {
                Array.Copy(this._stream, 0, this._temps, 0, this.Count);
            }

            return this._temps;
        }

        #region 读取流

        public char ReadChar()
        {
            char result = '\0';
            int len = 0;
            // Reads and writes lock on the current backing array.
            lock (_stream)
            {
                // With fewer than two unread bytes the result is '\0' and Position stays where it
                // was.
                if (Length >= 2)
                {
                    len = 2;
                    _temps = new byte[len];
                    Array.Copy(_stream, Position, _temps, 0, len);
                    Position += len;

                    result = BitConverter.ToChar(_temps, 0);
                    _temps = null;
                }
            }

            return result;
        }

        public int ReadInt()
        {
            int result = 0;
            lock (_stream)
            {
                // Needs 4 unread bytes, else it returns 0 without advancing. The value is decoded
                // in host byte order, which is why Split passes it through NetworkToHostOrder.
                if (Length >= 4)
                {
                    int len = 4;
                    _temps = new byte[len];
                    Array.Copy(_stream, Position, _temps, 0, len);
                    Position += len;
                    result = BitConverter.ToInt32(_temps, 0);
                    _temps = null;
                }
            }

            return result;
        }

        public uint ReadUInt()
        {
            uint result = 0;
            lock (_stream)
            {
                if (Length >= 4)
                {
                    uint len = 4;
                    _temps = new byte[len];
                    Array.Copy(_stream, Position, _temps, 0, len);
                    Position += (int)len;
                    result = BitConverter.ToUInt32(_temps, 0);
                    _temps = null;
                }
            }

            return result;
        }

        public short ReadShort()
        {
            short result = 0;
            lock (_stream)
            {
                if (Length >= 2)
                {
                    short len = 2;
                    _temps = new byte[len];
                    Array.Copy(_stream, Position, _temps, 0, len);
                    Position += len;
                    result = BitConverter.ToInt16(_temps, 0);
                    _temps = null;
                }
            }

            return result;
        }

        public ushort ReadUShort()
        {
            ushort result = 0;
            lock (_stream)
            {
                if (Length >= 2)
                {
                    ushort len = 2;
                    _temps = new byte[len];
                    Array.Copy(_stream, Position, _temps, 0, len);
                    Position += len;
                    result = BitConverter.ToUInt16(_temps, 0);
                    _temps = null;
                }
            }

            return result;
        }

        public ulong ReadULong()
        {
            ulong result = 0;
            lock (_stream)
            {
                // Eight unread bytes are required; otherwise the result is 0 and Position is
                // unchanged.
                if (Length >= 8)
                {
                    ulong len = 8;
                    _temps = new byte[len];
                    Array.Copy(_stream, Position, _temps, 0, (int)len);
                    Position += (int)len;
                    result = BitConverter.ToUInt64(_temps, 0);
                    _temps = null;
                }
            }

            return result;
        }
        public long ReadLong()
        {
            long result = 0;
            lock (_stream)
            {
                if (Length >= 8)
                {
                    long len = 8;
                    _temps = new byte[len];
                    Array.Copy(_stream, Position, _temps, 0, (int)len);
                    Position += (int)len;
                    result = BitConverter.ToInt64(_temps, 0);
                    _temps = null;
                }
            }

            return result;
        }

        public double ReadDouble()
        {
            double result = 0;
            lock (_stream)
            {
                if (Length >= 8)
                {
                    double len = 8;
                    _temps = new byte[(int)len];
                    Array.Copy(_stream, Position, _temps, 0, (int)len);
                    Position += (int)len;
                    result = BitConverter.ToDouble(_temps, 0);
                    _temps = null;
                }
            }

            return result;
        }

        public float ReadFloat()
        {
            float result = 0;
            lock (_stream)
            {
                if (Length >= 4)
                {
                    float len = 4;
                    _temps = new byte[(int)len];
                    Array.Copy(_stream, Position, _temps, 0, (int)len);
                    Position += (int)len;
                    result = BitConverter.ToSingle(_temps, 0);
                    _temps = null;
                }
            }

            return result;
        }

        public byte ReadByte()
        {
            byte result = 0;
            lock (_stream)
            {
                if (Length >= 1)
                {
                    // A single byte is taken straight from the array without a scratch copy.
                    result = _stream[Position];
                    Position++;
                }
            }

            return result;
        }


        public byte[] ReadBytes(int length)
        {
            // The result is allocated before the length check. A short buffer therefore yields
            // `length` zero bytes with Position unchanged, and a negative length throws during
            // allocation.
            _temps = new byte[length];
            lock (_stream)
            {
                if (Length >= length)
                {
                    Array.Copy(_stream, Position, _temps, 0, length);
                    Position += length;
                }
            }

            return _temps;
        }

        public string ReadUnicodeString()
        {
            // Reads a ushort byte count, then that many UTF-8 bytes. If the prefix itself is
            // missing the count is 0 and the result is an empty string.
            ushort len = ReadUShort();
            _temps = ReadBytes(len);
            return Encoding.UTF8.GetString(_temps, 0, _temps.Length);
        }

        public string ReadASCIIString()
        {
            // Same layout as ReadUnicodeString, decoded as ASCII.
            ushort len = ReadUShort();
            _temps = ReadBytes(len);
            return Encoding.ASCII.GetString(_temps, 0, _temps.Length);
        }

        /// <summary>
        /// 自动识别类型读取
        /// </summary>
        /// <returns></returns>
        public object ReadObject(object obj, Type objType = null)
        {
            // Needs a value or a type; with only a type, the value is read as that type. A type
            // not listed below consumes nothing and returns obj unchanged.
            if (obj == null && objType == null) return null;
            objType = objType != null ? objType : obj.GetType();

            if (objType == typeof(int))
            {
                obj = ReadInt();
            }
            else if (objType == typeof(char))
            {
                obj = ReadChar();
            }
            else if (objType == typeof(uint))
            {
                obj = ReadUInt();
            }
            else if (objType == typeof(short))
            {
                obj = ReadShort();
            }
            else if (objType == typeof(ushort))
            {
                obj = ReadUShort();
            }
            else if (objType == typeof(long))
            {
                obj = ReadLong();
            }
            else if (objType == typeof(ulong))
            {
                obj = ReadULong();
            }
            else if (objType == typeof(double))
            {
                obj = ReadDouble();
            }
            else if (objType == typeof(float))
            {
                obj = ReadFloat();
            }
            else if (objType == typeof(byte))
            {
                obj = ReadByte();
            }
            else if (objType == typeof(string))
            {
                obj = ReadUnicodeString();
            }
            else if (objType == typeof(DateTime))
            {
                // DateTime travels as text and is parsed with the round-trip style, matching the
                // "o" format that WriteObject writes.
                obj = DateTime.Parse(ReadUnicodeString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
            return obj;
        }
        #endregion

        #region 写入流

        /// <summary>
        /// 检查预留空间是否满足
        /// </summary>
        private void CheckSpace(int len)
        {
            // Capacity is rounded up to whole 1024-byte blocks. For example, _count 1000 plus len
            // 100 gives size 1100, which is 1 block plus a remainder, so 2 blocks and a 2048-byte
            // array. The array only grows, the old contents are copied in full, and bytes before
            // Position stay until Pack.
            int size = _count + len;
            if (size > _stream.Length)
            {
                _block = size / _size;
                if (size % _size != 0)
                { _block++; }

                byte[] old = _stream;
                _stream = new byte[_size * _block];
                Array.Copy(old, _stream, old.Length);
            }
        }

        public void WriteChar(char value)
        {
            int len = 2;
            CheckSpace(len);
            _temps = BitConverter.GetBytes(value);
            lock (this._stream)
            {
                Array.Copy(_temps, 0, this._stream, _count, len);
                _count += len;
            }
            _temps = null;
        }

        public void WriteInt(int value)
        {
            int len = 4;
            CheckSpace(len);
            _temps = BitConverter.GetBytes(value);
            lock (this._stream)
            {
                // Writes always go at _count, the end of the data, whatever Position is.
                Array.Copy(_temps, 0, this._stream, _count, len);
                _count += len;
            }
            _temps = null;
        }

        public void WriteUint(uint value)
        {
            int len = 4;
            CheckSpace(len);
            _temps = BitConverter.GetBytes(value);
            lock (this._stream)
            {
                Array.Copy(_temps, 0, this._stream, _count, len);
                _count += len;
            }
            _temps = null;
        }

        public void WriteShort(short value)
        {
            int len = 2;
            CheckSpace(len);
            _temps = BitConverter.GetBytes(value);
            lock (this._stream)
            {
                Array.Copy(_temps, 0, this._stream, _count, len);
                _count += len;
            }
            _temps = null;
        }

        public void WriteUShort(ushort value)
        {
            int len = 2;
            CheckSpace(len);
            _temps = BitConverter.GetBytes(value);
            lock (this._stream)
            {
                Array.Copy(_temps, 0, this._stream, _count, len);
                _count += len;
            }
            _temps = null;
        }

        public void WriteLong(long value)
        {
            int len = 8;
            CheckSpace(len);
            _temps = BitConverter.GetBytes(value);
            lock (this._stream)
            {
                Array.Copy(_temps, 0, this._stream, _count, len);
                _count += len;
            }
            _temps = null;
        }

        public void WriteULong(ulong value)
        {
            int len = 8;
            CheckSpace(len);
            _temps = BitConverter.GetBytes(value);
            lock (this._stream)
            {
                Array.Copy(_temps, 0, this._stream, _count, len);
                _count += len;
            }
            _temps = null;
        }

        public void WriteDouble(double value)
        {
            int len = 8;
            CheckSpace(len);
            _temps = BitConverter.GetBytes(value);
            lock (this._stream)
            {
                Array.Copy(_temps, 0, this._stream, _count, len);
                _count += len;
            }
            _temps = null;
        }

        public void WriteFloat(float value)
        {
            int len = 4;
            CheckSpace(len);
            _temps = BitConverter.GetBytes(value);
            lock (this._stream)
            {
                Array.Copy(_temps, 0, this._stream, _count, len);
                _count += len;
            }
            _temps = null;
        }

        public void WriteByte(byte value)
        {
            int len = 1;
            CheckSpace(len);
            _temps = BitConverter.GetBytes((short)value);
            lock (this._stream)
            {
                // The byte is stored directly at the end of the data.
                this._stream[_count] = value;
                _count++;
            }
            _temps = null;
        }

        public void WriteBytes(byte[] value)
        {
            // Null or empty arrays are ignored and the buffer is left untouched.
            if (value == null || value.Length <= 0) return;
            int len = value.Length;
            CheckSpace(len);

            lock (this._stream)
            {
                Array.Copy(value, 0, this._stream, _count, len);
                _count += len;
            }

            _temps = null;
        }

        public void WriteUnicodeString(string value)
        {
            // A null string is written as an empty one: prefix 0 and no bytes.
            if (value == null) value = string.Empty;
            _temps = Encoding.UTF8.GetBytes(value);
            // The prefix is the UTF-8 byte count, not the character count. For example, "é" is
            // written as prefix 2 followed by two bytes.
            int dynamicLen = _temps.Length;
            // Reserves room only for the body; WriteUShort and WriteBytes each check space again
            // for their own bytes.
            CheckSpace(dynamicLen);

            WriteUShort((ushort)dynamicLen);
            _temps = Encoding.UTF8.GetBytes(value);
            WriteBytes(_temps);
            _temps = null;
        }

        public void WriteASCIIString(string value)
        {
            if (value == null) value = string.Empty;
            // Encoding.ASCII writes each non-ASCII character as '?', one byte each, so the prefix
            // equals the character count.
            _temps = Encoding.ASCII.GetBytes(value);
            int dynamicLen = _temps.Length;
            CheckSpace(dynamicLen);

            WriteUShort((ushort)dynamicLen);

            _temps = Encoding.ASCII.GetBytes(value);
            WriteBytes(_temps);
            _temps = null;
        }

        public void WriteObject(object obj, Type objType = null)
        {
            // Nothing is written when both the value and the type are null.
            if (obj == null && objType == null) return;

            objType = objType != null ? objType : obj.GetType();
            // A null value with a value type is written as that type's default, for example 0 for
            // int. A null with type string becomes an empty string, and a null of any other
            // reference type writes nothing.
            obj = obj != null ? obj : (objType.IsValueType ? Activator.CreateInstance(objType) : null);
            // The casts below unbox, so obj must be exactly objType: a boxed long with objType int
            // throws InvalidCastException. A type not listed writes nothing.
            if (objType == typeof(int))
            {
                WriteInt((int)obj);
            }
            else if (objType == typeof(char))
            {
                WriteChar((char)obj);
            }
            else if (objType == typeof(uint))
            {
                WriteUint((uint)obj);
            }
            else if (objType == typeof(short))
            {
                WriteShort((short)obj);
            }
            else if (objType == typeof(ushort))
            {
                WriteUShort((ushort)obj);
            }
            else if (objType == typeof(long))
            {
                WriteLong((long)obj);
            }
            else if (objType == typeof(ulong))
            {
                WriteULong((ulong)obj);
            }
            else if (objType == typeof(double))
            {
                WriteDouble((double)obj);
            }
            else if (objType == typeof(float))
            {
                WriteFloat((float)obj);
            }
            else if (objType == typeof(byte))
            {
                WriteByte((byte)obj);
            }
            else if (objType == typeof(string))
            {
                WriteUnicodeString(obj?.ToString());
            }
            else if (objType == typeof(DateTime))
            {
                // Round-trip "o" text keeps the DateTimeKind, so ReadObject can restore it.
                WriteUnicodeString(((DateTime)obj).ToString("o", CultureInfo.InvariantCulture));
            }
        }
        #endregion
    }
}
