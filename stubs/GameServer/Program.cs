// Stand-in for the game's TCP server: listens on the given address and port, reads whole frames
// in the layout of PrineTia.MessageTool (int32 length, int32 code, int32 message id, all in network
// byte order, then length - 8 bytes of body) and sends each frame back unchanged to its client.
// Usage: GameServer [address] [port]   (defaults 127.0.0.1 and 0 = a free port, shown in the
// "listening" line); Ctrl-C stops it.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

public static class Program
{
    /// <summary>Smallest length field: code and message id, empty body.</summary>
    private const int MIN_LENGTH = 8;

    /// <summary>Largest length field accepted; a bigger one closes the client.</summary>
    private const int MAX_LENGTH = 16 * 1024 * 1024;

    public static async Task<int> Main(string[] args)
    {
        IPAddress address = IPAddress.Loopback;
        int port = 0;
        if (args.Length > 0 && !IPAddress.TryParse(args[0], out address))
        {
            Console.Error.WriteLine("Invalid address: " + args[0]);
            return 1;
        }
        if (args.Length > 1 && (!int.TryParse(args[1], out port) || port < 0 || port > 65535))
        {
            Console.Error.WriteLine("Invalid port: " + args[1]);
            return 1;
        }

        CancellationTokenSource stop = new CancellationTokenSource();
        Console.CancelKeyPress += (sender, e) =>
        {
            e.Cancel = true;
            stop.Cancel();
        };

        TcpListener listener = new TcpListener(address, port);
        listener.Start();
        Console.WriteLine("GameServer listening on " + listener.LocalEndpoint);
        await Run(listener, stop.Token);
        return 0;
    }

    /// <summary>
    /// Serves a started listener until the token is cancelled, then stops it (tests run it in-process).
    /// </summary>
    public static async Task Run(TcpListener listener, CancellationToken token)
    {
        try
        {
            while (true)
            {
                TcpClient client = await listener.AcceptTcpClientAsync(token);
                _ = Serve(client, token);
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            listener.Stop();
        }
    }

    /// <summary>
    /// Echoes every complete frame of one client until it disconnects, sends a bad length or the
    /// server stops.
    /// </summary>
    private static async Task Serve(TcpClient client, CancellationToken token)
    {
        string name = client.Client.RemoteEndPoint.ToString();
        Console.WriteLine("Client connected: " + name);
        try
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                byte[] header = new byte[4];
                while (true)
                {
                    if (!await ReadFull(stream, header, 0, 4, token))
                        break;
                    int length = BinaryPrimitives.ReadInt32BigEndian(header);
                    if (length < MIN_LENGTH || length > MAX_LENGTH)
                    {
                        Console.Error.WriteLine("Client " + name + " sent invalid length " + length);
                        break;
                    }
                    byte[] frame = new byte[4 + length];
                    Buffer.BlockCopy(header, 0, frame, 0, 4);
                    if (!await ReadFull(stream, frame, 4, length, token))
                        break;
                    await stream.WriteAsync(frame, 0, frame.Length, token);
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (IOException)
        {
        }
        catch (SocketException)
        {
        }
    }

    /// <summary>
    /// Reads exactly count bytes; false when the peer closes the connection first.
    /// </summary>
    private static async Task<bool> ReadFull(NetworkStream stream, byte[] buffer, int offset, int count, CancellationToken token)
    {
        while (count > 0)
        {
            int n = await stream.ReadAsync(buffer, offset, count, token);
            if (n == 0)
                return false;
            offset += n;
            count -= n;
        }
        return true;
    }
}
