/*
 * Runs a line-based JSON automation server. The accept thread and the per-client reader threads
 * only queue each non-blank line they receive. A frame pump drains that queue on the main thread,
 * where each line is parsed by its Type field and either handed to the cheat or drag-and-drop
 * handler or answered directly. Every reply, whatever request caused it, is written to every
 * connected client, so a client also sees answers meant for others. StartServer sets up the
 * handlers, the listener and the pump, and the other members rely on it having run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BravoNor.Core.Serialization;
using BravoNor.Utilities;
using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.AutomationServer
{
    /// <summary>
    /// Listens on this machine's loopback address for automation requests, one JSON object a line,
    /// and answers each with one JSON line. Requests are read on a background thread and handled on
    /// the engine's frame loop, where the cheat and drag-and-drop handlers run.
    /// </summary>
    public class AutomationServerController : AutomationServerControllerInterface
    {
        [Inject]
        public IInjectionBinder InjectionBinder { private get; set; }

        [Inject]
        public JsonWrapper JsonWrapper { private get; set; }

        /// <summary>
        /// Filled by the reader threads and emptied only by ProcessReceivedMessages on the main
        /// thread, so this concurrent queue is the only hand-off between them.
        /// </summary>
        private readonly ConcurrentQueue<string> ReceivedMessages = new ConcurrentQueue<string>();
        /// <summary>
        /// One writer per connected client. Reader threads add and remove writers while the main
        /// thread writes replies, so every access locks on this list.
        /// </summary>
        private readonly List<StreamWriter> Clients = new List<StreamWriter>();
        private TcpListener Listener;
        private AutomationCheatRequestHandler CheatRequestHandler;
        private AutomationDragAndDropRequestHandler DragAndDropRequestHandler;

        public void StartServer(int port)
        {
            // The handlers are created before the pump exists, so no queued request can reach a
            // handler that is still null.
            CheatRequestHandler = new AutomationCheatRequestHandler(InjectionBinder);
            DragAndDropRequestHandler = new AutomationDragAndDropRequestHandler();

            // Bound to the loopback address, so only processes on this machine can connect.
            Listener = new TcpListener(IPAddress.Loopback, port);
            Listener.Start();
            // A background thread, so a blocked AcceptTcpClient does not keep the process alive at
            // exit.
            new Thread(AcceptClients) { IsBackground = true, Name = "AutomationServer" }.Start();

            GameObject pumpObject = new GameObject("AutomationServer");
            // The pump object survives scene loads, so requests keep being handled across scene
            // changes.
            UnityEngine.Object.DontDestroyOnLoad(pumpObject);
            pumpObject.AddComponent<AutomationServerRequestPump>().Controller = this;
        }

        public void SendMessage(string message)
        {
            lock (Clients)
            {
                // Iterates over a copy so a failed client can be removed from the list inside the
                // loop.
                foreach (StreamWriter client in Clients.ToArray())
                {
                    try
                    {
                        client.WriteLine(message);
                    }
                    catch (IOException)
                    {
                        // A client whose write fails is dropped. Its reader thread's later Remove
                        // then finds nothing, which List.Remove allows without throwing.
                        Clients.Remove(client);
                    }
                }
            }
        }

        /// <summary>
        /// Both overloads turn a finished cheat or drag-and-drop into the handler's response object
        /// and send it to every client as one JSON line.
        /// </summary>
        public void HandleRequest(AutomationCheatRequest request, string result, string resultMessage)
        {
            SendMessage(JsonWrapper.Serialize(CheatRequestHandler.HandleRequest(request, result, resultMessage)));
        }

        public void HandleRequest(AutomationDragAndDropRequest request, string result, string resultMessage)
        {
            SendMessage(JsonWrapper.Serialize(DragAndDropRequestHandler.HandleRequest(request, result, resultMessage)));
        }

        /// <summary>
        /// Handles every request received since the last frame, in the order they came.
        /// </summary>
        public void ProcessReceivedMessages()
        {
            string message;
            while (ReceivedMessages.TryDequeue(out message))
            {
                ProcessMessage(message);
            }
        }

        private void ProcessMessage(string message)
        {
            // Starts as Error, so a line that fails before its Type is parsed is still answered,
            // with type Error and the exception message.
            AutomationRequestType requestType = AutomationRequestType.Error;
            try
            {
                var json = (IDictionary<string, object>)JsonWrapper.Deserialize(message);
                // Type is matched against the enum names ignoring case, so "ping" and "PING" both
                // give Ping. A missing key, a non-string value or an unknown name throws and is
                // answered as a failure.
                requestType = (AutomationRequestType)Enum.Parse(typeof(AutomationRequestType), (string)json["Type"], true);
                switch (requestType)
                {
                    case AutomationRequestType.Cheat:
                        // The handler is given this controller. No reply for cheats or drags is
                        // sent at this point.
                        CheatRequestHandler.StartCheat(AutomationObjectParser.FromJsonDictionary<AutomationCheatRequest>(json), this);
                        break;
                    case AutomationRequestType.DragAndDrop:
                        DragAndDropRequestHandler.StartDragAndDrop(AutomationObjectParser.FromJsonDictionary<AutomationDragAndDropRequest>(json), this);
                        break;
                    // Ping and KeepAlive need only an answer: Pass with an empty message.
                    case AutomationRequestType.Ping:
                    case AutomationRequestType.KeepAlive:
                        SendGenericResponse(requestType, "Pass", string.Empty);
                        break;
                    // Any other parsed type, StartGame included, is answered Fail with its name.
                    default:
                        SendGenericResponse(requestType, "Fail", "Unsupported request type " + requestType);
                        break;
                }
            }
            catch (Exception e)
            {
                // This also catches exceptions from the handlers' start methods, so each bad line
                // gets exactly one Fail reply and the drain loop moves on to the next.
                SendGenericResponse(requestType, "Fail", e.Message);
            }
        }

        private void SendGenericResponse(AutomationRequestType requestType, string result, string resultMessage)
        {
            var responseContainer = new AutomationResponseContainerGeneric(new AutomationResponseMessageGeneric(requestType));
            responseContainer.ResponseMessage.Result = result;
            responseContainer.ResponseMessage.ResultMessage = resultMessage;
            SendMessage(JsonWrapper.Serialize(AutomationObjectParser.ToJsonDictionary(responseContainer)));
        }

        private void AcceptClients()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    // Blocks until a client connects. Once the listener is stopped or fails, the
                    // exception ends this loop and its thread.
                    client = Listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                // Each client gets its own background reader thread, so one slow client does not
                // hold up reading from the others.
                new Thread(() => ReadClient(client)) { IsBackground = true }.Start();
            }
        }

        private void ReadClient(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            // UTF-8 without a byte order mark, so the first reply line is plain JSON. AutoFlush
            // sends each WriteLine at once.
            var writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
            lock (Clients)
            {
                // The writer is registered before reading starts, so the client receives replies
                // from its first request onward.
                Clients.Add(writer);
            }
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                // A read error such as a reset connection ends reading the same way a normal close
                // does.
                try
                {
                    string line;
                    // ReadLine returns null once the client closes its side, which ends the loop.
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Blank or whitespace-only lines are dropped and get no reply.
                        if (line.Trim().Length > 0)
                        {
                            ReceivedMessages.Enqueue(line);
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
            lock (Clients)
            {
                // Once the client is gone its writer is unregistered, so later broadcasts skip it.
                Clients.Remove(writer);
            }
        }
    }

    /// <summary>
    /// Hands the controller the engine's frame, so requests are handled on the main thread.
    /// </summary>
    public class AutomationServerRequestPump : MonoBehaviour
    {
        public AutomationServerController Controller;

        private void Update()
        {
            // Runs once per frame and drains every queued request before the frame continues.
            Controller.ProcessReceivedMessages();
        }
    }
}
