/// <summary>
/// Base progress task holding an id, a category type and a settable finished flag that subclasses
/// may override; each subclass fixes its category, and the habitat one also tracks an upgrade
/// level.
/// </summary>
public class ProgressTask : IProgressTask
{
	public ProgressTask(string id, ProgressTaskType type) {
        Id = id;
        Type = type;
        IsFinished  = false;
    }

	public string Id {get; set;}
	public ProgressTaskType Type{ get; set;}
	public virtual bool IsFinished{get; set;}


    public override string ToString()
    {
        return string.Format("{0} ({1}). Is Finished? {2}", Id, Type, IsFinished);
    }

}

public class HabitatProgressTask : ProgressTask
{
    public HabitatProgressTask(string id, int maxLevel) : base(id, ProgressTaskType.UpgradeHabitat)
    {
        MaxLevel    = maxLevel;
    }

    public int Level {get; set;}
    public int MaxLevel{ get; set;}
    /// <summary>
    /// A habitat is finished only when Level equals MaxLevel exactly; assigning IsFinished has no
    /// effect, so habitats progress only through Level.
    /// </summary>
    public override bool IsFinished { get { return Level == MaxLevel;  } set { } }
}

public class FreeCompanionTask : ProgressTask
{
    public FreeCompanionTask(string id) : base(id, ProgressTaskType.FreeCompanion)
    {
       
    }
}

public class BuildBridgeTask : ProgressTask
{
    public BuildBridgeTask(string id) : base(id, ProgressTaskType.BuildBridge)
    {
        
    }
}
