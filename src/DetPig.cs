/*
 * Shows the shared eat button and eat bar while the player stays inside this trigger and the
 * parent Pig is dead. It hides both on exit by zeroing their size and scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetPig : MonoBehaviour
{
    GameObject player;
    Image eatBt, eatBar;

    void Start()
    {
        eatBt = GameObject.Find("eatButton").GetComponent<Image>();
        eatBar = GameObject.FindGameObjectWithTag("eatprogress").GetComponent<Image>();
        eatBt.rectTransform.sizeDelta = Vector2.zero;
        eatBar.rectTransform.localScale = Vector3.zero;
    }

    private void OnTriggerStay(Collider other)
    {
        // GetComponentInParent also checks this object itself before its parents.
        if (other.tag == "Player" && GetComponentInParent<Pig>().isDie)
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
