/*
 * Holds a static TAG string and an empty static AddType method.
 */
using UnityEngine;

public class JsonManager 
{
    static string TAG = "JsonManager";

    static void AddType(string Key)
    {
    }
}
