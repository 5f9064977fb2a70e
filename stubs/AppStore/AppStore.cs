// Stand-in for the app store's billing service: nothing is owned unless a test marks it owned.
using System.Collections.Generic;

public static class AppStore
{
    static HashSet<string> _owned = new HashSet<string>();

    public static bool IsOwned(string productId)
    {
        return _owned.Contains(productId);
    }

    // Only a test calls this.
    public static void SetOwned(string productId, bool owned)
    {
        if (owned) _owned.Add(productId);
        else _owned.Remove(productId);
    }
}
