/// <summary>
/// Contract for objects that receive an integer sprite value through SetSprite.
/// </summary>
public interface ISpriteAnimationSynchronized
{
	void SetSprite(int s);
}
