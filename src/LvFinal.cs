/*
 * Caches the active scene name at Start so Restart reloads that scene, while BackToMenu loads
 * Menu; both call AndroidTool.single.Ad2Func first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LvFinal : MonoBehaviour
{
    string curLvName;
    // Start is called before the first frame update
    void Start()
    {
        curLvName = SceneManager.GetActiveScene().name;
    }
    public void Restart()
    {
        AndroidTool.single.Ad2Func();       
        SceneManager.LoadScene(curLvName);
    }
    public void BackToMenu()
    {
        AndroidTool.single.Ad2Func();       
        SceneManager.LoadScene("Menu");
    }
}
