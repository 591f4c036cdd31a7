/// <summary>
/// Lets a caller start a component's animation without knowing its concrete type.
/// </summary>
public interface IAnimateable
{
    void StartAnimation();
}
