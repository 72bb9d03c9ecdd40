using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Timed task that needs killBullsAmount to reach targetAmount 2 within 150 seconds, showing the
/// countdown and progress each frame. Completion reveals the banner, grants addExp once through
/// Items.LevelUp and schedules removal after two seconds. Running out of time destroys it at once.
/// </summary>
public class Task4 : MonoBehaviour
{
    public int killBullsAmount;
    public int targetAmount = 2;
    public float taskTime = 150;
    Image taskfinish;
    bool canDo = true;
    public int addExp = 80;
    Text exp;
    Items it;
    // Start is called before the first frame update
    void Start()
    {
        it = GameObject.Find("GameManager").GetComponent<Items>();
        foreach (var item in GetComponentsInChildren<Transform>())
        {
            if (item.transform.name == "TaskFinished")
            {
                taskfinish = item.GetComponent<Image>();
            }
            if (item.transform.name == "finsishText2")
            {
                exp = item.GetComponent<Text>();
            }
        }
        // The banner starts at zero scale, so it is invisible but still active until completion
        // sets it back to scale one.
        taskfinish.transform.localScale = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        taskTime -= Time.deltaTime;
        if (taskTime <= 0)
        {
            taskTime = 0;
            Destroy(gameObject);
        }
        // Example: the starting 150 seconds show as 02:30, since 150/60 = 2 and 150%60 = 30.
        transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}", ((int)taskTime) / 60, ((int)taskTime) % 60);

        // The progress text sits on the first child of the first child, and the timer text on that
        // object's first child, so the prefab's child order must keep this layout.
        transform.GetChild(0).GetChild(0).GetComponent<Text>().text = killBullsAmount + "/" + targetAmount;
        if (killBullsAmount == targetAmount && canDo)
        {
            print("task4 finished");
            taskfinish.transform.localScale = Vector3.one;
            exp.text = addExp + "XP";
            canDo = false;
            it.LevelUp(addExp);
            Destroy(gameObject, 2);
        }
    }
}
