/*
 * Timer node button for a bridge. It maps each timer node state onto popup visibility and the
 * bridge view's visuals, and it adds sounds and analytics events for the bridge build. The bridge
 * view is taken from the inspector or, if none is assigned, found among the children in Start.
 * When the bridge finishes, FinishBridgeNode missions that watch this node are advanced: missions
 * already marked finished are destroyed, and the rest are marked finished.
 */
using System.Linq;
using NLog;
using RSG;
using UnityEngine;

[ExecuteInEditMode]
public class BridgeNodeButton : TimerNodeButton
{
    public ABridgeView bridgeView;
    void Start()
    {
        // Children are searched only when no view was assigned, and a warning is logged if none is
        // found.
        if (bridgeView == null)
        {
            bridgeView = GetComponentInChildren<ABridgeView>();
            if (bridgeView == null)
            {
                Log.Warn("No Bridgeview found for Bridgenode: " + gameObject.name);
            }
        }
    }
    protected virtual Tracker.HCT ShopOpenReason
    {
        get { return Tracker.HCT.SkipTimer; }
    }

    public void SetState(TimerNodeState.States state)
    {
        // Every branch except Finishing dereferences bridgeView; states not listed here do
        // nothing.
        switch (state)
        {
            case TimerNodeState.States.Locked:
                {
                    CloseTimerNodePopup();
                    bridgeView.connectionSegment.transform.parent.gameObject.SetActive(false);
                }
                break;
            case TimerNodeState.States.Unlocked:
                {
                    // Unlocked and TimerRunning act the same: the build popup shows for the given
                    // state, the connection stays hidden and the side path is revealed.
                    ShowBridgeNodePopup(state);
                    bridgeView.connectionSegment.transform.parent.gameObject.SetActive(false);
                    bridgeView.UnlockSidePathSegments();
                }
                break;
            case TimerNodeState.States.TimerRunning:
                {
                    ShowBridgeNodePopup(state);
                    bridgeView.connectionSegment.transform.parent.gameObject.SetActive(false);
                    bridgeView.UnlockSidePathSegments();
                }
                break;
            case TimerNodeState.States.Finished:
                {
                    CloseTimerNodePopup();
                    // bridgeStart is switched off around activating the connection parent and
                    // always ends active, unlike PhysicalBridgeView.SetBridgeFinished, which
                    // restores its earlier state.
                    bridgeView.bridgeStart.SetActive(false);
                    bridgeView.connectionSegment.transform.parent.gameObject.SetActive(true);
                    bridgeView.bridgeStart.SetActive(true);
                    bridgeView.UnlockSidePathSegments();
                    CleanUpMissions();
                }
                break;
            case TimerNodeState.States.Finishing:
                {
                    // Finishing only pays, and through the override below that also sends the
                    // start tracking event.
                    PayResources();
                }
                break;

        }
    }

    #region Sounds

    protected override void PlayFinishTimerNodeSound()
    {
        metaPool.AddSoundEffect(SoundEffectName.BridgeConstructionFinished);
    }

    protected override void PlayStartTimerNodeSound()
    {
        metaPool.AddSoundEffect(SoundEffectName.ConstructionStarted);
    }

    #endregion Sounds

    void ShowBridgeNodePopup(TimerNodeState.States state)
    {
        ShowTimerNodePopup(state, Localization.bridgepopupBuild);
    }

    protected override void PayResources()
    {
        // Base payment runs first, then the event is tagged with this node's id.
        base.PayResources();
        Tracker.instance.TrackEvent(
            "start_bridge_unlock",
            this.worldNodeEntity.GetWorldNode().nodeId
        );
    }

    protected override void OnMissionFinished()
    {
        Tracker.instance.TrackEvent(
            "end_bridge_unlock",
            this.worldNodeEntity.GetWorldNode().nodeId
        );
    }

    private void CleanUpMissions()
    {
        var bridgeNodeId = this.worldNodeEntity.GetWorldNode().nodeId;
        // The query is copied into a list so that destroying entities in the loop does not change
        // the sequence being walked.
        var missions = worldPool
            .GetEntities(WorldMatcher.Mission)
            .Where(
                e => e.mission.type == MissionType.FinishBridgeNode &&
                     e.mission.observedWorldNodeId == bridgeNodeId
            ).ToList();

        foreach (var mission in missions)
        {
            // A mission is removed only on its second pass; the first pass just flags it finished.
            if (mission.isMissionFinished)
            {
                worldPool.DestroyEntity(mission);
            }
            else
            {
                mission.isMissionFinished = true;
            }
        }
    }
}
