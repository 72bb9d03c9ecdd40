/*
 * Plain data holder pairing a gold amount with a name.
 */
using UnityEngine;

public class GameDate
{
    public int Gold;
    public string Name;

}
