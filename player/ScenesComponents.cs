using UnityEngine;

public static class ScenesComponents
{
    public static void Register()
    {
    }
}
