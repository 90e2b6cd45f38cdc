/// <summary>
/// The Animator state tags the views listen for, by name.
/// </summary>
public static class AnimatorTags
{
    public static readonly AnimationParameter Complete = "Complete";
    public static readonly AnimationParameter WaitForInput = "WaitForInput";
}
