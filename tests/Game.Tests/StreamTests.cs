/*
 * Checks that ObjectBytesStreamConvert appends writes after the data already written, even when
 * some of it has been read. Null values read back as typed defaults, and a DateTime keeps its
 * Kind.
 */
using System;
using PrineTia;
using Xunit;

public class StreamTests
{
    [Fact]
    public void Stream_appends_after_a_partial_read_and_round_trips_objects()
    {
        var stream = new ObjectBytesStreamConvert();
        stream.WriteInt(1);
        stream.WriteInt(2);
        stream.Position = 0;
        Assert.Equal(1, stream.ReadInt());
        // This 3 goes after the unread 2 rather than at the read position. Once all three are
        // read, Length is 0.
        stream.WriteInt(3);
        Assert.Equal(2, stream.ReadInt());
        Assert.Equal(3, stream.ReadInt());
        Assert.Equal(0, stream.Length);

        var time = new DateTime(2024, 5, 6, 7, 8, 9, 123, DateTimeKind.Utc);
        // A null long reads back as 0 and a null string as "", not as null.
        stream.WriteObject(null, typeof(long));
        stream.WriteObject(null, typeof(string));
        stream.WriteObject(time);
        Assert.Equal(0L, stream.ReadObject(null, typeof(long)));
        Assert.Equal("", stream.ReadObject(null, typeof(string)));
        var read = (DateTime)stream.ReadObject(null, typeof(DateTime));
        Assert.Equal(time, read);
        Assert.Equal(DateTimeKind.Utc, read.Kind);
    }
}
