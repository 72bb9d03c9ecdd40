/*
 * Spawns hitPref as a child of this object when HitM is called; Update keeps hitvaluePos on this
 * transform.
 */
using UnityEngine;

public class HitMove : MonoBehaviour
{
    public GameObject hitPref;
    public Transform hitvaluePos;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        hitvaluePos = this.transform;
    }
    public void HitM()
    {
        Instantiate(hitPref, hitvaluePos.transform);
    }
}
