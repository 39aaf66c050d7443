using BattleCrafters;
using UnityEngine;
using Xunit;

public class ComponentsTests
{
    [Fact]
    public void M6_IslandConfigHasSplatHeightsAndDefaults()
    {
        IslandConfig config = ScriptableObject.CreateInstance<IslandConfig>();

        Assert.Equal(new[] { 0.05f, 0.1f, 1f, 22.5f }, config.splatHeights);
        Assert.Equal("New Island", config.islandName);
        Assert.Equal(ColliderType.Box, new ClutterDescription().colliderType);
        Assert.NotEqual(ColliderType.Box, config.clutterColliderType);
    }
}
