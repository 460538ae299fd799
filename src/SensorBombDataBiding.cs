using UnityEngine;

/// <summary>
/// Fires the Attack trigger on a mine's Animator when Attack is set to true. The stored flag also
/// marks the mine as fired for SensorBombControl. Settup must run first.
/// </summary>
public class SensorBombDataBiding : MonoBehaviour
{
    public Animator anim;
    int AnimAttack;
    private bool attack;

    public bool Attack
    {
        get
        {
            return attack;
        }
        set
        {
            attack = value;

            if (value)
            {
                anim.SetTrigger(AnimAttack);
            }
        }
    }

    public void Settup()
    {
        AnimAttack = Animator.StringToHash("Attack");
    }
}
