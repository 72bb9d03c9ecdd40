/*
 * Keeps a minimum number of each animal around the player: every frame it counts objects by tag
 * and, for each species below its target (two bears, three of every other kind), creates one
 * prefab at a random offset from the player with the spawner's rotation. At most one of each
 * species appears per frame, so a shortage is refilled over the following frames. A spawned copy
 * is counted only if it carries the matching tag.
 */
using UnityEngine;

public class RandomSpawn : MonoBehaviour
{
    public GameObject bear;
    public GameObject pig;

    public GameObject player;

    public GameObject wolf;

    public GameObject goat;

    public GameObject bull;

    public GameObject dear;

    // Update is called once per frame
    void Update()
    {
        // Found again every frame and stored in the public field that the Initialt methods read.
        player = GameObject.FindGameObjectWithTag("Player");
        GameObject[] Bobjects = GameObject.FindGameObjectsWithTag("bear");//熊
        GameObject[] Pobjects = GameObject.FindGameObjectsWithTag("pig");//野猪
        GameObject[] Wobjects = GameObject.FindGameObjectsWithTag("wolf");//狼
        GameObject[] Gobjects = GameObject.FindGameObjectsWithTag("goat");//胡羊
        GameObject[] BUobjects = GameObject.FindGameObjectsWithTag("bull");//公牛
        GameObject[] Dobjects = GameObject.FindGameObjectsWithTag("dear");//鹿

        //数量动物
        if (Bobjects.Length < 2) //熊
        {
            // Adds one bear per frame until two exist.
            InitialtBears();
        }

        if (Pobjects.Length < 3)  //野猪
        {
            InitialtPigs();
        }

        if (Wobjects.Length < 3) //狼
        {
            InitialtWolf();
        }
        if (Gobjects.Length < 3) //胡羊
        {
            InitialtGoat();
        }

        if (BUobjects.Length < 3) //公牛
        {
            InitialtBull();
        }

        if (Dobjects.Length < 3) //鹿
        {
            InitialtDear();
        }
    }

    public void InitialtBears() //随机生成熊
    {
        // The integer Range excludes the max, so x falls in -150..249 and z in -150..349, while y
        // stays at the player's height.
        int xPos = Random.Range(-150, 250);
        int zPos = Random.Range(-150, 350);
        Instantiate(bear, player.transform.position + new Vector3(xPos, 0, zPos), transform.rotation);
    }


    public void InitialtPigs()//随机生成野猪
    {
        int xPos = Random.Range(-100, 130);
        int zPos = Random.Range(-210, 120);
        Instantiate(pig, player.transform.position + new Vector3(xPos, 0, zPos), transform.rotation);
    }


    public void InitialtWolf()//随机生成狼
    {
        int xPos = Random.Range(-100, 160);
        int zPos = Random.Range(-180, 190);
        Instantiate(wolf, player.transform.position + new Vector3(xPos, 0, zPos), transform.rotation);
    }

    public void InitialtGoat()//随机生成胡羊
    {
        int xPos = Random.Range(-130, 120);
        // z runs from -14 to 139, so goats appear mostly on the +z side of the player.
        int zPos = Random.Range(-14, 140);
        Instantiate(goat, player.transform.position + new Vector3(xPos, 0, zPos), transform.rotation);
    }

    public void InitialtBull()//随机生成公牛
    {
        int xPos = Random.Range(-122, 110);
        int zPos = Random.Range(-54, 140);
        Instantiate(bull, player.transform.position + new Vector3(xPos, 0, zPos), transform.rotation);
    }

    public void InitialtDear()//随机生成鹿
    {
        int xPos = Random.Range(-192, 160);
        int zPos = Random.Range(-134, 140);
        Instantiate(dear, player.transform.position + new Vector3(xPos, 0, zPos), transform.rotation);
    }
}
