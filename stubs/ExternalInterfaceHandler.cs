// Stand-in for the phone's native bridge (ads, in-app purchase, leaderboard, rating, quitting),
// which is not rebuilt: each request is written to the log, in-app requests are answered unpaid,
// and ApplicationQuit asks the host to end.
using System;
using UnityEngine;

public enum eEXTERNAL_REQ_TYPE
{
    Initialize, Show_Banner_Bottom_Ads, Hide_Banner_Ads, Show_FullScreen_Ads, Send_Score, Show_Score,
    RateApplication, ApplicationQuit, InAppConsumable, InAppNonConsumable
}

public enum eEXTERNAL_BackGround_FullAds { Activate, Deactivate }

public enum eEXTERNAL_Build_Type { Free, Premium, Custom }

public class ExternalInterfaceHandler
{
    static ExternalInterfaceHandler mInstance;
    public static ExternalInterfaceHandler Instance => mInstance ?? (mInstance = new ExternalInterfaceHandler());
    public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds;
    public eEXTERNAL_Build_Type BuildType = eEXTERNAL_Build_Type.Free;

    public void SendRequest(eEXTERNAL_REQ_TYPE type, string data = "", Action<eEXTERNAL_REQ_TYPE, string, string> callback = null)
    {
        Debug.Log("[native] " + type + " " + data);
        if (type == eEXTERNAL_REQ_TYPE.InAppConsumable || type == eEXTERNAL_REQ_TYPE.InAppNonConsumable)
            callback?.Invoke(type, data, "false");
        if (type == eEXTERNAL_REQ_TYPE.ApplicationQuit) Application.Quit();
    }
}
