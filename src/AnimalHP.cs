using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bear: the strongest animal. It walks toward the player, hurts the player through
/// Move.BeHited while it plays its attack animation, and grants experience and food when killed.
/// </summary>
public class AnimalHP : MonoBehaviour
{
    Animator anm;
    public float fspeed = 0.6f;
    public float Hp = 200f;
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
    int beardieExp = 0;
    Text expaddtext;

    void Start()
    {
        // Kill experience is 40 to 49, because integer Random.Range excludes the upper bound.
        beardieExp = 40 + Random.Range(0, 10);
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
            anm.SetBool("bearatk", false);
        }
        // Only a living bear at least 40 units away walks toward the player.
        if (!isDie && distanceContro >= 40f)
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
            // canplay makes the Task3 counters and the die trigger fire once.
            if (canplay)
            {
                Task3[] st = FindObjectsOfType<Task3>();
                foreach (var item in st)
                {
                    item.killBearsAmount++;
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
            // The bear's hit is scaled by the player's levels.
            player.GetComponent<Move>().BeHited(0.06f);
        }
        if (Hp <= 0)
        {
            if (canAddPlayerExp)
            {
                it.LevelUp(beardieExp);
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
            anm.SetBool("bearatk", true);
        }
    }
}
