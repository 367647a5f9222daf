/*
 * Physical bridge view whose SetBridgeFinished does nothing, leaving the connection segment
 * untouched.
 */
using UnityEngine;

public class Tier01BridgeView : PhysicalBridgeView
{
    public override void SetBridgeFinished(bool status)
    {
    }
}
