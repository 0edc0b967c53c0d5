// Stand-in for the ASC SDK's ASCSDKInterface: the publisher's login, billing and ads; nothing is charged or shown, answers come a frame later.
using System.Collections.Generic;
using StubsCommon;
using UnityEngine;

public class ASCSDKInterface
{
    public delegate void LoginSucHandler(ASCLoginResult result);

    public delegate void LogoutHandler();

    public delegate void PayCallBackHandler(string productId, bool success);

    public delegate void VideoCallBackHandler(bool watched);

    static ASCSDKInterface instance;
    static readonly List<string> calls = new List<string>();

    public LoginSucHandler OnLoginSuc;
    public LogoutHandler OnLogout;
    public PayCallBackHandler OnPayCallBack;
    public VideoCallBackHandler OnVideoCallBack;

    static ASCSDKInterface()
    {
        EngineHost.OnReset += () =>
        {
            instance = null;
            calls.Clear();
            AnswerPaid = false;
        };
    }

    public static ASCSDKInterface Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ASCSDKInterface();
            }
            return instance;
        }
    }

    /// <summary>For tests only: payments answer paid while this is true. Nothing in the game sets it.</summary>
    public static bool AnswerPaid { get; set; }

    /// <summary>For tests: the calls made to the SDK, e.g. "Pay crystals_1", "ShowBanner".</summary>
    public static IReadOnlyList<string> Calls
    {
        get { return calls; }
    }

    public void Init()
    {
        calls.Add("Init");
    }

    /// <summary>The player is logged in: OnLoginSuc answers success.</summary>
    public void Login()
    {
        calls.Add("Login");
        SdkAnswers.Later(() =>
        {
            if (OnLoginSuc != null)
            {
                OnLoginSuc(new ASCLoginResult { isSuc = true });
            }
        });
    }

    /// <summary>Answers through OnPayCallBack: unpaid, unless a test set AnswerPaid.</summary>
    public void Pay(ASCPayParams data)
    {
        calls.Add("Pay " + data.productId);
        bool paid = AnswerPaid;
        SdkAnswers.Later(() =>
        {
            if (OnPayCallBack != null)
            {
                OnPayCallBack(data.productId, paid);
            }
        });
    }

    public bool IsReadyVideo()
    {
        return true;
    }

    /// <summary>A rewarded video: OnVideoCallBack answers that it was watched.</summary>
    public void ShowVideo()
    {
        calls.Add("ShowVideo");
        SdkAnswers.Later(() =>
        {
            if (OnVideoCallBack != null)
            {
                OnVideoCallBack(true);
            }
        });
    }

    public void ShowInters()
    {
        calls.Add("ShowInters");
    }

    public void ShowBanner()
    {
        calls.Add("ShowBanner");
    }

    public void HideBanner()
    {
        calls.Add("HideBanner");
    }

    /// <summary>The publisher's gift bag screen: recorded, nothing is shown.</summary>
    public void GiftBag()
    {
        calls.Add("GiftBag");
    }

    /// <summary>The player's info for the publisher: recorded, nothing is sent.</summary>
    public void SendUserInfo()
    {
        calls.Add("SendUserInfo");
    }
}
