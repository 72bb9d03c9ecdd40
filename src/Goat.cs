/*
 * Goat behaviour run from Update. The goat walks toward the player when far away, dies at zero Hp
 * and reports the kill to every Task7, and can be eaten by the player once dead. On a one-second
 * timer, it damages the player's hp bar during its attack state and awards experience once through
 * Items. Hurted is the entry point for outside damage.
 */
using UnityEngine;
using UnityEngine.UI;

public class Goat : MonoBehaviour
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
    int goatdieExp = 0;
    Text expaddtext;

    void Start()
    {
        // Random.Range with ints excludes the upper bound, so the reward is 15 to 19.
        goatdieExp = 15 + Random.Range(0,5);
        anm = GetComponent<Animator>();
        it = GameObject.Find("GameManager").GetComponent<Items>();
        expaddtext = GameObject.Find("expaddtext").GetComponent<Text>();
    }
    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        float distanceContro = Vector3.Distance(player.transform.position, transform.position);
        AnimatorStateInfo info = anm.GetCurrentAnimatorStateInfo(0);
        // Reads this goat's own animator, layer 0; the flag feeds the timed damage check below.
        isplayatk = info.IsName("attack");
        if (distanceContro >= 5f)
        {
            anm.SetBool("goatatk",false);
        }
        if (!isDie && distanceContro >= 34f)
        {
            transform.Translate(Vector3.forward * fspeed * Time.deltaTime);
            transform.LookAt(player.transform);
            anm.SetBool("walk", true);
        }
        else
        {
            anm.SetBool("walk",false);
        }
        //异常回调，防止意外死亡
        if (transform.position.y < -30f)
        {
            Destroy(gameObject,1);
        }
        if (transform.position.y <-10f )
        {
            Destroy(gameObject, 1);
        }
        //血量为0死亡
        if (Hp<=0)
        {
            isDie = true;
            canBeEat=true;
            GetComponent<BoxCollider>().isTrigger = true;
            GetComponent<Rigidbody>().useGravity = false;
            // canplay makes the Task7 count and the die trigger fire once, while the flags above
            // are set again every frame.
            if (canplay)
            {
                Task7[] st = FindObjectsOfType<Task7>();
                foreach (var item in st)
                {
                    item.killgoatsAmount++;
                }
                anm.SetTrigger("die");
                canplay = false;
            }
        }
        if (player.GetComponent<Move>().isEat == true && canBeEat && distanceContro < distance)
        {
            // This repeats every frame until the delayed Destroy takes effect; fillAmount is
            // clamped at 1.
            GameObject.FindGameObjectWithTag("hug").GetComponent<Image>().fillAmount += 1;
            Destroy(gameObject,0.8f);
        }
        s += Time.deltaTime;
        // Everything below runs at most once per e seconds (1 by default), so the kill experience
        // can lag the death by up to a second.
        if (s<e)
        {
            return;
        }
        canhit = true;
        s = 0;
        //攻击判定
        if (isplayatk==true && canhit)
        {
            GameObject.FindGameObjectWithTag("hp").GetComponent<Image>().fillAmount -= 0.04f;
        }
        //击杀加经验
        if (Hp<=0)
        {
            if (canAddPlayerExp)
            {
                it.LevelUp(goatdieExp);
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
            anm.SetBool("goatatk",true);      
        }
    }
}
