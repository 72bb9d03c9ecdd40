/*
 * Shows the shared eat button and eat bar while the player remains in this trigger and the parent
 * Goat is dead. It hides them again on exit by zeroing size and scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class DectGoat : MonoBehaviour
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
        if (other.tag == "Player" && GetComponentInParent<Goat>().isDie)
        {
            // OnTriggerStay reapplies this on every physics step while the player remains inside.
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
