/*
 * Shows a loading screen for "GameScene". Start finds the progress bar and its label and starts
 * the asynchronous load only when the active scene is "Loading". Update then eases the bar toward
 * the load progress and lets the scene switch only once the bar reads 100%.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadScene : MonoBehaviour {
    //提示プログレスバー
    private Slider progressBar;
    private Text progressAmount;
    //非同期操作
    private AsyncOperation asOp;
    private float targetValue;
    private float loadSpeed = 1f;

    void Start () {
        progressBar = GameObject.Find ("rogressbar").GetComponent<Slider> ();
        progressAmount = GameObject.Find ("progresstext").GetComponent<Text> ();
        progressBar.value = 0;

        if (SceneManager.GetActiveScene ().name == "Loading") {
            StartCoroutine (AsyncLoad ());
        }
    }

    IEnumerator AsyncLoad () {
        //シーンをロードします非同期
        asOp = SceneManager.LoadSceneAsync ("GameScene");
        // With activation held back, Unity's reported progress stops at 0.9 until activation is
        // allowed, which is why Update treats 0.9 as complete.
        asOp.allowSceneActivation = false;
        yield return asOp;
    }

    void Update () {
        if (asOp != null) {
            targetValue = asOp.progress;
            if (asOp.progress >= 0.9f) {
                targetValue = 1;
            }
            if (targetValue != progressBar.value) {
                //プログレスバーのポインタ位置を重量、バー動いた順調に
                progressBar.value = Mathf.Lerp (progressBar.value, targetValue, Time.deltaTime * loadSpeed);
                // Lerp only approaches its target, so a bar within 0.01 is snapped onto it; for
                // example 0.995 becomes 1, which lets the 100% check below pass.
                if (Mathf.Abs (progressBar.value - targetValue) < 0.01f) {
                    progressBar.value = targetValue;
                }
            }
            progressAmount.text = ((int) (progressBar.value * 100)).ToString () + "%";
            // The scene switches only after the displayed value truncates to 100, so the player
            // sees a full bar before leaving.
            if ((int) (progressBar.value * 100) == 100) {
                asOp.allowSceneActivation = true;
            }
        }
    }
}
