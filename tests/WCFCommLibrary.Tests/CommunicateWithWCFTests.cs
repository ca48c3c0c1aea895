/*
 * Drives the client library against an in-process UIService. The constructor opens the host and
 * Dispose closes the client and aborts the host, and xUnit runs that pair around every test. The
 * helpers build a SceneInfo and read one back through the library. Some tests call the server
 * object directly or read private fields by reflection, to check what crossed the wire.
 */
using ConfigServer;
using ConfigServerLib;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using WCFCommLibrary;
using Xunit;

namespace WCFCommLibrary.Tests
{
    /// <summary>
    /// Each test hosts a fresh config server stand-in at the address in App.config and calls the
    /// library as a caller would.
    /// </summary>
    public class CommunicateWithWCFTests : IDisposable
    {
        private readonly UIService server = new UIService();
        private readonly ServiceHost host;
        private readonly CommunicateWithWCF wcf = CommunicateWithWCF.Instance();

        public CommunicateWithWCFTests()
        {
            host = UIService.Start(server);
        }

        /// <summary>
        /// Abort tears the host down without waiting for calls in progress. In the no-server test
        /// the host is already aborted, and a second Abort does nothing.
        /// </summary>
        public void Dispose()
        {
            wcf.Close();
            host.Abort();
        }

        private SceneInfo Scene(params string[] names)
        {
            SceneInfo scene = new SceneInfo();
            scene.Scenes.AddRange(names);
            return scene;
        }

        /// <summary>
        /// Relies on GetInfo always handing back a SceneInfo, even when the server is down. A null
        /// here would throw before any assertion runs.
        /// </summary>
        private List<string> FetchScenes()
        {
            SceneInfo scene;
            wcf.GetInfo(out scene);
            return scene.Scenes;
        }

        [Fact]
        public void SavedSceneInfoIsFetchedWithBothNames()
        {
            wcf.SetInfo(Scene("Hall", "Podium"));

            Assert.Equal(new[] { "Hall", "Podium" }, FetchScenes());
        }

        [Fact]
        public void SaveAndFetchCloseTheirChannels()
        {
            wcf.SetInfo(Scene("Hall"));
            FetchScenes();

            // Mono keeps each channel that the shared factory opened in a private list.
            object factory = typeof(CommunicateWithWCF).GetField("channelFactory", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wcf);
            var channels = (List<IClientChannel>)typeof(ChannelFactory).GetField("opened_channels", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(factory);
            // Assert.All passes on an empty list, so this check keeps the test from passing when
            // no channel was recorded.
            Assert.NotEmpty(channels);
            Assert.All(channels, channel => Assert.Equal(CommunicationState.Closed, channel.State));
        }

        [Fact]
        public void SetInfoSendsEachTypeToItsOwnSet()
        {
            // One object of each of the 20 settings types, matching the 20 Get/Set pairs of IUI.
            object[] all =
            {
                new ResourceInfo(), new RecordInfo(), new LivingInfo(), new FilmInfo(), new LogoInfo(),
                new CaptionInfo(), new SceneInfo(), new AutoVGASwitchInfo(), new OthersInfo(),
                new RTSPLivingInfo(), new ResLivingInfo(), new CloudPlatFormInfo(), new KeyInfo(),
                new CustomOneClass(), new CustomTwoClass(), new CustomThrClass(), new CustomForClass(),
                new CustomFriClass(), new CustomSixClass(), new AreaCloudPlatFormInfo(),
            };
            foreach (object obj in all)
            {
                wcf.SetInfo(obj);
            }

            foreach (object obj in all)
            {
                object[] args = { null };
                // Calls the server's Get directly, bypassing WCF. The overload is picked by its
                // by-ref parameter type, and Invoke writes the ref result back into args[0]. If
                // SetInfo had routed an object to the wrong Set, its slot would stay null and
                // IsType would fail.
                typeof(UIService).GetMethod("Get", new[] { obj.GetType().MakeByRefType() }).Invoke(server, args);
                Assert.IsType(obj.GetType(), args[0]);
            }
        }

        [Fact]
        public void DeleSceneRemovesOnlyTheNamedScene()
        {
            wcf.SetInfo(Scene("Hall", "Podium"));

            wcf.DeleScene("Hall");

            // "Hall" and "Podium" were saved, and deleting "Hall" must leave exactly ["Podium"].
            Assert.Equal(new[] { "Podium" }, FetchScenes());
        }

        [Fact]
        public void FetchAfterCloseStillReachesTheServer()
        {
            wcf.SetInfo(Scene("Hall"));

            wcf.Close();

            // Expects Close not to stop later calls from reaching the server.
            Assert.Equal(new[] { "Hall" }, FetchScenes());
        }

        [Fact]
        public void WithNoServerFetchGivesDefaultsSaveIsLostAndDeleteThrows()
        {
            // With the host gone, fetching and saving must fail quietly, while deleting must
            // throw. ThrowsAny also accepts subclasses such as EndpointNotFoundException.
            host.Abort();

            Assert.Empty(FetchScenes());
            wcf.SetInfo(Scene("Hall"));
            Assert.ThrowsAny<CommunicationException>(() => wcf.DeleScene("Hall"));

            SceneInfo saved = null;
            // Reading the server object directly shows the save never arrived.
            server.Get(ref saved);
            Assert.Null(saved);
        }
    }
}
