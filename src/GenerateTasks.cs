using UnityEngine;

/// <summary>
/// Keeps exactly one task under sonPos. When the current task destroys itself, a new random one is
/// spawned.
/// </summary>
public class GenerateTasks : MonoBehaviour
{
    public GameObject sonPos;
    GameObject taskR;

    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        // Destroy takes effect at end of frame, so a new task appears on the frame after the old
        // one is removed.
        if(sonPos.transform.childCount<=0)
        {
            SS();
        }
    }
    public void SS()
    {
        
            // The int overload excludes the upper bound, so r is 1..7 and prefabs "task1".."task7"
            // must exist under Resources.
            int r = Random.Range(1, 8);
            taskR = Resources.Load("task" + r) as GameObject;
            Instantiate(taskR,sonPos.transform.position,Quaternion.identity,sonPos.transform);
        
    }
}
