/*
 * Shows a warning object for each of two UI bars whenever that bar's fill amount is at or below
 * 0.3 and hides it otherwise. Both warnings start hidden, and each is re-checked every frame on
 * its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class HugThirsNotice : MonoBehaviour
{
    public Image hugBar;
    public Image thrBar;
    public GameObject hugNotice;
    public GameObject thrstyNotice;
    // Start is called before the first frame update
    void Start()
    {
        hugNotice.SetActive(false);
        thrstyNotice.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(hugBar.fillAmount<=0.3f)
        {
            hugNotice.SetActive(true);
        }
        else
        {
            hugNotice.SetActive(false);
        }

        if (thrBar.fillAmount <= 0.3f)
        {
            thrstyNotice.SetActive(true);
        }
        else
        {
            thrstyNotice.SetActive(false);
        }
    }
}
