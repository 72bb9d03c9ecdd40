/*
 * Fades this Text's alpha from 0 to 1 and back, every two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontsAlpha : MonoBehaviour
{
    Text t;
    private float _a;
    void Start()
    {
        t = GetComponent<Text>();
    }
    void Update()
    {
       float a = Mathf.PingPong(Time.time,1);
        t.color = new Color(t.color.r,t.color.g,t.color.b,a);
    }
}
