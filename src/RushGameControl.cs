/*
 * The last instance to wake is published in a static field.
 */
using UnityEngine;

public class RushGameControl : MonoBehaviour
{
    public static RushGameControl inistace;
    public bool IsRun;

    void Awake()
    {
        inistace = this;
    }
}
