/*
 * Shows the shared eat button and eat bar while the player stays inside this trigger and the
 * parent Wolf is dead. It hides both on exit by setting their size and scale to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class DectWolf : MonoBehaviour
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
        if (other.tag == "Player" && GetComponentInParent<Wolf>().isDie)
        {
            eatBt.rectTransform.sizeDelta = new Vector2(80, 80);
            eatBar.rectTransform.localScale = Vector3.one;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Vector3.zero converts implicitly to the Vector2 that sizeDelta takes.
            eatBt.rectTransform.sizeDelta = Vector3.zero;
            eatBar.rectTransform.localScale = Vector3.zero;
        }
    }
}
