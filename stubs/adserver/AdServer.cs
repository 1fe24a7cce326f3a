// Stand-in for the house-ad server (not rebuilt): a tiny loopback HTTP server, used as the HTTP proxy, that answers the house-ad request, its banner and its click link.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class AdServer
{
	public const string StoreLink = "market://details?id=example.house.ad";
	public const string AdReply = "House ad-vg-http://ads.example/click.php?id=1-vg-http://ads.example/banner.png";

	const int MaxConnections = 8;
	const int MaxLineLength = 8192;
	const int MaxHeaderLines = 100;

	static readonly object gate = new object();
	static readonly SemaphoreSlim slots = new SemaphoreSlim(MaxConnections);
	static TcpListener listener;
	static int port;

	// Starts the server once; returns its port on 127.0.0.1.
	public static int Start ()
	{
		lock (gate)
		{
			if (listener != null) return port;
			listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			port = ((IPEndPoint)listener.LocalEndpoint).Port;
			TcpListener current = listener;
			Task.Run(() => AcceptLoop(current));
			return port;
		}
	}

	public static void Stop ()
	{
		lock (gate)
		{
			if (listener == null) return;
			listener.Stop();
			listener = null;
			port = 0;
		}
	}

	static async Task AcceptLoop (TcpListener current)
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = await current.AcceptTcpClientAsync();
			}
			catch (Exception)
			{
				return;
			}
			await slots.WaitAsync();
			_ = Task.Run(() => Serve(client));
		}
	}

	static void Serve (TcpClient client)
	{
		try
		{
			using (client)
			{
				client.ReceiveTimeout = 5000;
				client.SendTimeout = 5000;
				NetworkStream stream = client.GetStream();
				string requestLine = ReadLine(stream);
				if (requestLine == null) return;
				// Headers are read and ignored; the house-ad requests carry no body.
				for (int i = 0; i < MaxHeaderLines; i++)
				{
					string header = ReadLine(stream);
					if (string.IsNullOrEmpty(header)) break;
				}
				string[] parts = requestLine.Split(' ');
				string target = parts.Length > 1 ? parts[1] : "";
				Answer(stream, target);
			}
		}
		catch (Exception)
		{
		}
		finally
		{
			slots.Release();
		}
	}

	static void Answer (Stream stream, string target)
	{
		if (target.Contains("givelink=1")) Send(stream, "200 OK", "text/plain", Encoding.ASCII.GetBytes(StoreLink));
		else if (target.Contains("md.request.php")) Send(stream, "200 OK", "text/plain", Encoding.ASCII.GetBytes(AdReply));
		else if (target.Contains("banner.png")) Send(stream, "200 OK", "image/png", BlankPng());
		else Send(stream, "404 Not Found", "text/plain", Encoding.ASCII.GetBytes("not found"));
	}

	static void Send (Stream stream, string status, string contentType, byte[] body)
	{
		string head = "HTTP/1.1 " + status + "\r\nContent-Type: " + contentType + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
		byte[] headBytes = Encoding.ASCII.GetBytes(head);
		stream.Write(headBytes, 0, headBytes.Length);
		stream.Write(body, 0, body.Length);
		stream.Flush();
	}

	// One line up to CRLF (or LF); null when the connection ends first or the line is too long.
	static string ReadLine (Stream stream)
	{
		StringBuilder line = new StringBuilder();
		while (line.Length < MaxLineLength)
		{
			int b = stream.ReadByte();
			if (b < 0) return null;
			if (b == '\n') return line.ToString().TrimEnd('\r');
			line.Append((char)b);
		}
		return null;
	}

	// A 1x1 white PNG, built from its chunks.
	static byte[] BlankPng ()
	{
		MemoryStream png = new MemoryStream();
		png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
		// Width 1, height 1, 8-bit, colour type 2 (RGB), deflate, no filter, no interlace.
		WriteChunk(png, "IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 2, 0, 0, 0 });
		// One scanline: filter byte 0, then R G B, in a stored (uncompressed) zlib block.
		byte[] raw = { 0, 255, 255, 255 };
		MemoryStream zlib = new MemoryStream();
		zlib.WriteByte(0x78);
		zlib.WriteByte(0x01);
		zlib.WriteByte(1);
		zlib.WriteByte((byte)raw.Length);
		zlib.WriteByte(0);
		zlib.WriteByte((byte)~raw.Length);
		zlib.WriteByte(0xFF);
		zlib.Write(raw, 0, raw.Length);
		WriteBigEndian(zlib, Adler32(raw));
		WriteChunk(png, "IDAT", zlib.ToArray());
		WriteChunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void WriteChunk (Stream png, string type, byte[] data)
	{
		byte[] typeBytes = Encoding.ASCII.GetBytes(type);
		WriteBigEndian(png, (uint)data.Length);
		png.Write(typeBytes, 0, 4);
		png.Write(data, 0, data.Length);
		byte[] crcInput = new byte[4 + data.Length];
		Array.Copy(typeBytes, crcInput, 4);
		Array.Copy(data, 0, crcInput, 4, data.Length);
		WriteBigEndian(png, Crc32(crcInput));
	}

	static void WriteBigEndian (Stream stream, uint value)
	{
		stream.WriteByte((byte)(value >> 24));
		stream.WriteByte((byte)(value >> 16));
		stream.WriteByte((byte)(value >> 8));
		stream.WriteByte((byte)value);
	}

	static uint Crc32 (byte[] data)
	{
		uint crc = 0xFFFFFFFF;
		foreach (byte b in data)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++)
				crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
		}
		return ~crc;
	}

	static uint Adler32 (byte[] data)
	{
		uint a = 1, b = 0;
		foreach (byte d in data)
		{
			a = (a + d) % 65521;
			b = (b + a) % 65521;
		}
		return (b << 16) | a;
	}
}
