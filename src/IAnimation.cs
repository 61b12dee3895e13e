/// <summary>
/// Contract for anything that can report whether its animation has finished.
/// </summary>
public interface IAnimation
{
	bool IsFinished();
}
