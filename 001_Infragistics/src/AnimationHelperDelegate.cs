/*
 * Declares the callbacks an animation driver uses (its duration, each tick's progress and
 * completion), plus a tick delegate and the easing curves to choose from.
 */
namespace Infragistics;

public interface AnimationHelperDelegate
{
    double AnimationDuration();
    void AnimationTick(double percent);
    void AnimationFinished();
}

[DontTranslate]
public delegate void AnimationTickBlock(double percent);

public enum AnimationType
{
    EaseInEaseOut,
    EaseOut,
    EaseOutBack,
    Linear,
    SlingShot,
}
