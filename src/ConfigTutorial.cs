/*
 * ScriptableObject asset listing tutorial steps, each step a serializable list of DataTutorial
 * entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ConfigTutorialRecord 
{
    public List<DataTutorial> Datas;
}

public class ConfigTutorial : ScriptableObject
{
    public List<ConfigTutorialRecord> lsSteps;
}
