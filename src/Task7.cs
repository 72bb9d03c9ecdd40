/*
 * Runs a timed goat task whose count, killgoatsAmount, is public and is never changed in this
 * class. The class only counts down, shows the time and the count in child Text components, and
 * rewards XP once when the count equals the target. Time running out destroys the object
 * immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class Task7 : MonoBehaviour {
	public int killgoatsAmount;

	public int targetAmount = 2;
	public float taskTime = 150;
	Image taskfinish;
	bool canDo = true;
	Text exp;
	Items it;
	public int addExp = 60;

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
		// The finish image is hidden until completion, and it relies on a child named
		// "TaskFinished" being present.
		taskfinish.transform.localScale = Vector3.zero;
	}
	
	void Update ()
	{
		taskTime -= Time.deltaTime;
		if (taskTime <= 0) {
			taskTime = 0;
			Destroy (gameObject);
		}
		
		transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Text> ().text = string.Format ("{0:D2}:{1:D2}", (int)taskTime / 60, (int)taskTime % 60);
		transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = killgoatsAmount + "/" + targetAmount;
		// canDo stops LevelUp from being called again during the two seconds before destruction.
		if (killgoatsAmount == targetAmount&&canDo) {
			print ("task7 finished");
			taskfinish.transform.localScale = Vector3.one;
			exp.text = addExp + "XP";
			canDo = false;
			it.LevelUp (addExp);
			Destroy (gameObject, 2f);
		}
		
	}
}
