/*
 * Button handlers that pass a tap to AndroidTool.single, one calling KeFu and one calling Quit.
 */
using UnityEngine;

public class KeFuScripts : MonoBehaviour
{
	
	//------------客服按钮---------------
    public void KeFuBtn()
    {
        AndroidTool.single.KeFu();
    }
	
	//------------退出按钮---------------
    public void QuitBtn()
    {
        AndroidTool.single.Quit();
    }
}
