using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class AdTests
{
	// the ad stand-in on a free loopback port, as the proxy that reaches the banner's host
	static WebProxy Serve(string link)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Task.Run(() => AdServer.Serve(listener, link));
		return new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
	}

	[Fact]
	public void BannerOpensItsLinkHidesAfterAMinuteAndKeepsAWebLink()
	{
		HttpClient.DefaultProxy = Serve("http://shop.example/");
		Play.Start("1");
		Play.Step("3");
		Play.Step("click 300 600");
		Assert.Contains("OpenURL http://shop.example/", Play.Output);
		HttpClient.DefaultProxy = Serve("ftp://x");
		while (Play.Count("banner.php") < 2 && Engine.frameCount < 4000) Play.Step("");
		// 3600 frames at 1/60 s each are 60 seconds of game time.
		Assert.InRange(Engine.frameCount, 3600, 3602);
		Play.Step("click 300 600");
		Assert.Equal(1, Play.Count("OpenURL"));
		Play.Step("300");
		Play.Step("click 300 600");
		Assert.Equal(2, Play.Count("OpenURL http://shop.example/"));
	}
}
