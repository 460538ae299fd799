/// <summary>Marks the enemy kinds that are zombies (counted for the "Zombie Killer" achievement).</summary>
public interface IZombie
{
}
