// Stand-in for the phone side (AndroidTool): ads and the customer-service page only log; a
// rewarded ad is taken as watched to its end and calls back; Quit quits.
using System;
using UnityEngine;

public enum AndroidToolEnum
{
    AddCoins,
    LockLev
}

public class AndroidTool
{
    public static AndroidTool single = new AndroidTool();

    public void KeFu()
    {
        Debug.Log("AndroidTool customer service");
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void Ad2Func()
    {
        Debug.Log("AndroidTool interstitial ad");
    }

    public void CallAdEvent(AndroidToolEnum kind, Action back)
    {
        Debug.Log("AndroidTool rewarded ad " + kind);
        back();
    }
}
