/// <summary>
/// Singleton with no members; TutorialStep runs and stops step coroutines on its instance.
/// </summary>
public class Corouter : MonoSingleton<Corouter> { }
