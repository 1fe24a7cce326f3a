// Stand-in for the house-ad server (not rebuilt): a tiny loopback HTTP server, used as the HTTP proxy, that answers the house-ad request, its banner and its click link.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class AdServer
{
	public const string StoreLink = "market://details?id=example.house.ad";
	// houseadnew splits the reply on "-vg-": the text, the click link, the image address.
	const string AdReply = "House ad-vg-http://ads.example/click.php?id=1-vg-http://ads.example/banner.png";
	// The banner: a blank 1x1 PNG placeholder.
	static readonly byte[] Banner = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");

	static TcpListener listener;

	// Starts the server once; returns its port on 127.0.0.1.
	public static int Start ()
	{
		lock (Banner)
		{
			if (listener == null)
			{
				listener = new TcpListener(IPAddress.Loopback, 0);
				listener.Start();
				new Thread(Accept) { IsBackground = true }.Start(listener);
			}
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}
	}

	public static void Stop ()
	{
		lock (Banner)
		{
			if (listener != null) listener.Stop();
			listener = null;
		}
	}

	static void Accept (object server)
	{
		try
		{
			while (true) new Thread(Serve) { IsBackground = true }.Start(((TcpListener)server).AcceptTcpClient());
		}
		catch (SocketException) { }
		catch (ObjectDisposedException) { }
	}

	// One request a connection: the request line (with the absolute address a proxy is sent), then the headers.
	static void Serve (object connection)
	{
		using (TcpClient client = (TcpClient)connection)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string request = reader.ReadLine() ?? "";
				while (!string.IsNullOrEmpty(reader.ReadLine())) { }
				if (request.Contains("givelink=1")) Send(stream, "200 OK", Encoding.ASCII.GetBytes(StoreLink));
				else if (request.Contains("md.request.php")) Send(stream, "200 OK", Encoding.ASCII.GetBytes(AdReply));
				else if (request.Contains("banner.png")) Send(stream, "200 OK", Banner);
				else Send(stream, "404 Not Found", new byte[0]);
			}
			catch (IOException) { }
		}
	}

	static void Send (Stream stream, string status, byte[] body)
	{
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head, 0, head.Length);
		stream.Write(body, 0, body.Length);
	}
}
