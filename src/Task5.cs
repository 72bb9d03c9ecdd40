/*
 * Runs a timed task that counts up runAmount while the player's Move reports isRun. Each frame it
 * shows the remaining time and the progress in child Text components. When the target is reached
 * it reveals the finish image, shows the XP text, grants the XP once through Items.LevelUp and
 * removes itself two seconds later. If the timer runs out first, the object is destroyed at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Task5 : MonoBehaviour {

	public float runAmount;

	public int targetAmount = 1000;
	public float taskTime = 200;

	Move player;
	Image taskfinish;
	bool canDo = true;
	Text exp;
	Items it;
	public int addExp = 50;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Move> ();
		it = GameObject.Find ("GameManager").GetComponent<Items> ();
		foreach (Transform i in GetComponentsInChildren<Transform>()) {

			if (i.transform.name == "TaskFinished") {
				taskfinish = i.GetComponent <Image> ();
			}
			if (i.transform.name == "finsishText2") {
				exp = i.GetComponent <Text> ();
			}
		}
		// Start needs children named "TaskFinished" and "finsishText2"; the finish image stays
		// hidden at zero scale until the task is done.
		taskfinish.transform.localScale = Vector3.zero;
	}
	
	void Update ()
	{
		
		// The clamp runs before this frame's increment, so the value can pass 1000 by one frame's
		// gain.
		if (runAmount >= 1000) {
			runAmount = 1000;
		}
			
		if (player.isRun) {
			// At 15 per second, the default target of 1000 takes about 67 seconds of running, well
			// inside 200 seconds.
			runAmount += 15 * Time.deltaTime;
		}
		
		taskTime -= Time.deltaTime;
		if (taskTime <= 0) {
			taskTime = 0;
			Destroy (gameObject);
		}

		// The time is shown as minutes and seconds, for example 125.7 becomes 125 and is shown as
		// "02:05".
		transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Text> ().text = string.Format ("{0:D2}:{1:D2}", (int)taskTime / 60, (int)taskTime % 60);
		transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = (int)runAmount + "/" + targetAmount;
		// canDo keeps the reward to a single grant while the object lives on for its two second
		// delay.
		if (runAmount >= targetAmount&&canDo) {
			print ("task5 finished");
			taskfinish.transform.localScale = Vector3.one;
			exp.text = addExp + "XP";
			canDo = false;
			it.LevelUp (addExp);
			Destroy (gameObject, 2f);
		}

	}
}
