using UnityEngine.EventSystems;

/// <summary>
/// The scene's input module; Result and UIPause disable it to stop clicks during a stage change.
/// </summary>
public class StandaloneInputModuleTwo : StandaloneInputModule
{
}
