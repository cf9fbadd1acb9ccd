// Stand-ins for the analytics service and the Android plug-in, which can't be had here: each prints
// what it would send or open.
using System;

public class AnalyticsEventManager
{
    private static AnalyticsEventManager _instance = new AnalyticsEventManager();

    public static AnalyticsEventManager getInstance()
    {
        return AnalyticsEventManager._instance;
    }

    public void sendEventEgg(int date)
    {
        Console.WriteLine("analytics: event egg, day " + date);
    }

    public void sendPromotion(GameData.ANALYTICS_PROMOTION promotion)
    {
        Console.WriteLine("analytics: promotion " + promotion);
    }
}

public class AndroidPluginManager
{
    private static AndroidPluginManager _instance = new AndroidPluginManager();

    public static AndroidPluginManager GetInstance()
    {
        return AndroidPluginManager._instance;
    }

    public void AndroidPluginMoveReviewPage(string packageName)
    {
        Console.WriteLine("review page: market://details?id=" + packageName);
    }
}
