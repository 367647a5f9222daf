/*
 * Provides a static UtcNow read through a virtual property, so a subclass assigned to instance can
 * supply another clock. Init must run first.
 */
using System;
using Alsanor.Services.ErrorAnalytics;

public class TimeService{
    public static TimeService instance;

    public static void Init() {
        ErrorAnalytics.AddBreadcrumb("Init time service");
        instance = new TimeService();
        
    }

    public static DateTime UtcNow {
        get
        {
            // Throws NullReferenceException while instance is unset.
            return instance.utcNow;
        }
    }

    protected virtual DateTime utcNow 
    {
        get { return DateTime.UtcNow; }
    }
}
