// Online play (GameManagerInterface) against the server stand-in on 127.0.0.1, reached through http_proxy
// (one port for the whole run: HttpClient reads the setting once); the Server constant is unchanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityHost;
using Xunit;

public class OnlineTests : GameTest
{
	/// <summary>
	/// Holds a loopback port that was free when the static constructor ran. Every GameServer and
	/// AnswerOnce listener binds this same port.
	/// </summary>
	static readonly int port;
	readonly Callback callback;

	public class Callback : MonoBehaviour
	{
		/// <summary>
		/// Counts the Done messages received. Run waits for this count to grow.
		/// </summary>
		public int calls;
		void Done() { calls++; }
	}

	static OnlineTests()
	{
		// Binding port 0 lets the system pick a free port, which is read back and released so the
		// servers can bind it later.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		// Both spellings of no_proxy are cleared so that no exclusion list sends loopback requests
		// around http_proxy.
		Environment.SetEnvironmentVariable("no_proxy", null);
		Environment.SetEnvironmentVariable("NO_PROXY", null);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
	}

	public OnlineTests()
	{
		LoadMenuScene();
		// Callback goes on the object tagged Games, and that object is what Login and Exchange
		// pass, with the method name Done.
		callback = GameObject.FindGameObjectWithTag("Games").AddComponent<Callback>();
	}

	static GameServer Server()
	{
		// The server knows one code, GIFT1, which gives good 77. The using blocks dispose it, so
		// the port is free for the next test.
		GameServer server = new GameServer(new Dictionary<string, string> { { "GIFT1", "77" } });
		server.Start(port);
		return server;
	}

	// A server that answers the next request with `body`.
	static void AnswerOnce(string body)
	{
		// Stops listening as soon as one client connects, so a later AnswerOnce or Server can bind
		// the port again.
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(() =>
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				listener.Stop();
				NetworkStream stream = client.GetStream();
				// Content-Length is the string's length, and that matches the byte count only
				// because ASCII uses one byte per character.
				byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
				stream.Write(reply, 0, reply.Length);
				// Shuts down the sending side, then drains the request until the client closes.
				// Closing with unread data could reset the connection and cut the reply short.
				client.Client.Shutdown(SocketShutdown.Send);
				while (stream.Read(new byte[4096], 0, 4096) > 0) { }
			}
		});
	}

	void Run(IEnumerator routine)
	{
		// Records the count before starting the coroutine on callback. The call fails unless
		// World.RunUntil sees Done arrive at least once more.
		int calls = callback.calls;
		callback.StartCoroutine(routine);
		Assert.True(World.RunUntil(() => callback.calls > calls));
	}

	/// <summary>
	/// Run relies on each of these coroutines ending with a Done message to callback.gameObject.
	/// </summary>
	IEnumerator Login() { return GameR.gameManagerInterface.loginByDevNo(1, "dev-1", 1, 3, "Ace", callback.gameObject, "Done"); }

	IEnumerator Exchange(string code) { return GameR.gameManagerInterface.exchangeGood(code, 1, callback.gameObject, "Done"); }

	[Fact]
	public void LoginSetsTheSessionAndThePlayer()
	{
		// The server is disposed right after Run, so the asserts read only the state the login
		// left behind.
		using (Server()) Run(Login());

		PlayerR player = PlayerRManager.player;
		Assert.NotNull(GameManagerInterface.session);
		Assert.Equal("10001", player.pid);
		Assert.Equal("Ace", player.name);
		Assert.Equal(3, player.head);
		Assert.False(player.data);
	}

	[Fact]
	public void AKnownCodeGivesItsGood()
	{
		using (Server()) Run(Exchange("GIFT1"));

		Assert.Equal("77", GameManagerInterface.good_id);
	}

	[Fact]
	public void AnUnknownOrUsedUpCodeLeavesGoodIdNull()
	{
		using (Server())
		{
			// GIFT1 is redeemed first, so the third exchange tests a used-up code, while NOPE
			// tests an unknown one.
			Run(Exchange("GIFT1"));
			Run(Exchange("NOPE"));
			Assert.Null(GameManagerInterface.good_id);
			Run(Exchange("GIFT1"));
			Assert.Null(GameManagerInterface.good_id);
		}
	}

	[Fact]
	public void WithNoServerTheErrorIsShown()
	{
		// No server is started, so the connection to the port fails, and Message must name the
		// address that was tried.
		Run(Login());
		Assert.Null(GameManagerInterface.session);

		Run(Exchange("GIFT1"));
		Assert.Null(GameManagerInterface.good_id);
		Assert.Contains("127.0.0.1:" + port, Message);
	}

	[Fact]
	public void AReplyItCannotReadIsAFailureWithItsCause()
	{
		// Each AnswerOnce serves one reply. First comes JSON with rc 0 that login still can't use,
		// then an exchange reply with empty data, then a body that isn't JSON. Each of these ends
		// in ret or rc of -1.
		AnswerOnce("{\"rc\":0,\"msg\":\"ok\",\"data\":{\"sesn\":\"s1\",\"id\":\"7\"}}");
		Run(Login());
		Assert.Equal(-1, GameManagerInterface.ret);
		Assert.Null(GameManagerInterface.session);

		AnswerOnce("{\"rc\":0,\"msg\":\"ok\",\"data\":{}}");
		Run(Exchange("GIFT1"));
		Assert.Equal(-1, GameManagerInterface.ret);
		Assert.Null(GameManagerInterface.good_id);

		AnswerOnce("<html>busy</html>");
		Run(Login());
		Assert.Equal(-1, GameManagerInterface.rmd.rc);
		Assert.NotNull(GameManagerInterface.rmd.msg);
	}
}
