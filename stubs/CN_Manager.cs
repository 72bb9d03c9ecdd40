// Stand-in for the notice/ad SDK (CN_Manager): it only logs the notice asked for.
using UnityEngine;

public static class CN_Manager
{
    public static void ShowNotice(int id)
    {
        Debug.Log("CN_Manager notice " + id);
    }
}
