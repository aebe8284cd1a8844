/// <summary>
/// An empty subclass whose behaviour all comes from AI_Script unchanged.
/// </summary>
public class AI_Script3 : AI_Script {
}
