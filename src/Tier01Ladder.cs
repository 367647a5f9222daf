/*
 * Bridge view that uses ABridgeView's behaviour without changes.
 */
using UnityEngine;

public class Tier01Ladder : ABridgeView
{
    
}
