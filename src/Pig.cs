/*
 * Runs one wild animal: each frame it finds the Player, measures the distance, walks toward the
 * player while alive and at least 44 units away, and tracks its own Hp. Move's trigger code lowers
 * Hp through Hurted; at zero the animal becomes a trigger without gravity, raises every Task1's
 * kill count once and plays its death. While it is dead and within distance, the player's
 * Move.isEat fills the hunger bar and destroys it. A timer limits the last part of Update to once
 * per second, where attack damage and experience are applied.
 */
using UnityEngine;
using UnityEngine.UI;
public class Pig : MonoBehaviour
{
    //移动速度
    public float fspeed = 0.6F;

    private Animator anm;
    //生命值
    public float Hp = 150f;

    //是否死亡
    public bool isDie;
    public bool canBeEat;

    private GameObject player;

    private bool isplayatk;
    private bool canhit;

    //游戏发送伤害的时间差
    private float s;
    public float distance = 5;

    //游戏发送伤害的间隔
    private float e = 1;

    private bool canplay = true;

    //获取物品掉落脚本
    private Items it;
    //获取动物死亡获得经验值的最小值
    private int pigdieExp;

    private bool canAddPlayerExp = true;

    //显示文字的地方
    private UnityEngine.UI.Text expaddtext;
    // Use this for initialization
    void Start()
    {

        // The integer Range excludes 5, so the reward is 10 to 14.
        pigdieExp = 10 + Random.Range(0, 5);
        anm = GetComponent<Animator>();
        it = GameObject.Find("GameManager").GetComponent<Items>();
        expaddtext = GameObject.Find("expaddtext").GetComponent<UnityEngine.UI.Text>();
    }

    // Update is called once per frame
    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        float LookOver = Vector3.Distance(player.transform.position, this.transform.position);
        AnimatorStateInfo stateInfo = anm.GetCurrentAnimatorStateInfo(0);
        // Damage to the player follows the attack animation state on layer 0, not the pigatk bool.
        isplayatk = stateInfo.IsName("attack");
        if (LookOver >= 5)
        {
            anm.SetBool("pigatk", false);
        }

        //遇见玩家 走过去
        if (isDie == false && LookOver >= 44)
        {
            this.transform.Translate(Vector3.forward * fspeed * Time.deltaTime);
            this.transform.LookAt(player.transform);

            anm.SetBool("walk", true);
        }
        else
        {
            anm.SetBool("walk", false);
        }

        //地面回收掉落物
        if (transform.position.y < -30)
        {
            Destroy(this.gameObject, 1f);
        }


        //野猪死亡
        if (transform.position.y < -10)
        {
            Destroy(this.gameObject, 1f);//毁掉野猪
        }

        if (Hp <= 0)
        {
            isDie = true;
            canBeEat = true;
            // As a trigger without gravity, the body neither falls nor pushes while it waits to be
            // eaten.
            GetComponent<BoxCollider>().isTrigger = true;
            GetComponent<Rigidbody>().useGravity = false;

            if (canplay)
            {
                //遍历所有任务
                Task1[] Ts = FindObjectsOfType<Task1>();
                foreach (Task1 T in Ts)
                {
                    T.killPigsAmount++;
                }
                anm.SetTrigger("die");
                // Keeps the task count and the death trigger to a single run, although Hp stays at
                // or below zero on every later frame.
                canplay = false;
            }
        }

        // isEat is true while the player holds eat with a full progress bar, so the dead animal
        // within reach is consumed each frame until it is destroyed.
        if (player.GetComponent<Move>().isEat)
        {
            if (canBeEat && LookOver < distance)
            {
                //吃掉 加饱食度
                GameObject.FindGameObjectWithTag("hug").GetComponent<UnityEngine.UI.Image>().fillAmount += 1f;

                // The hunger gain of 1 fills the clamped bar, and the 0.8 s delay lets that gain
                // repeat on each frame until destruction.
                Destroy(this.gameObject, 0.8f);
            }

        }
        //方法：函数执行频率低
        s += Time.deltaTime;
        //如果游戏发送伤害的时间差小于游戏发送伤害的间隔
        if (s < e)
        {
            // Everything below runs at most once per e seconds; with e = 1, an attacking animal
            // removes 0.04 of the health bar per second, 25 s from full.
            return;
        }

        //打开可以攻击的开关
        canhit = true;
        //让游戏发送伤害的时间差==0
        s = 0;    

        //野猪的攻击动画 为true 并且 canhit 为true
        if (isplayatk && canhit)
        {
            GameObject.FindGameObjectWithTag("hp").GetComponent<UnityEngine.UI.Image>().fillAmount -= 0.04f;
        }
        //野猪死亡
        if (Hp <= 0)
        {
            if (canAddPlayerExp)
            {
                
                // Experience is granted on the first timed tick after death and then turned off by
                // canAddPlayerExp.
                it.LevelUp(pigdieExp);//玩家经验值增加

            }
            canAddPlayerExp = false;
        }
    }



    //被攻击
    public void Hurted(float hit)
    {
        // Hits after death are ignored; player is the one cached by Update, so Update must have
        // run at least once before a hit.
        if (isDie==false)
        {
            Hp -= hit;
            this.transform.LookAt(player.transform);
            anm.SetBool("pigatk", true);
        }
        
    }
}
