/*
 * Maps the bazooka's state flags onto its Animator. Setting Attack to true fires the Attack
 * trigger, and setting Die to true sets the Die bool. Setting either to false only stores the
 * flag.
 */
using UnityEngine;

public class AIBazokaDataBiding : MonoBehaviour
{
    public Animator anim;
    int AnimAttack;
    int AnimDie;


    bool attack;
    bool die;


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
    public bool Die
    {
        get
        {
            return die;
        }
        set
        {
            die = value;

            if (value)
            {
                anim.SetBool(AnimDie, true);
            }
        }
    }

    public void Settup()
    {
        // The hashes stay 0 until this runs, which is why AIBazokaControl calls it from Awake.
        AnimAttack = Animator.StringToHash("Attack");
        AnimDie = Animator.StringToHash("Die");
    }
}
