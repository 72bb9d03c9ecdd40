/*
 * Runs a timed drink task that completes once a DrinkListener reports drinking while the Image
 * tagged "thr" is nearly full. It counts down and shows the time and progress in child Text
 * components. On completion it shows the finish image and XP, calls LevelUp once and destroys
 * itself after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Task6 : MonoBehaviour {
	DrinkListener isdrink;
	public int drinkAmount;

	public int targetAmount = 1;
	public float taskTime = 150;
	Image taskfinish;
	bool canDo = true;
	Text exp;
	Items it;
	public int addExp = 50;

	void Start () {
		it = GameObject.Find ("GameManager").GetComponent<Items> ();
		foreach (Transform i in GetComponentsInChildren<Transform>()) {

			if (i.transform.name == "TaskFinished") {
				taskfinish = i.GetComponent <Image> ();
			}
			if (i.transform.name == "finsishText2") {
				exp = i.GetComponent <Text> ();
			}
		}
		taskfinish.transform.localScale = Vector3.zero;
	}

	void Update ()
	{
		// The listener is searched again every frame and may be missing, which is why the next
		// line tests it before use.
		isdrink = FindObjectOfType<DrinkListener> ();

		if (isdrink && isdrink.isDrink && GameObject.FindGameObjectWithTag ("thr").GetComponent<Image> ().fillAmount >= 0.99f) {
			// The count is set to 1 rather than incremented, so it never goes past 1 however long
			// the condition holds.
			drinkAmount = 1;
		}
			 
		taskTime -= Time.deltaTime;
		if (taskTime <= 0) {
			taskTime = 0;
			Destroy (gameObject);
		}
			
		// For example, the full 150 seconds is shown as "02:30".
		transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Text> ().text = string.Format ("{0:D2}:{1:D2}", (int)taskTime / 60, (int)taskTime % 60);
		transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = drinkAmount + "/" + targetAmount;
		// With the default target of 1, a single qualifying frame is enough to complete the task.
		if (drinkAmount == targetAmount&&canDo) {
			print ("task6 finished");
			taskfinish.transform.localScale = Vector3.one;
			exp.text = addExp + "XP";
			it.LevelUp (addExp);
			canDo = false;
			Destroy (gameObject, 2f);
		}

	}
}
