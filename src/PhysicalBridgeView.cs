/*
 * Bridge view with an inspector segment count limited to 1 through 20. Finishing sets the
 * connection segment's parent active to the given status while bridgeStart is briefly deactivated
 * and then restored to its earlier state.
 */
using System.Collections.Generic;
using DG.Tweening;
using RSG;
using UnityEngine;

[ExecuteInEditMode]
public class PhysicalBridgeView : ABridgeView
{
    const int MIN_SEGMENTS = 1;
    const int MAX_SEGMENTS = 20;

    [Range(MIN_SEGMENTS, MAX_SEGMENTS)]
    public int segmentCount;
    public bool createConnectionSegments;
    protected List<GameObject> segments;

    public override void SetBridgeFinished(bool status)
    {
        var isActivebackup = bridgeStart.activeSelf;
        bridgeStart.SetActive(false);
        connectionSegment.transform.parent.gameObject.SetActive(status);
        bridgeStart.SetActive(isActivebackup);
    }
}
