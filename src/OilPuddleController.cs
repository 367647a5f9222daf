/*
 * An oil puddle piece whose init, damage, sorting and reset do nothing; Despawn destroys its
 * GameObject instead of running the base despawn.
 */
using DG.Tweening;
using UnityEngine;

public class OilPuddleController : PieceController, IDamagableControllerOLD, IInitWithHealthController, IOilPuddleController
{
    public override void SetSortingOrderForSpecificLayer(int yPosition, string layerName)
    {
    }

    public void Init(int health)
    {
    }

    public void Damage(int health, int initialHealth = -1)
    {
    }

    public override void Despawn()
    {
        Destroy(transform.gameObject);
    }

    public void Reset()
    {
    }
}
