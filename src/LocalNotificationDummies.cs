/// <summary>
/// Holds three fixed sample sets of notifications, one per text variant, with delays from 1 second
/// upward, one second apart, and texts filled with placeholder companion, family, member and
/// habitat names. Assigning one of them to triggeredSet makes DummyNotificationProvider return it
/// on every scheduling pass until triggeredSet is set back to null. The texts are read from
/// Localization once, when the static arrays are first initialized, so they keep the wording that
/// was current at that moment.
/// </summary>
public static class LocalNotificationDummies
{
    /// <summary>
    /// Null means no sample set is active. Whatever array is assigned here is returned as is, so
    /// the same objects are scheduled on each pass.
    /// </summary>
    public static LocalNotificationData[] triggeredSet = null;

    /// <summary>
    /// Builds a new outer array on every read, but its entries are the shared static arrays, so
    /// changing an element changes the set itself. Indexes 0, 1 and 2 hold text variants 0, 1 and
    /// 2.
    /// </summary>
    public static LocalNotificationData[][] dummies
    {
        get
        {
            return new []
            {
                dummies_0,
                dummies_1,
                dummies_2
            };
        }
    }

    /// <summary>
    /// Variant 0 texts for each kind, in this order: lives refilled, bridge finished, companion
    /// finished, habitat repaired, habitat upgraded, lives unused, then five retention reminders.
    /// Delays 1 to 11 make them arrive one second apart in that order. Here the companion name goes
    /// in the companion and repaired titles, and the habitat name in the upgraded title.
    /// </summary>
    public readonly static LocalNotificationData[] dummies_0 = 
        new[]
        {
            new LocalNotificationData(Localization.notificationLivesRefilled0Title, Localization.notificationLivesRefilled0Body, 1),
            new LocalNotificationData(Localization.notificationBridgenodeFinished0Title, Localization.notificationBridgenodeFinished0Body, 2),
            new LocalNotificationData(Localization.NotificationCompanionnodeFinished0TitleWithCompanionName(placeholderCompanionName), Localization.notificationCompanionnodeFinished0Body, 3),
            new LocalNotificationData(Localization.NotificationHabitatnodeRepaired0TitleWithCompanionName(placeholderCompanionName), Localization.notificationHabitatnodeRepaired0Body, 4),
            new LocalNotificationData(Localization.NotificationHabitatnodeUpgraded0TitleWithHabitatName(placeholderHabitatName), Localization.notificationHabitatnodeUpgraded0Body, 5),
            new LocalNotificationData(Localization.notificationLivesUnused0Title, Localization.notificationLivesUnused0Body, 6),
            new LocalNotificationData(Localization.notificationRetention23h0Title, Localization.notificationRetention23h0Body, 7),
            new LocalNotificationData(Localization.notificationRetention71h0Title, Localization.notificationRetention71h0Body, 8),
            new LocalNotificationData(Localization.notificationRetention7d0Title, Localization.notificationRetention7d0Body, 9),
            new LocalNotificationData(Localization.notificationRetention14d0Title, Localization.notificationRetention14d0Body, 10),
            new LocalNotificationData(Localization.notificationRetention30d0Title, Localization.notificationRetention30d0Body, 11)
        };

    /// <summary>
    /// Variant 1 places names differently: the companion name goes in the companion body and the
    /// family name in the repaired title. Like variant 0, it has eleven entries with delays 1 to
    /// 11.
    /// </summary>
    public readonly static LocalNotificationData[] dummies_1 = 
        new[]
        {
            new LocalNotificationData(Localization.notificationLivesRefilled1Title, Localization.notificationLivesRefilled1Body, 1),
            new LocalNotificationData(Localization.notificationBridgenodeFinished1Title, Localization.notificationBridgenodeFinished1Body, 2),
            new LocalNotificationData(Localization.notificationCompanionnodeFinished1Title, Localization.NotificationCompanionnodeFinished1BodyWithCompanionName(placeholderCompanionName), 3),
            new LocalNotificationData(Localization.NotificationHabitatnodeRepaired1TitleWithCompanionFamily(placeholderFamilyName), Localization.notificationHabitatnodeRepaired1Body, 4),
            new LocalNotificationData(Localization.NotificationHabitatnodeUpgraded1TitleWithHabitatName(placeholderHabitatName), Localization.notificationHabitatnodeUpgraded1Body, 5),
            new LocalNotificationData(Localization.notificationLivesUnused1Title, Localization.notificationLivesUnused1Body, 6),
            new LocalNotificationData(Localization.notificationRetention23h1Title, Localization.notificationRetention23h1Body, 7),
            new LocalNotificationData(Localization.notificationRetention71h1Title, Localization.notificationRetention71h1Body, 8),
            new LocalNotificationData(Localization.notificationRetention7d1Title, Localization.notificationRetention7d1Body, 9),
            new LocalNotificationData(Localization.notificationRetention14d1Title, Localization.notificationRetention14d1Body, 10),
            new LocalNotificationData(Localization.notificationRetention30d1Title, Localization.notificationRetention30d1Body, 11)
        };

    /// <summary>
    /// Variant 2 has ten entries and lacks the last retention entry, so its last delay is 10
    /// seconds. The companion body takes both the companion and the member name, and the repaired
    /// body takes the habitat name.
    /// </summary>
    public readonly static LocalNotificationData[] dummies_2 = 
        new[]
        {
            new LocalNotificationData(Localization.notificationLivesRefilled2Title, Localization.notificationLivesRefilled2Body, 1),
            new LocalNotificationData(Localization.notificationBridgenodeFinished2Title, Localization.notificationBridgenodeFinished2Body, 2),
            new LocalNotificationData(Localization.notificationCompanionnodeFinished2Title, Localization.NotificationCompanionnodeFinished2BodyWithCompanionNameFamilyMember(placeholderCompanionName, placeholderMemberName), 3),
            new LocalNotificationData(Localization.notificationHabitatnodeRepaired2Title, Localization.NotificationHabitatnodeRepaired2BodyWithHabitatName(placeholderHabitatName), 4),
            new LocalNotificationData(Localization.notificationHabitatnodeUpgraded2Title, Localization.notificationHabitatnodeUpgraded2Body, 5),
            new LocalNotificationData(Localization.notificationLivesUnused2Title, Localization.notificationLivesUnused2Body, 6),
            new LocalNotificationData(Localization.notificationRetention23h2Title, Localization.notificationRetention23h2Body, 7),
            new LocalNotificationData(Localization.notificationRetention71h2Title, Localization.notificationRetention71h2Body, 8),
            new LocalNotificationData(Localization.notificationRetention7d2Title, Localization.notificationRetention7d2Body, 9),
            new LocalNotificationData(Localization.notificationRetention14d2Title, Localization.notificationRetention14d2Body, 10)
        };

    /// <summary>
    /// Each placeholder reads one fixed localized entry; here they fill the sample texts in place
    /// of real game names.
    /// </summary>
    public static string placeholderCompanionName
    {
        get
        {
            return Localization.companionNameCompanion11;
        }
    }

    /// <summary>
    /// Fixed family name used in the variant 1 repaired title.
    /// </summary>
    public static string placeholderFamilyName
    {
        get
        {
            return Localization.companionfamilyNameCompanionfamily1;
        }
    }

    /// <summary>
    /// Fixed member name used together with the companion name in the variant 2 companion body.
    /// </summary>
    public static string placeholderMemberName
    {
        get
        {
            return Localization.companionMemberCompanion11;
        }
    }

    /// <summary>
    /// Fixed habitat name used in the upgraded titles of variants 0 and 1 and in the repaired body
    /// of variant 2.
    /// </summary>
    public static string placeholderHabitatName
    {
        get
        {
            return Localization.habitatNameHabitat1;
        }
    }
}
