/*
 * Obsolete damage interface; initialHealth defaults to -1 when it is omitted.
 */
using System;

[Obsolete("Use new IDamageController")]
public interface IDamagableControllerOLD
{
    void Damage(int health, int initialHealth = -1);
}
