/*
 * An oil cover piece with no visuals of its own: Init only logs the health, damage and reset do
 * nothing, and Despawn destroys the GameObject.
 */
using DG.Tweening;
using UnityEngine;

public class OilCoverController : PieceController, IDamagableControllerOLD, IInitWithHealthController, IOilCoverController
{
    public override void SetSortingOrderForSpecificLayer(int yPosition, string layerName)
    {
    }

    public void Init(int health)
    {
        Debug.Log("Init: " + health);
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
