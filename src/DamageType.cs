/// <summary>How a hit hurts: a plain hit, or burning.</summary>
public enum DamageType
{
    Normal,
    FireDamage
}
