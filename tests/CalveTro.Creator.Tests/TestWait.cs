namespace CalveTro.Creator.Tests;

internal static class TestWait
{
    /// <summary>Polls the condition (on the test's dispatcher) until it holds or the time runs out.</summary>
    public static async Task<bool> UntilAsync(Func<bool> condition, int seconds = 12)
    {
        for (var i = 0; i < seconds * 20 && !condition(); i++)
            await Task.Delay(50);
        return condition();
    }
}
