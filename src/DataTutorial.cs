/*
 * Plain serializable record of public fields; it has no methods or logic.
 */
using System;
[Serializable]
public class DataTutorial
{
    public int id;
    public string key;
    public string pathObject;
    public bool isShowBG;
    public bool isIgnoreNextStep;
    public float timedelay;
    public string detailDescription;
}
