/// <summary>
/// Classifies collectable types and picks the objective sound effect for each one. IsBoss is true
/// only for Boss1, Boss2 and Boss3. GetObjectiveSound sets a local in a switch and returns it once,
/// mapping each listed type to its own effect, such as Cage to CageHit, Bandit to BanditStunned and
/// SuperGemEater to SuperGemEaterMove. Any type without a case keeps the starting value
/// SoundEffectName.None, so a collectable type added without a case returns None rather than
/// throwing.
/// </summary>
public static class CollectableTypeExtension
{
    public static bool IsBoss(this CollectableType type)
    {
        return type == CollectableType.Boss1 || type == CollectableType.Boss2 || type == CollectableType.Boss3;
    }

    public static SoundEffectName GetObjectiveSound(this CollectableType type)
    {
        SoundEffectName sfxName = SoundEffectName.None;
        switch(type)
        {
            case CollectableType.MovableBlocker:
                sfxName = SoundEffectName.MoveableBlockerHit;
                break;
            case CollectableType.StaticBlocker:
                sfxName = SoundEffectName.StaticBlockerHit;
                break;
            case CollectableType.Boss1:
                sfxName = SoundEffectName.Boss1Hit;
                break;
            case CollectableType.Boss2:
                sfxName = SoundEffectName.Boss2Hit;
                break;
            case CollectableType.Boss3:
                sfxName = SoundEffectName.Boss3Hit;
                break;
            case CollectableType.Frost:
                sfxName = SoundEffectName.FrostingHit;
                break;
            case CollectableType.BringDown:
                sfxName = SoundEffectName.BringDownPlanted;
                break;
            case CollectableType.Cage:
                sfxName = SoundEffectName.CageHit;
                break;
            case CollectableType.ItemLover:
                sfxName = SoundEffectName.ItemLoverHit;
                break;
            case CollectableType.Bandit:
                sfxName = SoundEffectName.BanditStunned;
                break;
            case CollectableType.SuperGemEater:
                sfxName = SoundEffectName.SuperGemEaterMove;
                break;
            case CollectableType.Oil:
                sfxName = SoundEffectName.OilHit;
                break;
            case CollectableType.ColorBlob:
                sfxName = SoundEffectName.ColorBlobHit;
                break;
        }
        return sfxName;
    }
}
