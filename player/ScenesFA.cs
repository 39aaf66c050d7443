using UnityEngine;

public static class ScenesFA
{
    public static void Register()
    {
    }
}
