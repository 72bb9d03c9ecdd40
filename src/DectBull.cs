/*
 * Shows the shared eat button and eat bar while the player stays inside this trigger and the
 * parent Bull is dead. It hides both when the player leaves, by zeroing size and scale rather than
 * deactivating them.
 */
using UnityEngine;
using UnityEngine.UI;

public class DectBull : MonoBehaviour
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
        if (other.tag == "Player" && GetComponentInParent<Bull>().isDie)
        {
            eatBt.rectTransform.sizeDelta = new Vector2(80, 80);
            eatBar.rectTransform.localScale = Vector3.one;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Exit hides the UI whether or not the bull is dead.
            eatBt.rectTransform.sizeDelta = Vector3.zero;
            eatBar.rectTransform.localScale = Vector3.zero;
        }
    }
}
