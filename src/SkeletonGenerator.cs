/// <summary>
/// Callback signature that receives the SkeletonRenderer whose bones are to be updated.
/// </summary>
public delegate void UpdateBonesDelegate(SkeletonRenderer skeletonRenderer);
