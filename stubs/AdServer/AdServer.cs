// Ad server stand-in: on loopback, answers the banner request with "LINK|image url" and that image with a blank PNG.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public static class AdServer
{
	// PORT LINK
	public static void Main(string[] args)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
		listener.Start();
		Serve(listener, args[1]);
	}

	public static void Serve(TcpListener listener, string link)
	{
		byte[] png = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "banner.png"));
		while (true)
		{
			using (TcpClient client = listener.AcceptTcpClient())
			using (NetworkStream stream = client.GetStream())
			{
				StreamReader reader = new StreamReader(stream);
				string target = reader.ReadLine().Split(' ')[1];
				while (reader.ReadLine() != "") { }
				// a proxy request names the whole URL
				string path = new Uri(new Uri("http://banner.example"), target).AbsolutePath;
				Console.WriteLine("AdServer " + path);
				byte[] body = path == "/GMS/Common/banner.php" ? Encoding.UTF8.GetBytes(link + "|http://banner.example/banner.png") : path == "/banner.png" ? png : new byte[0];
				string status = body.Length > 0 ? "200 OK" : "404 Not Found";
				stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
				stream.Write(body);
			}
		}
	}
}
