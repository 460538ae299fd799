using System;

[Serializable]
public class ConfigDefault
{
    public float timeRecoveryNeedle;
    public int goldDropIngameValue;
    public int goldDropDailyIngameValue;
}
