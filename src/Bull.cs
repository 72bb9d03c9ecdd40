using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bull. It walks toward the player, hurts the player through
/// Move.BeHited while it plays its attack animation, and grants experience and food when killed.
/// </summary>
public class Bull : MonoBehaviour
{
    Animator anm;
    public float fspeed = 0.6f;
    public float Hp = 150f;
    public bool isDie;
    public bool canBeEat;
    GameObject player;
    bool isplayatk;
    bool canhit;
    bool canplay = true;
    public float distance = 5f;
    float s, e = 1;
    Items it;
    bool canAddPlayerExp = true;
    int bulldieExp = 0;
    Text expaddtext;

    void Start()
    {
        // Kill experience is 20 to 29, because integer Random.Range excludes the upper bound.
        bulldieExp = 20 + Random.Range(0, 10);
        anm = GetComponent<Animator>();
        it = GameObject.Find("GameManager").GetComponent<Items>();
        expaddtext = GameObject.Find("expaddtext").GetComponent<Text>();
    }
    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        float distanceContro = Vector3.Distance(player.transform.position, transform.position);
        AnimatorStateInfo info = anm.GetCurrentAnimatorStateInfo(0);
        isplayatk = info.IsName("attack");
        if (distanceContro >= 5f)
        {
            anm.SetBool("bullatk", false);
        }
        // Only a living bull at least 36 units away walks toward the player.
        if (!isDie && distanceContro >= 36f)
        {
            transform.Translate(Vector3.forward * fspeed * Time.deltaTime);
            transform.LookAt(player.transform);
            anm.SetBool("walk", true);
        }
        else
        {
            anm.SetBool("walk", false);
        }
        if (transform.position.y < -30f)
        {
            Destroy(gameObject, 1);
        }
        if (transform.position.y < -10f)
        {
            Destroy(gameObject, 1);
        }
        if (Hp <= 0)
        {
            isDie = true;
            canBeEat = true;
            GetComponent<BoxCollider>().isTrigger = true;
            GetComponent<Rigidbody>().useGravity = false;
            // canplay makes the Task4 counters and the die trigger fire once.
            if (canplay)
            {
                Task4[] st = FindObjectsOfType<Task4>();
                foreach (var item in st)
                {
                    item.killBullsAmount++;
                }
                anm.SetTrigger("die");
                canplay = false;
            }
        }
        if (player.GetComponent<Move>().isEat == true && canBeEat && distanceContro < distance)
        {
            GameObject.FindGameObjectWithTag("hug").GetComponent<Image>().fillAmount += 1;
            Destroy(gameObject, 0.8f);
        }
        // The code below runs once per second of accumulated time.
        s += Time.deltaTime;
        if (s < e)
        {
            return;
        }
        canhit = true;
        s = 0;
        if (isplayatk == true && canhit)
        {
            // The bull's hit is scaled by the player's levels.
            player.GetComponent<Move>().BeHited(0.05f);
        }
        if (Hp <= 0)
        {
            if (canAddPlayerExp)
            {
                it.LevelUp(bulldieExp);
            }
            canAddPlayerExp = false;
        }
    }
    public void Hurted(float hit)
    {
        if (!isDie)
        {
            Hp -= hit;
            transform.LookAt(player.transform);
            anm.SetBool("bullatk", true);
        }
    }
}
