/*
 * Base class for every defence. It holds the shared stats, the enemy snapshot list, slot
 * positioning, damage, slowing, the health bar, death handling and sound. Settup must run first:
 * it creates lsEnemy_ and reads config, level and value. SetPosition then picks slot positions and
 * range values based on which other defences the mission has. Each enemy's rangerAttack is shared:
 * live defences push it up through UpRangerAttack, and a dying one caps it through
 * DownRangerAttack. value is used as damage per hit, slow percentage and health bonus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DefenceControl : MonoBehaviour
{
    public float currentHP;
    public float maxHP;
    public float value;
    public int level;
    public float timeAttack;
    public float radius;
    public float delay;

    public Image healthBar;
    public Renderer render;
    public ConfigDefenceRecord config;
    public List<EnemyControl> lsEnemy_;
    public bool isDie;

    public Vector3 posUp;
    public Vector3 posDown;

    public float ranger_;
    public float rangerAtt;
    public AudioClip attackSound;
    public AudioClip dieSound;

    public AudioSource audioSource;

    private bool isBunBar;
    private bool isNotAll;


    public virtual void Settup(ConfigDefenceRecord config_, int level_)
    {
        // Subclasses clear and refill this list on every scan, and it exists only after Settup has
        // run.
        lsEnemy_ = new List<EnemyControl>();

        render.sortingLayerName = "default";

        config = config_;
        level = level_;
        value = config.GetValueRecords()[level];
    }

    /// <summary>
    /// Cases: if the mission has an id 1 or 5 defence and also an id 2 defence, the slots stay put
    /// with ranger_ 5 and rangerAtt 0. If it has only one of those kinds, the slots shift 0.5 left
    /// with ranger_ 4.5 and rangerAtt 0.5. If it has none, they shift 1 left with ranger_ 4 and
    /// rangerAtt 1.
    /// </summary>
    public virtual void SetPosition()
    {
        posUp = ScenceConfig.instance.posDefenceUp.position;
        posDown = ScenceConfig.instance.posDefenceDown.position;

        ranger_ = 5;
        rangerAtt = 0f;

        foreach (var dfence in DataMissionManager.instance.lsDefence)
        {
            if (dfence.config.id == 1)
            {
                foreach (var dfence1 in DataMissionManager.instance.lsDefence)
                {
                    if (dfence1.config.id == 2)
                    {
                        isBunBar = true;
                        break;
                    }
                }
            }
            else if (dfence.config.id == 5)
            {
                foreach (var dfence1 in DataMissionManager.instance.lsDefence)
                {
                    if (dfence1.config.id == 2)
                    {
                        isBunBar = true;
                        break;
                    }
                }
            }
        }

        // isBunBar and isNotAll are not reset here, so once set they stay set for later calls.
        if (!isBunBar)
        {
            foreach (var dfence in DataMissionManager.instance.lsDefence)
            {
                if (dfence.config.id == 1)
                {
                    SetPosBunBar();
                    isNotAll = true;
                    break;
                }
                else if (dfence.config.id == 5)
                {
                    SetPosBunBar();
                    isNotAll = true;
                    break;
                }
                else if (dfence.config.id == 2)
                {
                    SetPosBunBar();
                    isNotAll = true;
                    break;
                }
            }

            if (!isNotAll)
            {
                posUp = new Vector3(posUp.x - 1, posUp.y, posUp.z);
                posDown = new Vector3(posDown.x - 1, posDown.y, posDown.z);

                ranger_ = 4;
                rangerAtt = 1;
            }
        }
    }


    private void SetPosBunBar()
    {
        posUp = new Vector3(posUp.x - 0.5f, posUp.y, posUp.z);
        posDown = new Vector3(posDown.x - 0.5f, posDown.y, posDown.z);

        ranger_ = 4.5f;
        rangerAtt = 0.5f;
    }

    public virtual void MakeSlow(EnemyControl enemy)
    {
        if (enemy != null && !enemy.slowed)
        {
            enemy.slow = value;
            // Example: speedMove 4 with value 25 becomes 3, and MakeNormal divides by 0.75 to give
            // 4 again. The slowed flag stops the slow from stacking.
            enemy.speedMove = enemy.speedMove - (enemy.speedMove * value / 100f);
            enemy.slowed = true;
        }
    }

    public virtual void MakeNormal(EnemyControl enemy)
    {
        if (enemy != null && enemy.slowed)
        {
            enemy.slow = 0f;
            enemy.speedMove = enemy.speedMove / (1 - value / 100f);
            enemy.slowed = false;
        }
    }

    public virtual void PlusHealth()
    {
        PlayerControl.instance.health += value;
        PlayerControl.instance.maxHealth += value;
    }

    public virtual void DamageEnemy(EnemyControl enemy)
    {
        // The multi-kill check runs even when the enemy is null or already dead.
        IngameUi.instance.CheckMultiKill();

        if (enemy != null && enemy.currentHP > 0)
        {
            enemy.OnDamage(value, DamageType.Normal);
        }
    }

    public virtual void OnDamage(float damage)
    {
        currentHP -= damage;
        healthBar.fillAmount = currentHP / maxHP;
        StopCoroutine("ShowHealthBar");
        // Restarting the coroutine on each hit resets the bar to fully visible and starts its fade
        // again.
        StartCoroutine("ShowHealthBar", healthBar);
    }

    public virtual void LightEnemy(EnemyControl enemy)
    {
        IngameUi.instance.CheckMultiKill();

        if (enemy != null && enemy.currentHP > 0f)
        {
            enemy.LightDamage(value, 0.5f);
        }
    }

    public virtual void OnDead()
    {
        // Each enemy's attack range is capped at 2.5 when this defence dies.
        DownRangerAttack(2.5f);
        PlaySound(dieSound);

        // Only the children are hidden. The root object stays for 2 s before it is destroyed.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }

        Destroy(gameObject, 2.0f);
    }

    public virtual void UpRangerAttack(float ranger)
    {
        foreach (var enemy in DataMissionManager.instance.lsEnemy)
        {
            if (enemy.rangerAttack < ranger)
            {
                enemy.rangerAttack = ranger;
            }
        }
    }

    public virtual void DownRangerAttack(float ranger)
    {
        foreach (var enemy in DataMissionManager.instance.lsEnemy)
        {
            if (enemy.rangerAttack > ranger)
            {
                enemy.rangerAttack = ranger;
            }
        }
    }

    private IEnumerator ShowHealthBar(Image img)
    {
        // The health bar's grandparent must carry a CanvasGroup.
        var imgCanvas = img.transform.parent.parent.GetComponent<CanvasGroup>();

        imgCanvas.alpha = 1f;
        yield return new WaitForSeconds(0.5f);
        // The bar holds for 0.5 s, then fades in ten steps of 0.1 over about 0.5 s.
        for (int i = 0; i < 10; i++)
        {
            imgCanvas.alpha -= 0.1f;
            yield return new WaitForSeconds(0.05f);
        }
    }

    public virtual void PlaySound(AudioClip clipSound)
    {
        audioSource.clip = clipSound;
        // A new sound starts only when the source is idle. If it is already playing, Play is not
        // called.
        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }
    }
}
