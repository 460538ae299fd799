/*
 * Holds one wave's enemy ID, enemy count and wave time.
 */
using UnityEngine;

public class WaveDailyData  {
    public int enemyId;
    public int enemyAmount;
    public float waveTime;

    

}
