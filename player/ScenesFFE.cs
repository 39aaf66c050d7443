using UnityEngine;

public static class ScenesFFE
{
    public static void Register()
    {
    }
}
