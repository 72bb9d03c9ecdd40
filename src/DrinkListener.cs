/*
 * Drives a hold-to-drink meter. Pointer down starts a hold, and each Update LongPress plays the
 * player's eat animation; after e seconds of holding, it fills drinkBar at speed per second.
 * Releasing resets the timer, the bar and the animation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DrinkListener : MonoBehaviour , IPointerDownHandler, IPointerUpHandler
{
    public Image drinkBar,thrProgress;
    Animator anm;
    private float s;
    private bool isLongStart;
    private bool isplayerPreesDown;
    public bool isDrink;
    /// <summary>
    /// With the defaults e = 2 and speed = 0.2, a full bar takes 2 + 5 = 7 seconds of holding.
    /// </summary>
    public float speed = 0.2f;
    public float e = 2f;

    void Start()
    {
        anm = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        drinkBar.fillAmount = 0;
    }
       public void  OnPointerDown(PointerEventData eventData)
    {
        isplayerPreesDown = true;
        isDrink = true;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        drinkBar.fillAmount = 0;
        isLongStart = false;
        isplayerPreesDown = false;
        s = 0;
        anm.SetBool("eat",false);
        isDrink = false;
    }
    void Update()
    {
        LongPress();
        if (drinkBar.fillAmount>=1)
        {
            thrProgress.fillAmount += 1;
        }
    }
    void LongPress()
    {
        if (isplayerPreesDown)
        {
            anm.SetBool("eat",true);
            s += Time.deltaTime;
            if (s>=e)
            {
                isLongStart = true;
                drinkBar.fillAmount += speed * Time.deltaTime;
            }
        }
    }
}
