/*
 * Keeps one shared client for a WCF UI service reached over plain HTTP, and reads or writes typed
 * configuration objects through it. The single static instance reads host and port from app
 * settings once. CreateIUI builds a ChannelFactory when first needed, and builds a new one after a
 * fault or after Close has dropped it. Each read or write takes httpLock, opens a fresh channel,
 * makes one call and closes the channel; on any exception it drops the factory and logs instead of
 * throwing. The GetInfo overloads turn their type into a code from 1 to 20 for Get(proxy, t), and
 * SetInfo picks the Set overload by runtime type.
 */
using ConfigServerLib;
using log4net;
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace WCFCommLibrary
{
    /// <summary>
    /// The private constructor and the static Instance accessor mean every caller shares one
    /// factory and one lock.
    /// </summary>
    public class CommunicateWithWCF
    {
        private static string configIp = string.Empty;
        /// <summary>
        /// Stays 0 if ConfigUIPort is set but is not an integer, because int.Parse throws before
        /// the assignment and the catch only logs.
        /// </summary>
        private static int configPort = 0;
        /// <summary>
        /// Static field initializers run in textual order, so this must stay below configIp and
        /// configPort; placed above them, their initializers would run after the constructor and
        /// reset the values it read to empty and 0.
        /// </summary>
        private static CommunicateWithWCF instance = new CommunicateWithWCF();
        /// <summary>
        /// Null until the first request and again after Close. Only CreateIUI and Close replace it,
        /// and the request methods reach both from inside httpLock.
        /// </summary>
        private ChannelFactory<IUI> channelFactory;
        /// <summary>
        /// Static, so it serializes all requests across threads: one remote call runs at a time,
        /// and the factory is never swapped while another call is using it.
        /// </summary>
        private static readonly object httpLock = new object();

        private CommunicateWithWCF()
        {
            try
            {
                // Assigned before the port is parsed, so the IP setting is kept even when the
                // parse fails.
                configIp = ConfigurationManager.AppSettings["ConfigIP"];
                if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["ConfigUIPort"]))
                {
                    configPort = int.Parse(ConfigurationManager.AppSettings["ConfigUIPort"]);
                }
                else
                {
                    // A missing or empty ConfigUIPort setting falls back to 8086.
                    configPort = 8086;
                }
                LogHelper.Log.InfoFormat("Create CommunicateWithWCF  IP = {0}, Port = {1}", configIp, configPort);
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the instance still exists with whatever values were
                // set before the exception.
                LogHelper.Log.Fatal("Create CommunicateWithWCF Error", ex);
            }
        }

        /// <summary>
        /// Returns the same object on every call. It was created when the class was first
        /// initialized.
        /// </summary>
        public static CommunicateWithWCF Instance()
        {

            return instance;
        }

        private ChannelFactory<IUI> CreateChannelFactory()
        {
            BasicHttpBinding uiBind = new BasicHttpBinding();
            BasicHttpSecurity uiSecu = new BasicHttpSecurity();
            // No transport or message security, which matches the plain http scheme of the address
            // built below.
            uiSecu.Mode = BasicHttpSecurityMode.None;
            uiBind.Security = uiSecu;
            // With port 8086 the endpoint ends in ":8086/UIServices" after the configured host.
            string uiPath = string.Format(@"http://{0}:{1}/UIServices", configIp, configPort);
            ChannelFactory<IUI> factory = new ChannelFactory<IUI>(uiBind, uiPath);

            return factory;
        }

        /// <summary>
        /// Errors from closing are swallowed because the factory may already be faulted. Setting
        /// the field to null afterwards makes the next CreateIUI build a new factory. This method
        /// takes no lock itself.
        /// </summary>
        public void Close()
        {
            try
            {
                if (this.channelFactory != null)
                {
                    this.channelFactory.Close();
                }
            }
            catch { }
            this.channelFactory = null;
        }

        public void SetInfo(object obj)
        {
            // A null argument is ignored without any remote call or log entry.
            if (obj == null)
            {
                return;
            }
            lock (httpLock)
            {
                try
                {
                    // The channel comes from the shared factory and is closed after the Set call
                    // returns.
                    IUI proxy = CreateIUI();
                    SetInfo(proxy, obj);
                    ((IClientChannel)proxy).Close();
                }
                catch (Exception ex)
                {
                    // Any failure drops the shared factory so the next request starts on a new
                    // one. The exception is logged, not rethrown, so callers cannot tell that the
                    // write failed.
                    Close();
                    LogHelper.Log.Error("CommunicateWithWCF ->SetInfo", ex);
                }
            }
        }

        /// <summary>
        /// Returns the reply object for code t, or null when the call throws or the service returns
        /// nothing.
        /// </summary>
        private object Get(int t)
        {
            lock (httpLock)
            {
                try
                {
                    // Each call opens a new channel from the shared factory and closes it after a
                    // reply. CreateIUI replaces the factory only when it is missing or faulted.
                    IUI proxy = CreateIUI();
                    object obj = Get(proxy, t);
                    ((IClientChannel)proxy).Close();
                    return obj;
                }
                catch (Exception ex)
                {
                    Close();
                    // Errors are logged and swallowed here. The null returned below is what tells
                    // a GetInfo overload that the call failed.
                    LogHelper.Log.Error("CommunicateWithWCF ->Get", ex);
                }
                return null;
            }
        }

        /// <summary>
        /// Must run under httpLock because it reads and replaces channelFactory. A closed factory
        /// never stays in the field, since Close sets it to null, so only null and Faulted need
        /// checking.
        /// </summary>
        private IUI CreateIUI()
        {
            if (channelFactory == null || channelFactory.State == CommunicationState.Faulted)
            {
                channelFactory = CreateChannelFactory();
            }
            return channelFactory.CreateChannel();
        }

        /// <summary>
        /// Issues the typed Get matching code t, passing a null ref variable that the service fills
        /// in, and returns the result boxed as object.
        /// </summary>
        private object Get(IUI proxy, int t)
        {
            object obj = null;
            // A null reply is retried once on the same channel, so there are at most two calls. An
            // exception is not retried: it leaves the loop and is handled by the caller's catch.
            for (int i = 0; i < 2; i++)
            {
                // Each code must match the number its GetInfo overload passes, for example
                // GetInfo(out LogoInfo) passes 5, which reaches the LogoInfo call here.
                switch (t)
                {
                    case 1:
                        ResourceInfo resource = null;
                        proxy.Get(ref resource);
                        obj = resource;
                        break;
                    case 2:
                        RecordInfo record = null;
                        proxy.Get(ref record);
                        obj = record;
                        break;
                    case 3:
                        LivingInfo living = null;
                        proxy.Get(ref living);
                        obj = living;
                        break;
                    case 4:
                        FilmInfo film = null;
                        proxy.Get(ref film);
                        obj = film;
                        break;
                    case 5:
                        LogoInfo logo = null;
                        proxy.Get(ref logo);
                        obj = logo;
                        break;
                    case 6:
                        CaptionInfo caption = null;
                        proxy.Get(ref caption);
                        obj = caption;
                        break;
                    case 7:
                        SceneInfo scene = null;
                        proxy.Get(ref scene);
                        obj = scene;
                        break;
                    case 8:
                        AutoVGASwitchInfo autoVGASwitch = null;
                        proxy.Get(ref autoVGASwitch);
                        obj = autoVGASwitch;
                        break;
                    case 9:
                        OthersInfo others = null;
                        proxy.Get(ref others);
                        obj = others;
                        break;
                    case 10:
                        RTSPLivingInfo rtspLivingInfo = null;
                        proxy.Get(ref rtspLivingInfo);
                        obj = rtspLivingInfo;
                        break;
                    case 11:
                        ResLivingInfo resLivingInfo = null;
                        proxy.Get(ref resLivingInfo);
                        obj = resLivingInfo;
                        break;
                    case 12:
                        CloudPlatFormInfo cloudPlatForm = null;
                        proxy.Get(ref cloudPlatForm);
                        obj = cloudPlatForm;
                        break;
                    case 13:
                        KeyInfo keyInfo = null;
                        proxy.Get(ref keyInfo);
                        obj = keyInfo;
                        break;
                    case 14:
                        CustomOneClass customone = null;
                        proxy.Get(ref customone);
                        obj = customone;
                        break;
                    case 15:
                        CustomTwoClass customtwo = null;
                        proxy.Get(ref customtwo);
                        obj = customtwo;
                        break;
                    case 16:
                        CustomThrClass customthr = null;
                        proxy.Get(ref customthr);
                        obj = customthr;
                        break;
                    case 17:
                        CustomForClass customfor = null;
                        proxy.Get(ref customfor);
                        obj = customfor;
                        break;
                    case 18:
                        CustomFriClass customfri = null;
                        proxy.Get(ref customfri);
                        obj = customfri;
                        break;
                    case 19:
                        CustomSixClass customsix = null;
                        proxy.Get(ref customsix);
                        obj = customsix;
                        break;
                    case 20:
                        AreaCloudPlatFormInfo areaCloudPlatForm = null;
                        proxy.Get(ref areaCloudPlatForm);
                        obj = areaCloudPlatForm;
                        break;
                    // An unknown code makes no remote call; obj stays null through both passes and
                    // null is returned.
                    default:
                        break;
                }
                // A non-null reply ends the loop after the first attempt.
                if (obj != null)
                {
                    break;
                }
            }
            return obj;
        }

        /// <summary>
        /// Each GetInfo overload never yields null. On a failed call or a null reply it returns a
        /// newly constructed default object, which callers cannot tell apart from real data.
        /// </summary>
        public void GetInfo(out ResourceInfo obj)
        {
            // The "as" cast also turns a reply of an unexpected type into null, so it too is
            // replaced by a default object.
            obj = Get(1) as ResourceInfo;
            if (obj == null)
            {
                obj = new ResourceInfo();
            }
        }

        public void GetInfo(out RecordInfo obj)
        {
            obj = Get(2) as RecordInfo;
            if (obj == null)
            {
                obj = new RecordInfo();
            }
        }

        public void GetInfo(out LivingInfo obj)
        {
            obj = Get(3) as LivingInfo;
            if (obj == null)
            {
                obj = new LivingInfo();
            }
        }

        public void GetInfo(out FilmInfo obj)
        {
            obj = Get(4) as FilmInfo;
            if (obj == null)
            {
                obj = new FilmInfo();
            }
        }

        public void GetInfo(out LogoInfo obj)
        {
            obj = Get(5) as LogoInfo;
            if (obj == null)
            {
                obj = new LogoInfo();
            }
        }

        public void GetInfo(out CaptionInfo obj)
        {
            obj = Get(6) as CaptionInfo;
            if (obj == null)
            {
                obj = new CaptionInfo();
            }
        }

        public void GetInfo(out SceneInfo obj)
        {
            obj = Get(7) as SceneInfo;
            if (obj == null)
            {
                obj = new SceneInfo();
            }
        }

        public void GetInfo(out AutoVGASwitchInfo obj)
        {
            obj = Get(8) as AutoVGASwitchInfo;
            if (obj == null)
            {
                obj = new AutoVGASwitchInfo();
            }
        }

        public void GetInfo(out OthersInfo obj)
        {
            obj = Get(9) as OthersInfo;
            if (obj == null)
            {
                obj = new OthersInfo();
            }
        }

        /// <summary>
        /// Code 10 here and codes 11 to 20 below follow the same order as the switch in Get(proxy,
        /// t).
        /// </summary>
        public void GetInfo(out RTSPLivingInfo obj)
        {
            obj = Get(10) as RTSPLivingInfo;
            if (obj == null)
            {
                obj = new RTSPLivingInfo();
            }
        }

        public void GetInfo(out ResLivingInfo obj)
        {
            obj = Get(11) as ResLivingInfo;
            if (obj == null)
            {
                obj = new ResLivingInfo();
            }
        }

        public void GetInfo(out CloudPlatFormInfo obj)
        {
            obj = Get(12) as CloudPlatFormInfo;
            if (obj == null)
            {
                obj = new CloudPlatFormInfo();
            }
        }

        public void GetInfo(out KeyInfo obj)
        {
            obj = Get(13) as KeyInfo;
            if (obj == null)
            {
                obj = new KeyInfo();
            }
        }

        /// <summary>
        /// The six Custom overloads use codes 14 to 19 in order, from One to Six.
        /// </summary>
        public void GetInfo(out CustomOneClass obj)
        {
            obj = Get(14) as CustomOneClass;
            if (obj == null)
            {
                obj = new CustomOneClass();
            }
        }
        public void GetInfo(out CustomTwoClass obj)
        {
            obj = Get(15) as CustomTwoClass;
            if (obj == null)
            {
                obj = new CustomTwoClass();
            }
        }
        public void GetInfo(out CustomThrClass obj)
        {
            obj = Get(16) as CustomThrClass;
            if (obj == null)
            {
                obj = new CustomThrClass();
            }
        }
        public void GetInfo(out CustomForClass obj)
        {
            obj = Get(17) as CustomForClass;
            if (obj == null)
            {
                obj = new CustomForClass();
            }
        }
        public void GetInfo(out CustomFriClass obj)
        {
            obj = Get(18) as CustomFriClass;
            if (obj == null)
            {
                obj = new CustomFriClass();
            }
        }
        public void GetInfo(out CustomSixClass obj)
        {
            obj = Get(19) as CustomSixClass;
            if (obj == null)
            {
                obj = new CustomSixClass();
            }
        }

        /// <summary>
        /// Code 20 is the highest code the switch handles.
        /// </summary>
        public void GetInfo(out AreaCloudPlatFormInfo obj)
        {
            obj = Get(20) as AreaCloudPlatFormInfo;
            if (obj == null)
            {
                obj = new AreaCloudPlatFormInfo();
            }
        }

        /// <summary>
        /// Picks the Set overload from the object's runtime type and calls it on the given channel.
        /// An object of any other type matches no branch, so nothing is sent and the caller still
        /// closes the channel without an error.
        /// </summary>
        private void SetInfo(IUI proxy, object obj)
        {
            // The first two branches use "is", so subclasses of ResourceInfo or RecordInfo are
            // sent through these overloads.
            if (obj is ResourceInfo)
            {
                proxy.Set(obj as ResourceInfo);
            }
            else if (obj is RecordInfo)
            {
                proxy.Set(obj as RecordInfo);
            }
            else if (obj.GetType().Equals(typeof(LivingInfo)))
            {
                LivingInfo living = (LivingInfo)obj;
                proxy.Set(living);
            }
            else if (obj.GetType().Equals(typeof(FilmInfo)))
            {
                FilmInfo film = (FilmInfo)obj;
                proxy.Set(film);
            }
            else if (obj.GetType().Equals(typeof(LogoInfo)))
            {
                LogoInfo logo = (LogoInfo)obj;
                proxy.Set(logo);
            }
            else if (obj.GetType().Equals(typeof(CaptionInfo)))
            {
                CaptionInfo caption = (CaptionInfo)obj;
                proxy.Set(caption);
            }
            else if (obj.GetType().Equals(typeof(SceneInfo)))
            {
                SceneInfo scene = (SceneInfo)obj;
                proxy.Set(scene);
            }
            else if (obj.GetType().Equals(typeof(AutoVGASwitchInfo)))
            {
                AutoVGASwitchInfo autoVGASwitch = (AutoVGASwitchInfo)obj;
                proxy.Set(autoVGASwitch);
            }
            else if (obj.GetType().Equals(typeof(RTSPLivingInfo)))
            {
                RTSPLivingInfo live = (RTSPLivingInfo)obj;
                proxy.Set(live);
            }
            else if (obj.GetType().Equals(typeof(ResLivingInfo)))
            {
                ResLivingInfo resLive = (ResLivingInfo)obj;
                proxy.Set(resLive);
            }
            else if (obj.GetType().Equals(typeof(CloudPlatFormInfo)))
            {
                CloudPlatFormInfo cloudPlatFormInfo = (CloudPlatFormInfo)obj;
                proxy.Set(cloudPlatFormInfo);
            }
            else if (obj.GetType().Equals(typeof(KeyInfo)))
            {
                KeyInfo keyInfo = (KeyInfo)obj;
                proxy.Set(keyInfo);
            }
            else if (obj.GetType().Equals(typeof(OthersInfo)))
            {
                OthersInfo others = (OthersInfo)obj;
                proxy.Set(others);
            }
            else if (obj.GetType().Equals(typeof(CustomOneClass)))
            {
                CustomOneClass customone = (CustomOneClass)obj;
                proxy.Set(customone);
            }
            else if (obj.GetType().Equals(typeof(CustomTwoClass)))
            {
                CustomTwoClass customtwo = (CustomTwoClass)obj;
                proxy.Set(customtwo);
            }
            else if (obj.GetType().Equals(typeof(CustomThrClass)))
            {
                CustomThrClass customthr = (CustomThrClass)obj;
                proxy.Set(customthr);
            }
            else if (obj.GetType().Equals(typeof(CustomForClass)))
            {
                CustomForClass customfor = (CustomForClass)obj;
                proxy.Set(customfor);
            }
            else if (obj.GetType().Equals(typeof(CustomFriClass)))
            {
                CustomFriClass customfri = (CustomFriClass)obj;
                proxy.Set(customfri);
            }
            else if (obj.GetType().Equals(typeof(CustomSixClass)))
            {
                CustomSixClass customsix = (CustomSixClass)obj;
                proxy.Set(customsix);
            }
            else if (obj.GetType().Equals(typeof(AreaCloudPlatFormInfo)))
            {
                AreaCloudPlatFormInfo areaCloudPlatForm = (AreaCloudPlatFormInfo)obj;
                proxy.Set(areaCloudPlatForm);
            }
        }

        /// <summary>
        /// Unlike the other requests, this builds its own factory and leaves the shared one
        /// untouched. It has no catch, so exceptions from the call reach the caller.
        /// </summary>
        public void DeleScene(string name)
        {
            // Still takes httpLock, so a delete never overlaps another request.
            lock (httpLock)
            {
                ChannelFactory<IUI> factory = null;
                try
                {
                    factory = CreateChannelFactory();
                    factory.CreateChannel().DeleteScene(name);
                }
                finally
                {
                    // The finally closes the temporary factory whether DeleteScene succeeds or
                    // throws. The factory stays null only if CreateChannelFactory itself threw.
                    if (factory != null)
                    {
                        factory.Close();
                    }
                }
            }
        }
    }
}
