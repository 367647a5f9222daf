/// <summary>
/// Damageable view: SetHealth sets the health and Damage takes no amount.
/// </summary>
public interface IDamagableController
{
    void SetHealth(int health);
    void Damage();
}
