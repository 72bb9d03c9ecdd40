/*
 * Shows the shared eat button and eat bar while the player stays inside this trigger and the
 * parent Dear is dead. It hides both on exit by zeroing their size and scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class DectDear : MonoBehaviour
{
    GameObject player;
    Image eatBt, eatBar;

    void Start()
    {
        eatBt = GameObject.Find("eatButton").GetComponent<Image>();
        eatBar = GameObject.FindGameObjectWithTag("eatprogress").GetComponent<Image>();
        // Start hides both, so the UI begins hidden whichever detector runs first.
        eatBt.rectTransform.sizeDelta = Vector2.zero;
        eatBar.rectTransform.localScale = Vector3.zero;
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player" && GetComponentInParent<Dear>().isDie)
        {
            eatBt.rectTransform.sizeDelta = new Vector2(80, 80);
            eatBar.rectTransform.localScale = Vector3.one;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            eatBt.rectTransform.sizeDelta = Vector3.zero;
            eatBar.rectTransform.localScale = Vector3.zero;
        }
    }
}
