/*
 * Shows the shared eat button and eat bar while the player stays inside this trigger and the
 * parent AnimalHP reports isDie. It hides both on exit by zeroing size and scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Detect : MonoBehaviour
{
    GameObject player;
    Image eatBt, eatBar;

    void Start()
    {
        eatBt = GameObject.Find("eatButton").GetComponent<Image>();
        eatBt.rectTransform.sizeDelta = Vector2.zero;
        eatBar = GameObject.FindGameObjectWithTag("eatprogress").GetComponent<Image>();
        eatBar.rectTransform.localScale = Vector3.zero;
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player" && GetComponentInParent<AnimalHP>().isDie == true)
        {
            eatBar.rectTransform.localScale = Vector3.one;
            eatBt.rectTransform.sizeDelta = new Vector2(80, 80);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Every detector drives the same two UI objects, so one detector's exit hides what
            // another showed.
            eatBt.rectTransform.sizeDelta = Vector3.zero;
            eatBar.rectTransform.localScale = Vector3.zero;
        }
    }
}
