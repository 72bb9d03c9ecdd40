/*
 * Controls a wolf that walks toward the player when far away, takes damage through Hurted and dies
 * at zero Hp. On death it raises killWolvesAmount on every Task2, can be eaten by a nearby player
 * and grants XP once. Player damage and the XP grant run on a one second tick driven by s and e.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wolf : MonoBehaviour {
	Animator anm;
	public float fspeed = 0.6f;
	public bool isDie;
	public float Hp = 100;
	bool canplay = true;
	public bool canBeEat;
	public float distance = 5;
	GameObject player;
	bool isplayatk;
	float s;
	float e = 1;
	bool canhit;
	Items it;
	bool canAddPlayerExp = true;
	int wolfdieExp;
	Text expaddtext;
	Image eatBt;

	void Start () {
		eatBt = GameObject.Find ("eatButton").GetComponent<Image>();
		anm = GetComponent<Animator> ();
		it = GameObject.Find ("GameManager").GetComponent<Items> ();
		expaddtext = GameObject.Find ("expaddtext").GetComponent<Text>();
		// Random.Range with ints excludes the upper bound, so the reward falls between 30 and 39.
		wolfdieExp = 30 + Random.Range (0, 10);
	}
	
	void Update () {
		player = GameObject.FindGameObjectWithTag ("Player");

		float dis = Vector3.Distance (player.transform.position, transform.position);
		AnimatorStateInfo stateinfo = anm.GetCurrentAnimatorStateInfo (0);

		isplayatk = stateinfo.IsName ("attack");
		// The attack flag that Hurted sets is cleared once the player is 5 or more units away.
		if (dis >= 5) {
			anm.SetBool ("wolfatk", false);
		}
		if ( !isDie&&dis >= 30) {
			// The wolf moves only when 30 or more units away, and it moves along its previous
			// facing before turning toward the player.
			transform.Translate(Vector3.forward * fspeed * Time.deltaTime);
			transform.LookAt (player.transform);
			anm.SetBool("walk",true);
		} else {
			anm.SetBool("walk",false);
		}

		if (transform.position.y <-30) {
			Destroy (gameObject, 1);
		}
		if (transform.position.y < -10) {
			Destroy (gameObject, 1);
		}	

		if (transform.position.y < -10) {
			Destroy (gameObject, 1);
		}

		if (Hp <= 0) {
			isDie = true;
			canBeEat = true;
			GetComponent<BoxCollider> ().isTrigger = true;
			GetComponent<Rigidbody> ().useGravity = false;
			// Hp stays at or below zero on every later frame, so canplay limits the Task2 counting
			// and the die trigger to a single time.
			if (canplay) {
				Task2[] a = FindObjectsOfType<Task2> ();
				foreach (Task2 i in a) {
					i.killWolvesAmount++;
				}
				anm.SetTrigger ("die");
				canplay = false;
			}
		}
		if (player.GetComponent<Move> ().isEat && canBeEat && dis < distance) {
			// Eating needs a dead wolf within distance, 5 by default; it adds 1 to the fill of the
			// "hug" image, and Unity clamps that fill to the 0 to 1 range.
			GameObject.FindGameObjectWithTag ("hug").GetComponent<Image> ().fillAmount++;
			Destroy (gameObject, 0.8f);
		}

		s += Time.deltaTime;
		// Everything below runs once per e seconds, so the player loses 0.045 of hp fill per
		// second while the attack state plays.
		if (s < e) {
			return;
		}
		canhit = true;
		s = 0;
		if (isplayatk && canhit) {
			GameObject.FindGameObjectWithTag ("hp").GetComponent<Image> ().fillAmount -= 0.045f;
		}
		if (Hp <= 0) {
			// XP is granted on the first tick after death, which can be up to a second after Hp
			// reaches zero.
			if (canAddPlayerExp) {
				it.LevelUp (wolfdieExp);
			} 
			canAddPlayerExp = false;
		} 
	}

	public void Hurted (float hit)
	{
		// Hits after death are ignored; a hit turns the wolf toward the player seen in the last
		// Update and starts its attack.
		if (!isDie) {
			Hp -= hit;
			transform.LookAt(player.transform);
			anm.SetBool("wolfatk",true);
		}

	}
}
