/*
 * Loading-screen driver for level mode. In the LoadLvMode scene it immediately starts loading
 * LevelMode asynchronously, with activation held. Update eases the slider toward the load
 * progress, writes the integer percent, and lets the scene activate once that reaches 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadLvMode : MonoBehaviour
{
    Slider progressBar;
    Text progressAmount;
    void Start()
    {
        progressBar = GameObject.Find("rogressbar").GetComponent<Slider>();
        progressAmount = GameObject.Find("progresstext").GetComponent<Text>();
        progressBar.value = 0;
        if (SceneManager.GetActiveScene().name == "LoadLvMode")
        {
            StartCoroutine(AsyncLoad());
        }
    }
    AsyncOperation asOp;
    float targetValue;
    float loadSpeed = 1;
    IEnumerator AsyncLoad()
    {
        asOp = SceneManager.LoadSceneAsync("LevelMode");
        asOp.allowSceneActivation = false;//禁止加载后自己跳转
        yield return asOp;
    }
    private void Update()
    {
        if (asOp != null)
        {
            targetValue = asOp.progress;
            // Held loads report at most 0.9, so that value is mapped to a full bar.
            if (asOp.progress>=0.9f)
            {
                targetValue = 1;
            }
            if (targetValue != progressBar.value)
            {
                progressBar.value = Mathf.Lerp(progressBar.value,targetValue,Time.deltaTime * loadSpeed);
                if (Mathf.Abs(progressBar.value - targetValue) < 0.01f)
                {
                    progressBar.value = targetValue;
                }
            }
            progressAmount.text=((int)(progressBar.value*100))+"%";
            // Truncation means 0.995 still reads 99; only the snap to the target makes this reach
            // 100.
            if ((int)(progressBar.value*100) == 100)
            {
                asOp.allowSceneActivation = true;
            }
        }
    }
}
