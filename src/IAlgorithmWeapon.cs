using UnityEngine;

/// <summary>A gun's damage rule: which enemies a shot at a point reaches, and the projectile it fires there.</summary>
public interface IAlgorithmWeapon
{
    void DetectEnemies(Vector3 posTarget);

    void FireBullet(Vector3 direction, Vector3 posTarget);
}
