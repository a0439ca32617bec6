/*
 * A bot that enemies always target and that runs its state logic every frame.
 */
using UnityEngine;

public class Swat : Bot {
    public override bool isEnemyShouldTargetThisBot ()
    {
        return true;
    }

    void Update () {
        StateBehaviour ();
    }

   
}
