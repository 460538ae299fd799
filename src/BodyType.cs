/// <summary>The part of an enemy that a hit collider stands for (EnemyOnDamage.typeBody).</summary>
public enum BodyType
{
    HEAD,
    BODY
}
