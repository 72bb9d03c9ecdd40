// Stand-in for the payment SDK's bridge (MiliPay). It logs each request and answers unpaid: the
// success callback is never called unless a test sets paid itself. u3dToJava_exit quits.
using UnityEngine;

public delegate void Callback();

public class MiliPay
{
    public static MiliPay Instance = new MiliPay();
    public string isShowShop = "1";
    public string isHeiBao = "0";
    // Only a test's own call sets this.
    public bool paid;

    public void u3dToJava_msg(string code, Callback success, Callback fail)
    {
        Debug.Log("MiliPay request " + code);
        if (paid)
        {
            success?.Invoke();
        }
    }

    public void u3dToJava_exit()
    {
        Application.Quit();
    }
}
