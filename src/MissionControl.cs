/*
 * Mission class with no fields and only an empty constructor.
 */
using UnityEngine;

public class MissionControl
{

    public MissionControl()
    {
        
    }

}
