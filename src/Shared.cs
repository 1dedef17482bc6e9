/// <summary>
/// State the scripts of a level share.
/// </summary>
public static class Shared
{
    // Set by GameManager when an attack starts (0, 1, 2; 3 for a throw); Attack reads it on a hit.
    public static float Attacktype;
}
