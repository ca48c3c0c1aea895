/*
 * Settings types carried by the UI service's operations. All of them except SceneInfo have no
 * members, so sending one of the others carries nothing beyond its type.
 */
using System.Collections.Generic;

namespace ConfigServerLib
{
    public class ResourceInfo
    {
    }

    public class RecordInfo
    {
    }

    public class LivingInfo
    {
    }

    public class FilmInfo
    {
    }

    public class LogoInfo
    {
    }

    public class CaptionInfo
    {
    }

    public class SceneInfo
    {
        /// <summary>
        /// Starts as an empty list, so a new SceneInfo can be filled with AddRange straight away,
        /// as the example and the tests do.
        /// </summary>
        public List<string> Scenes { get; set; } = new List<string>();
    }

    public class AutoVGASwitchInfo
    {
    }

    public class OthersInfo
    {
    }

    public class RTSPLivingInfo
    {
    }

    public class ResLivingInfo
    {
    }

    public class CloudPlatFormInfo
    {
    }

    public class KeyInfo
    {
    }

    public class CustomOneClass
    {
    }

    public class CustomTwoClass
    {
    }

    public class CustomThrClass
    {
    }

    public class CustomForClass
    {
    }

    public class CustomFriClass
    {
    }

    public class CustomSixClass
    {
    }

    public class AreaCloudPlatFormInfo
    {
    }
}
