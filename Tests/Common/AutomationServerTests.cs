using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using BravoNor.Application;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Common
{
    // The test automation server of an automation build (the build's defines say so): the
    // program's start has it listen on this machine at the port its start command names, and a
    // client that connects as the outside automation client does is answered its Ping, one JSON
    // line for one, on the engine's frames.
    [Collection("EngineLoop")]
    public class AutomationServerTests
    {
        private class AutomationBuildDefines : DefineReader
        {
            public override bool IsAutomationEnvironment() { return true; }
        }

        [Fact]
        public void AnAutomationBuildsStartListensForTheClientAndAnswersItsPing()
        {
            FieldInfo defines = typeof(DefineReader).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static);
            defines.SetValue(null, new AutomationBuildDefines());
            try
            {
                using (var app = new AppRun())
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, 1337);
                    var reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                    new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true }.WriteLine("{\"Type\": \"Ping\"}");
                    Task<string> answer = reader.ReadLineAsync();
                    for (int frame = 0; frame < 500 && !answer.IsCompleted; frame++)
                    {
                        app.Frames(1);
                        System.Threading.Thread.Sleep(2);
                    }

                    Assert.True(answer.IsCompleted, "the server answered nothing");
                    JToken response = JObject.Parse(answer.Result)["ResponseMessage"];
                    Assert.Equal("Ping", (string)response["ResquestType"]);
                    Assert.Equal("Pass", (string)response["Result"]);
                }
            }
            finally
            {
                defines.SetValue(null, null);
            }
        }
    }
}
