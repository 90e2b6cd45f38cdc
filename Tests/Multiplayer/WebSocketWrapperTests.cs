/*
 * Each test gets its own WebSocket server on a free loopback port that answers /pvp messages with
 * an "ack:" prefix, plus a socket wrapper whose callbacks go through the game's main-thread
 * router. A test registers its callbacks, connects, then steps the engine loop until a flag is set
 * or 10 seconds pass. The flags are then checked against the expected outcome, including the
 * thread a message arrived on.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Multiplayer.Networking;
using BravoNor.Utilities;
using UnityEngine;
using WebSocketSharp;
using WebSocketSharp.Server;
using Xunit;

namespace Tests.Multiplayer
{
    /// <summary>
    /// Tests in the same collection do not run in parallel, which matters because they all reset
    /// and step the static engine loop.
    /// </summary>
    [Collection("EngineLoop")]
    public class WebSocketWrapperTests : IDisposable
    {
        /// <summary>Answers every text message with "ack:" and the message.</summary>
        public class AckBehavior : WebSocketBehavior
        {
            protected override void OnMessage(MessageEventArgs e)
            {
                Send("ack:" + e.Data);
            }
        }

        private readonly WebSocketServer Server;
        private readonly int Port;
        /// <summary>
        /// Recorded on the thread that builds the test instance and later compared with the thread
        /// the message callback ran on.
        /// </summary>
        private readonly int MainThreadId = Thread.CurrentThread.ManagedThreadId;
        private readonly WebSocketWrapperImpl Socket;

        public WebSocketWrapperTests()
        {
            EngineLoop.Reset();
            // Port 0 makes the OS pick a free port; the listener is read and stopped so the
            // WebSocket server can then bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new WebSocketServer(IPAddress.Loopback, Port);
            Server.AddWebSocketService<AckBehavior>("/pvp");
            Server.Start();

            // The router and runner the game binds: actions from the socket's threads run in a
            // coroutine on the context view, one batch a frame.
            var runner = new RoutineRunner { ContextView = new GameObject("context") };
            runner.PostConstruct();
            var router = new MainThreadActionRouter { RoutineRunner = runner };
            router.Initialize();
            Socket = new WebSocketWrapperImpl(router, new NullLogger());
        }

        public void Dispose()
        {
            Server.Stop();
            EngineLoop.Reset();
        }

        /// <summary>
        /// Returns without throwing once 10 seconds pass, so a missing callback shows up as a
        /// failed assert.
        /// </summary>
        private void RunFramesUntil(Func<bool> done)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed < TimeSpan.FromSeconds(10))
            {
                EngineLoop.Step();
                Thread.Sleep(5);
            }
        }

        [Fact]
        public void SendsThroughTheSocketAndHandsTheAnswerToTheMainThread()
        {
            string answer = null;
            int answerThread = -1;
            // The message is sent only from the connect callback, so it cannot go out before the
            // socket is open.
            Socket.RegisterOnConnected(() => Socket.SendAsync("join"));
            Socket.RegisterOnMessage(data =>
            {
                answer = Encoding.UTF8.GetString(data);
                answerThread = Thread.CurrentThread.ManagedThreadId;
            });

            Socket.ConnectAsync(string.Format("ws://127.0.0.1:{0}/pvp", Port));
            RunFramesUntil(() => answer != null);

            Assert.Equal("ack:join", answer);
            // The wrapper's socket threads receive the data, so this holds only if the router ran
            // the callback on a frame of the stepping thread.
            Assert.Equal(MainThreadId, answerThread);
        }

        [Fact]
        public void ReportsTheCloseOfAnOpenSocket()
        {
            bool connected = false, closed = false;
            Socket.RegisterOnConnected(() => connected = true);
            Socket.RegisterOnClose(() => closed = true);
            Socket.ConnectAsync(string.Format("ws://127.0.0.1:{0}/pvp", Port));
            RunFramesUntil(() => connected);

            Socket.CloseAsync();
            RunFramesUntil(() => closed);

            Assert.True(connected);
            Assert.True(closed);
        }

        [Fact]
        public void ReportsACloseWithoutConnectingWhenNothingListens()
        {
            bool connected = false, closed = false;
            Socket.RegisterOnConnected(() => connected = true);
            Socket.RegisterOnClose(() => closed = true);
            // With the server stopped before connecting, the connection is refused and only the
            // close callback should fire.
            Server.Stop();

            Socket.ConnectAsync(string.Format("ws://127.0.0.1:{0}/pvp", Port));
            RunFramesUntil(() => closed);

            Assert.True(closed);
            Assert.False(connected);
        }
    }
}
