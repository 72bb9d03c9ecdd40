/*
 * Splash loader. In the FirstLoad scene it waits two seconds, then loads Menu asynchronously with
 * activation held back. Update eases the slider and the percent text toward the load progress, and
 * allows activation once the display reads 100%.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FirstLoad : MonoBehaviour
{
    public Slider progressBar;
    public Text progressAmount;
    void Start()
    {
        progressBar.value = 0;
        if (SceneManager.GetActiveScene().name == "FirstLoad")
        {
            StartCoroutine(WaitSplash());
        }
    }
    AsyncOperation asOp;
    float targetValue;
    float loadSpeed = 1;
    IEnumerator AsyncLoad()
    {
        asOp = SceneManager.LoadSceneAsync("Menu");
        asOp.allowSceneActivation = false;//禁止加载后自己跳转
        yield return asOp;
    }
    private void Update()
    {
        if (asOp != null)
        {
            targetValue = asOp.progress;
            // While allowSceneActivation is false, Unity's progress stops at 0.9, so that value
            // counts as complete.
            if (asOp.progress>=0.9f)
            {
                targetValue = 1;
            }
            if (targetValue != progressBar.value)
            {
                progressBar.value = Mathf.Lerp(progressBar.value,targetValue,Time.deltaTime * loadSpeed);
                // Lerp closes only a fraction of the gap each frame (about 1.7% at 60 fps), so
                // this snap is what lets the display reach exactly 100.
                if (Mathf.Abs(progressBar.value - targetValue) < 0.01f)
                {
                    progressBar.value = targetValue;
                }
            }
            progressAmount.text=((int)(progressBar.value*100))+"%";
            if ((int)(progressBar.value*100) == 100)
            {
                asOp.allowSceneActivation = true;
            }
        }
    }
    IEnumerator WaitSplash()
    {
        yield return new WaitForSeconds(2);
        StartCoroutine(AsyncLoad());
    }
}
