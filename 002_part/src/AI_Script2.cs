/// <summary>
/// Adds no members, so it drives and counts checkpoints as AI_Script.
/// </summary>
public class AI_Script2 : AI_Script {
}
