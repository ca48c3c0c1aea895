/*
 * Declares the WCF contract that the config server's UI endpoint exposes to clients. Each settings
 * type gets one operation that fills the caller's object and one that sends an object to the
 * server. Scene deletion takes only a name. Because the C# overloads all share the names Get and
 * Set, each operation carries an explicit Name, and that Name is what identifies it on the wire.
 */
using System.ServiceModel;

namespace ConfigServerLib
{
    /// <summary>
    /// The config server's UI service: a Get and a Set for each settings type, and scene deletion.
    /// </summary>
    [ServiceContract]
    public interface IUI
    {
        /// <summary>
        /// WCF rejects a contract in which two operations share a name, so every Get and Set
        /// overload needs its own Name. Renaming one changes the operation that clients must call.
        /// </summary>
        [OperationContract(Name = "GetResourceInfo")]
        void Get(ref ResourceInfo obj);

        /// <summary>
        /// IsOneWay is not set, so a Set is still request-reply, and the caller waits for the
        /// service to finish or fail.
        /// </summary>
        [OperationContract(Name = "SetResourceInfo")]
        void Set(ResourceInfo obj);

        [OperationContract(Name = "GetRecordInfo")]
        void Get(ref RecordInfo obj);

        [OperationContract(Name = "SetRecordInfo")]
        void Set(RecordInfo obj);

        [OperationContract(Name = "GetLivingInfo")]
        void Get(ref LivingInfo obj);

        [OperationContract(Name = "SetLivingInfo")]
        void Set(LivingInfo obj);

        [OperationContract(Name = "GetFilmInfo")]
        void Get(ref FilmInfo obj);

        [OperationContract(Name = "SetFilmInfo")]
        void Set(FilmInfo obj);

        [OperationContract(Name = "GetLogoInfo")]
        void Get(ref LogoInfo obj);

        [OperationContract(Name = "SetLogoInfo")]
        void Set(LogoInfo obj);

        [OperationContract(Name = "GetCaptionInfo")]
        void Get(ref CaptionInfo obj);

        [OperationContract(Name = "SetCaptionInfo")]
        void Set(CaptionInfo obj);

        [OperationContract(Name = "GetSceneInfo")]
        void Get(ref SceneInfo obj);

        [OperationContract(Name = "SetSceneInfo")]
        void Set(SceneInfo obj);

        [OperationContract(Name = "GetAutoVGASwitchInfo")]
        void Get(ref AutoVGASwitchInfo obj);

        [OperationContract(Name = "SetAutoVGASwitchInfo")]
        void Set(AutoVGASwitchInfo obj);

        [OperationContract(Name = "GetOthersInfo")]
        void Get(ref OthersInfo obj);

        [OperationContract(Name = "SetOthersInfo")]
        void Set(OthersInfo obj);

        [OperationContract(Name = "GetRTSPLivingInfo")]
        void Get(ref RTSPLivingInfo obj);

        [OperationContract(Name = "SetRTSPLivingInfo")]
        void Set(RTSPLivingInfo obj);

        [OperationContract(Name = "GetResLivingInfo")]
        void Get(ref ResLivingInfo obj);

        [OperationContract(Name = "SetResLivingInfo")]
        void Set(ResLivingInfo obj);

        [OperationContract(Name = "GetCloudPlatFormInfo")]
        void Get(ref CloudPlatFormInfo obj);

        [OperationContract(Name = "SetCloudPlatFormInfo")]
        void Set(CloudPlatFormInfo obj);

        [OperationContract(Name = "GetKeyInfo")]
        void Get(ref KeyInfo obj);

        [OperationContract(Name = "SetKeyInfo")]
        void Set(KeyInfo obj);

        [OperationContract(Name = "GetCustomOneClass")]
        void Get(ref CustomOneClass obj);

        [OperationContract(Name = "SetCustomOneClass")]
        void Set(CustomOneClass obj);

        [OperationContract(Name = "GetCustomTwoClass")]
        void Get(ref CustomTwoClass obj);

        [OperationContract(Name = "SetCustomTwoClass")]
        void Set(CustomTwoClass obj);

        [OperationContract(Name = "GetCustomThrClass")]
        void Get(ref CustomThrClass obj);

        [OperationContract(Name = "SetCustomThrClass")]
        void Set(CustomThrClass obj);

        [OperationContract(Name = "GetCustomForClass")]
        void Get(ref CustomForClass obj);

        [OperationContract(Name = "SetCustomForClass")]
        void Set(CustomForClass obj);

        [OperationContract(Name = "GetCustomFriClass")]
        void Get(ref CustomFriClass obj);

        [OperationContract(Name = "SetCustomFriClass")]
        void Set(CustomFriClass obj);

        [OperationContract(Name = "GetCustomSixClass")]
        void Get(ref CustomSixClass obj);

        [OperationContract(Name = "SetCustomSixClass")]
        void Set(CustomSixClass obj);

        [OperationContract(Name = "GetAreaCloudPlatFormInfo")]
        void Get(ref AreaCloudPlatFormInfo obj);

        [OperationContract(Name = "SetAreaCloudPlatFormInfo")]
        void Set(AreaCloudPlatFormInfo obj);

        /// <summary>
        /// With no Name given, the operation takes the method's own name. This is the only
        /// operation outside the Get/Set pairs.
        /// </summary>
        [OperationContract]
        void DeleteScene(string name);
    }
}
