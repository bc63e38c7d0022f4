using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;


namespace TelraRix
{
    /// <summary>
    /// No member here or in the enums below has an explicit value, so each takes its position
    /// counting from zero. Inserting or reordering members renumbers every member after it.
    /// </summary>
    public enum ConnectTypes
    {
        Unknown,
        Connect,
        Download,
        Details
    }

    public enum DefinitionTypes
    {
        SearchSite,
        Proxy,
        Plugin,
        FormatEnding,
        LanguagePack,
        LayoutScheme,
        ColorScheme,
        ScoringAlgorithm,
        Condition
    }

    /// <summary>
    /// None is the zero member, so a PermissionTypes field that is never assigned reads as None
    /// rather than as any granted level.
    /// </summary>
    public enum PermissionTypes
    {
// ReSharper disable InconsistentNaming
        None,
        Run,
        ReadCopy,
        WriteEdit,
        PermissionsAdmin,
        Admin
// ReSharper restore InconsistentNaming
    }

    public enum PrivacyTypes
    {
        Public,
        Private,
        Mixed
    }

    public enum SearchTypes
    {
        Documentary,
        Movie,
        TV,
        Other
    }

    public enum SocialSiteTypes
    {
        Unknown,
        Facebook,
        Twitter
    }

    public enum SubscriptionTypes
    {
        Unknown,
        Free,
        Plus,
        Pro
    }

    public enum SupportTypes
    {
        None,
        Basic,
        Prioritized
    }

    /// <summary>
    /// A TrialModes variable that is never assigned holds BothMustBeSatisfiedToBeInTrial, because
    /// that is member zero.
    /// </summary>
    public enum TrialModes
    {
        BothMustBeSatisfiedToBeInTrial,
        EitherCanBeSatisfiedToBeInTrial
    }

    public enum VersionHistoryTypes
    {
        Current,
        Newer,
        Older,
        CurrentAndNewer,
        CurrentAndOlder,
        All
    }

    public enum VersionTypes
    {
        Unknown,
        Dev,
        Alpha,
        Beta,
        Stable
    }

}
