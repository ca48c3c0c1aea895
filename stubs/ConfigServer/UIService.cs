// Stand-in for the config server, which is another program and not to be had here. It hosts the
// UI service and keeps the last object saved of each type in memory until it is stopped.
using ConfigServerLib;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.Threading;

namespace ConfigServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class UIService : IUI
    {
        private readonly Dictionary<Type, object> saved = new Dictionary<Type, object>();

        public static void Main()
        {
            ServiceHost host = Start(new UIService());
            Console.WriteLine("Config server stand-in listening at {0}", host.Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Hosts the service at http://ConfigIP:ConfigUIPort/UIServices, read from the running
        /// program's app settings.
        /// </summary>
        public static ServiceHost Start(UIService service)
        {
            BasicHttpBinding uiBind = new BasicHttpBinding(BasicHttpSecurityMode.None);
            string uiPath = string.Format(@"http://{0}:{1}/UIServices", ConfigurationManager.AppSettings["ConfigIP"], ConfigurationManager.AppSettings["ConfigUIPort"]);
            ServiceHost host = new ServiceHost(service);
            host.AddServiceEndpoint(typeof(IUI), uiBind, uiPath);
            host.Open();
            return host;
        }

        private T Load<T>() where T : class
        {
            Console.WriteLine("Get {0}", typeof(T).Name);
            lock (saved)
            {
                object obj;
                saved.TryGetValue(typeof(T), out obj);
                return obj as T;
            }
        }

        private void Save<T>(T obj)
        {
            Console.WriteLine("Set {0}", typeof(T).Name);
            lock (saved)
            {
                saved[typeof(T)] = obj;
            }
        }

        public void Get(ref ResourceInfo obj)
        {
            obj = Load<ResourceInfo>();
        }

        public void Set(ResourceInfo obj)
        {
            Save(obj);
        }

        public void Get(ref RecordInfo obj)
        {
            obj = Load<RecordInfo>();
        }

        public void Set(RecordInfo obj)
        {
            Save(obj);
        }

        public void Get(ref LivingInfo obj)
        {
            obj = Load<LivingInfo>();
        }

        public void Set(LivingInfo obj)
        {
            Save(obj);
        }

        public void Get(ref FilmInfo obj)
        {
            obj = Load<FilmInfo>();
        }

        public void Set(FilmInfo obj)
        {
            Save(obj);
        }

        public void Get(ref LogoInfo obj)
        {
            obj = Load<LogoInfo>();
        }

        public void Set(LogoInfo obj)
        {
            Save(obj);
        }

        public void Get(ref CaptionInfo obj)
        {
            obj = Load<CaptionInfo>();
        }

        public void Set(CaptionInfo obj)
        {
            Save(obj);
        }

        public void Get(ref SceneInfo obj)
        {
            obj = Load<SceneInfo>();
        }

        public void Set(SceneInfo obj)
        {
            Save(obj);
        }

        public void Get(ref AutoVGASwitchInfo obj)
        {
            obj = Load<AutoVGASwitchInfo>();
        }

        public void Set(AutoVGASwitchInfo obj)
        {
            Save(obj);
        }

        public void Get(ref OthersInfo obj)
        {
            obj = Load<OthersInfo>();
        }

        public void Set(OthersInfo obj)
        {
            Save(obj);
        }

        public void Get(ref RTSPLivingInfo obj)
        {
            obj = Load<RTSPLivingInfo>();
        }

        public void Set(RTSPLivingInfo obj)
        {
            Save(obj);
        }

        public void Get(ref ResLivingInfo obj)
        {
            obj = Load<ResLivingInfo>();
        }

        public void Set(ResLivingInfo obj)
        {
            Save(obj);
        }

        public void Get(ref CloudPlatFormInfo obj)
        {
            obj = Load<CloudPlatFormInfo>();
        }

        public void Set(CloudPlatFormInfo obj)
        {
            Save(obj);
        }

        public void Get(ref KeyInfo obj)
        {
            obj = Load<KeyInfo>();
        }

        public void Set(KeyInfo obj)
        {
            Save(obj);
        }

        public void Get(ref CustomOneClass obj)
        {
            obj = Load<CustomOneClass>();
        }

        public void Set(CustomOneClass obj)
        {
            Save(obj);
        }

        public void Get(ref CustomTwoClass obj)
        {
            obj = Load<CustomTwoClass>();
        }

        public void Set(CustomTwoClass obj)
        {
            Save(obj);
        }

        public void Get(ref CustomThrClass obj)
        {
            obj = Load<CustomThrClass>();
        }

        public void Set(CustomThrClass obj)
        {
            Save(obj);
        }

        public void Get(ref CustomForClass obj)
        {
            obj = Load<CustomForClass>();
        }

        public void Set(CustomForClass obj)
        {
            Save(obj);
        }

        public void Get(ref CustomFriClass obj)
        {
            obj = Load<CustomFriClass>();
        }

        public void Set(CustomFriClass obj)
        {
            Save(obj);
        }

        public void Get(ref CustomSixClass obj)
        {
            obj = Load<CustomSixClass>();
        }

        public void Set(CustomSixClass obj)
        {
            Save(obj);
        }

        public void Get(ref AreaCloudPlatFormInfo obj)
        {
            obj = Load<AreaCloudPlatFormInfo>();
        }

        public void Set(AreaCloudPlatFormInfo obj)
        {
            Save(obj);
        }

        public void DeleteScene(string name)
        {
            Console.WriteLine("DeleteScene {0}", name);
            lock (saved)
            {
                object scene;
                if (saved.TryGetValue(typeof(SceneInfo), out scene))
                {
                    ((SceneInfo)scene).Scenes.Remove(name);
                }
            }
        }
    }
}
