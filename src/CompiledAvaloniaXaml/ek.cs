namespace CompiledAvaloniaXaml
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public partial class ek 
    {
        public static void cit(global::System.IServiceProvider e, global::Avalonia.Controls.ResourceDictionary x)
        {
            var context = new XamlIlContext.Context<global::Avalonia.Controls.ResourceDictionary>(e, new object[] { ek.em.Singleton }, "avares://CalveTro.Creator/Locales/en-us.axaml");
            // The dictionary being filled is itself the top object, so it is both the root and the
            // intermediate root. No other object sits between the context and the entries.
            context.RootObject = x;
            context.IntermediateRoot = x;
            // root and dictionary are both x. root feeds the name-scope step at the end and
            // dictionary receives the entries. Neither is reassigned, so both steps act on the
            // same instance the caller passed in.
            var root = x;
            var dictionary = x;
            // dictionary is already typed as ResourceDictionary, so this cast succeeds for every
            // non-null x, subclasses included. It is needed to reach EnsureCapacity, which the
            // IDictionary view used for the adds does not expose.
            var capacityTarget = dictionary as global::Avalonia.Controls.ResourceDictionary;
            // x must not be null. The cast yields null only in that case, and the capacity hint is
            // then skipped. However, the first Add below dereferences dictionary without a check
            // and throws NullReferenceException.
            if (capacityTarget != null)
            {
                // Reserves room for the 328 Add calls that follow, counted on top of the current
                // Count. An empty dictionary is sized for 328 entries; one already holding 12 is
                // sized for 340. This avoids repeated growth and rehashing while the table is
                // filled. The number should track the Add calls below. If entries are added
                // without raising it, the dictionary still grows on demand, just with extra
                // resizes.
                capacityTarget.EnsureCapacity(capacityTarget.Count + 328);
            }
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Nav.Accounts", 
            "Accounts");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Nav.Projects", 
            "Projects");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Nav.Subscriptions", 
            "Subscriptions");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Nav.Packs", 
            "Packs");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Nav.Statistics", 
            "Statistics");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Nav.Options", 
            "Options");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Nav.About", 
            "About");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Title", 
            "About CalveTro Creator");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Description", 
            "Version details and desktop update status");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.App.Section", 
            "APPLICATION");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.App.Description", 
            "Desktop publishing companion for CalveTro creators");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Version", 
            "CURRENT VERSION");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.Section", 
            "UPDATES");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.Description", 
            "Updates are delivered from the CalveTro CDN with Velopack differential packages when available");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.TargetVersion", 
            "TARGET VERSION");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.FeedUrl", 
            "UPDATE FEED");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.Badge", 
            "New");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.NotConfigured", 
            "Update feed is not configured");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.NotInstalled", 
            "Automatic updates are available only for installed builds");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.ReadyToCheck", 
            "Ready to check for updates");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.Checking", 
            "Checking for updates...");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.UpToDate", 
            "You are using the latest version");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.Available", 
            "Version {0} is available");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.Downloading", 
            "Downloading update... {0}%");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.Finalizing", 
            "Merging update package, please wait...");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.ReadyToRestart", 
            "Update downloaded. Restart to install");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.Failed", 
            "Update check failed: {0}");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.FeedNotConfigured", 
            "Not configured");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.TargetNone", 
            "No update selected");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.Action.Check", 
            "Check for Updates");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.Action.Checking", 
            "Checking...");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.Action.Download", 
            "Download Update");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.Action.Downloading", 
            "Downloading {0}%");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.Action.Finalizing", 
            "Merging update...");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Update.Action.Restart", 
            "Restart to Install");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Changelog.Section", 
            "CHANGELOG");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Changelog.ShowAll", 
            "View All");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Changelog.Collapse", 
            "Collapse");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Changelog.Empty", 
            "No changelog entries yet");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Changelog.LoadFailed", 
            "Failed to load the changelog");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Legal.Section", 
            "LEGAL & COMPLIANCE");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Legal.Description", 
            "Review CalveTro legal documents");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Legal.UserAgreement", 
            "User Agreement");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Legal.PrivacyPolicy", 
            "Privacy Policy");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Legal.ThirdPartySharing", 
            "Third-Party Personal Information Sharing List");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Legal.CreatorRevenuePlan", 
            "Creator Revenue Distribution Plan");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "About.Legal.Action.Open", 
            "View");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Consent.Title", 
            "CalveTro.Creator Terms Confirmation");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Consent.Body1", 
            "To provide add-on building, uploading, and publishing features, CalveTro.Creator needs to process necessary account information, add-on files, build logs, and error reports in accordance with the relevant terms of the CalveTro platform.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Consent.Body2", 
            "By continuing to use this tool, you confirm that you have read and agree to the following documents:");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Consent.Section.UserAgreement", 
            "CalveTro User Agreement");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Consent.Section.PrivacyPolicy", 
            "CalveTro Privacy Policy");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Consent.Section.ThirdPartySharing", 
            "Third-Party Personal Information Sharing List");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Consent.Disclaimer", 
            "If you do not agree to the above, please stop using this tool.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Consent.Agree", 
            "Agree & Continue");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Login.Error.LoadFailed", 
            "Failed to load. Please try again.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Login.Error.GetInfoFailed", 
            "Failed to retrieve login information. Please sign in again.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Login.Error.CreatorAccessRequired", 
            "Creators or developers only.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.Title", 
            "Account Center");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.Description", 
            "Manage your primary CalveTro account and future publishing platform connections");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.Logout", 
            "Logout");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.NotSignedIn", 
            "Not signed in");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.Role.Creator", 
            "Creator");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.Role.Developer", 
            "Developer");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.CalveTro.Label", 
            "CALVETRO PRIMARY ACCOUNT");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.CalveTro.CoreTitle", 
            "Core session");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.CalveTro.CoreDescription", 
            "Logging out returns Creator to the login screen");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.External.Section", 
            "EXTERNAL ACCOUNTS");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.External.BigFoot.Title", 
            "BigFoot");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.External.BigFoot.Description", 
            "Reserved for future BigFoot sign-in status and publishing capabilities.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.External.CurseForge.Title", 
            "CurseForge API Token");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.External.CurseForge.Description", 
            "Reserved for storing an API token so the client can call CurseForge APIs and publish addons.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.External.Status.Planned", 
            "Planned");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.External.Status.NotConnected", 
            "Not connected");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Account.External.Action.ComingSoon", 
            "Coming soon");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Title.DownloadHistory", 
            "Download history");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Options.Title", 
            "Options");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Options.General.Section", 
            "GENERAL");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Options.Language.Title", 
            "Language");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Options.Language.Description", 
            "Choose the display language used by CalveTro.Creator");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Options.Network.Section", 
            "NETWORK");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Options.Proxy.Title", 
            "HTTP Proxy");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Options.Proxy.Description", 
            "Route outgoing API requests through a proxy server");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Options.Proxy.Type", 
            "TYPE");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Options.Proxy.None", 
            "None");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Options.Proxy.Host", 
            "HOST");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Options.Proxy.Port", 
            "PORT");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Options.Proxy.Username", 
            "USERNAME");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Options.Proxy.Password", 
            "PASSWORD");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Options.Proxy.Optional", 
            "Optional");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Options.UnsavedChanges", 
            "Unsaved Changes");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Action.Discard", 
            "Discard");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Action.Save", 
            "Save");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Notification.DownloadComplete", 
            "Download Complete");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Notification.DownloadFailed", 
            "Download Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Notification.ReleaseSaved", 
            "Release Saved");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Notification.ReleaseSavedMessage", 
            "\'{0}\' has been saved.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Notification.ReleaseLoadFailed", 
            "Release Load Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Notification.UpdateAvailable", 
            "Update Available");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Notification.UpdateAvailableMessage", 
            "CalveTro Creator {0} is ready to download from About.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Login.Action.Login", 
            "Login");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Login.WeChatLogin", 
            "WeChat Login");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Login.Proxy.Host", 
            "Host");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Login.Proxy.Port", 
            "Port");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Login.Proxy.Username", 
            "Username");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Login.Proxy.Password", 
            "Password");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Login.Proxy.Saved", 
            "Saved");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.CreateProject", 
            "Create Project");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.SearchPlaceholder", 
            "Search projects...");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.Refresh", 
            "Refresh projects");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.Filter.AllGames", 
            "All Games");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.Column.Name", 
            "Name");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.Column.Game", 
            "Game");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.Column.DateCreated", 
            "Date Created");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.Column.LastUpdated", 
            "Last Updated");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.Column.Downloads", 
            "Downloads");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.NoProjectsFound", 
            "No projects found");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Download.History.Title", 
            "Download History");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Download.History.ClearFinished", 
            "Clear finished records");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Download.History.DeleteAll", 
            "Delete all (removes files)");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Download.History.Empty", 
            "No downloads yet");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Download.History.OpenLocation", 
            "Open file location");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Download.History.DeleteFile", 
            "Delete file");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Download.History.RemoveRecord", 
            "Remove from history");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Action.Create", 
            "Create");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Action.Cancel", 
            "Cancel");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Action.Submit", 
            "Submit");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Action.Browse", 
            "Browse");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Action.Close", 
            "Close");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Action.Retry", 
            "Retry");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Notification.CopiedTitle", 
            "Copied");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Title", 
            "Create Project");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Field.ProjectId", 
            "PROJECT ID");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ProjectIdCopiedTitle", 
            "Copied");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ProjectIdCopyFailedTitle", 
            "Project ID Copy Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ProjectIdCopied", 
            "Project ID copied to clipboard.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Notification.FileIdCopied", 
            "File ID copied to clipboard.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Field.ProjectName", 
            "PROJECT NAME");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Hint.ProjectName", 
            "Keep it simple and unique. Don\'t include game names, versions, or categories");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Field.AltName", 
            "ALT NAME");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Hint.AltName", 
            "Optional, but keep it different from the project name");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Field.Summary", 
            "SUMMARY");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Hint.Summary", 
            "Write a brief one-line description of what your project does");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Field.RepoUrl", 
            "REPOSITORY URL");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Hint.RepoUrl", 
            "Optional. Only GitHub, Codeberg, and Gitee repository links are supported");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Validation.RepoUrl", 
            "Enter a valid GitHub, Codeberg, or Gitee repository link");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Field.RequiredTier", 
            "REQUIRED SUBSCRIPTION TIER");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Hint.RequiredTier", 
            "Only subscribers at the selected tier or above can access this project");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.SubscriptionTier.None", 
            "None");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Title", 
            "Subscriptions");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Tab.Standard", 
            "Standard");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Tab.Season", 
            "Season");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Tab.Subscribers", 
            "Subscribers");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Loading", 
            "Loading tiers...");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.EmptyTiers", 
            "No subscription tiers.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Refresh", 
            "Refresh subscription tiers");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.SubscribersEmpty", 
            "This feature is not implemented yet.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.UnsavedChanges", 
            "Subscription tier changes are not saved");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Notification.LoadFailed.Title", 
            "Failed to Load Tiers");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Notification.SaveFailed.Title", 
            "Failed to Save Tiers");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Status.Open", 
            "Open");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Status.Closed", 
            "Closed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Status.ToolTip", 
            "Closing this tier only affects new users. Existing subscriptions remain active until their current billing period ends.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Section.Content", 
            "CONTENT");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Section.Price", 
            "PRICING");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Field.Name", 
            "Name");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Field.Tier", 
            "Tier");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.TierBadge", 
            "Tier {0}");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Field.Benefits", 
            "Benefits");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Field.SubscriberMessage", 
            "Subscriber message");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.SubscriberMessage.ToolTip", 
            "Sent to users after they subscribe to this tier.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Field.Subscribers", 
            "Subscribers");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Field.SeasonalPlan", 
            "Season mode");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.CurrentSeasonEndAt", 
            "Current season ends: 2026-08-02");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Field.MonthlyPrice", 
            "Monthly price");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Field.SeasonPrice", 
            "Total price");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Field.MinimumPrice", 
            "Minimum price");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.Field.MinimumPrice.ToolTip", 
            "Seasonal subscription prices are automatically reduced in proportion to the remaining days. This value sets the lowest discounted price to prevent the price from becoming too low.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Subscription.SubscribersLocked", 
            "Unavailable while subscribers are active.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Field.Logo", 
            "LOGO");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Logo.Upload", 
            "Click to upload a project logo");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Logo.SizeHint", 
            "Use a clear 1:1 image, it will be scaled to 400x400");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Logo.ContentHint", 
            "Avoid solid colors, game logos, copyrighted or inappropriate content");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Field.Categories", 
            "CATEGORIES");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Hint.Categories", 
            "Choose the categories that best match your project\'s features and purpose");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Categories.Loading", 
            "Loading categories...");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Categories.Placeholder", 
            "Select categories");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Field.License", 
            "LICENSE");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Field.CopyrightHolder", 
            "COPYRIGHT HOLDER");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Field.CopyrightYear", 
            "COPYRIGHT YEAR");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Field.LicenseContent", 
            "LICENSE CONTENT");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.LicenseSummary.Title", 
            "LICENSE SUMMARY");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.LicenseSummary.Notice", 
            "This summary is for quick reference only. See the license text for the applicable rights and obligations.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Field.RepositoryFolder", 
            "REPOSITORY FOLDER");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.UploadPackage", 
            "Upload package");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.RepositoryFolder.Placeholder", 
            "Select repository folder");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.RepositoryFolder.Add", 
            "Add repository folder");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.RepositoryFolder.Delete", 
            "Delete repository folder");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.RepositoryFolder.Empty", 
            "No repository folders added");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.RepositoryFolder.NamePlaceholder", 
            "Path name");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Field.FileId", 
            "FILE ID");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Field.VersionName", 
            "VERSION NAME");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Field.GameVersions", 
            "SUPPORTED GAME VERSIONS");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.GameVersions.Placeholder", 
            "Select game versions");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Field.ReleaseType", 
            "RELEASE TYPE");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Type.Release", 
            "Release");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Type.Beta", 
            "Beta");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Type.Alpha", 
            "Alpha");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Field.Changelog", 
            "CHANGELOG");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.PlainTextOnly", 
            "Plain text only");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Tab.ChooseGame", 
            "Choose Game");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Tab.General", 
            "General");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Tab.License", 
            "License");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Notification.CreatedTitle", 
            "Project Created");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Notification.CreateFailedTitle", 
            "Project Create Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectCreate.Notification.CreatedMessage", 
            "\'{0}\' has been created.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.Overlay.LoadingMore", 
            "Loading more");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.Overlay.EndOfList", 
            "End of list");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.Notification.SignInRequired", 
            "Please sign in before loading projects.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.Notification.ProjectsLoadedTitle", 
            "Projects Loaded");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.Notification.ProjectsLoadFailedTitle", 
            "Projects Load Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.Notification.CategoriesLoadedTitle", 
            "Categories Loaded");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectList.Notification.CategoriesLoadFailedTitle", 
            "Categories Load Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Title.Create", 
            "Create Release");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Title.Edit", 
            "Edit Release");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Notification.GameVersionsTitle", 
            "Game Versions");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Notification.GameVersionsFailed", 
            "Failed to load game versions: {0}");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Notification.PackageReadyTitle", 
            "Package Ready");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Notification.PackageReadyMessage", 
            "Created at {0}");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Notification.CancelledTitle", 
            "Cancelled");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Notification.CancelledMessage", 
            "Release packaging was cancelled.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Notification.UpdateFailedTitle", 
            "Release Update Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Notification.PublishFailedTitle", 
            "Release Publishing Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Notification.CleanupFailedTitle", 
            "Release Cleanup Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Task.UpdateSuccess", 
            "Release updated successfully");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Task.PublishSuccess", 
            "Release published successfully");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Task.UpdateFailed", 
            "Release update failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Task.PublishFailed", 
            "Release publishing failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Step.UpdatingRelease", 
            "Updating release");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Step.GettingFileId", 
            "Getting file id");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Step.PreparingFiles", 
            "Preparing files");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Step.DownloadingExternal", 
            "Downloading {0}");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Step.OrganizingFolders", 
            "Organizing folders");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Step.WritingProjectIdentifier", 
            "Writing project identifier");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Step.GeneratingTocFiles", 
            "Generating TOC files");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Step.CreatingArchive", 
            "Creating archive");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Step.UploadingPackage", 
            "Uploading package");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Step.CreatingRelease", 
            "Creating release");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Step.VerifyingRelease", 
            "Verifying release");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Step.CancellingRelease", 
            "Cancelling release");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Detail.UploadProgress", 
            "{0} / {1} · {2}");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ReleaseForm.Detail.PackageInfo", 
            "MD5: {0}\nSize: {1}");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Dialog.ChooseProjectLogo", 
            "Choose project logo");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Dialog.ChooseScreenshots", 
            "Choose screenshots");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Dialog.SaveReleasePackage", 
            "Save release package");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Dialog.ChooseRepositoryFolder", 
            "Choose repository folder");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "FileType.Images", 
            "Images");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "FileType.ZipArchive", 
            "Zip archive");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Action.Back", 
            "Back");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "Action.Delete", 
            "Delete");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Logo.Update", 
            "Click to update the project logo");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.DangerZone.Title", 
            "Danger Zone");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.DeleteProject.Title", 
            "Delete this project");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.DeleteProject.Description", 
            "Deleting this project is irreversible. Please confirm before proceeding.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.RestrictedProject.Notice", 
            "For projects synced from CurseForge, only the AltName, Summary, and Description can be edited. To request removal of the addon from this platform, please contact the administrator in the WeChat group.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Description.Placeholder", 
            "Write your project description with Markdown or HTML");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Screenshots.AddImage", 
            "Add Image");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Screenshots.ReviewFailed", 
            "Review failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Screenshots.Empty", 
            "No images yet");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Dependencies.Description", 
            "Dependency projects are automatically installed with this project");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Dependencies.Add", 
            "Add Dependency");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Dependencies.Remove", 
            "Remove dependency");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Dependencies.Loading", 
            "Loading dependencies");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Dependencies.Empty", 
            "No dependencies yet");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Dependencies.SearchPlaceholder", 
            "Search dependencies...");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Releases.New", 
            "New Release");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Releases.Column.Version", 
            "Version");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Releases.Column.Updated", 
            "Updated");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Releases.Column.GameVersions", 
            "Game Versions");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Releases.Column.Downloads", 
            "Downloads");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Releases.Empty", 
            "No releases yet");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.DeleteProject.DialogTitle", 
            "Delete Project");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.DeleteProject.Request", 
            "I want to delete this repository");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.DeleteRelease.DialogTitle", 
            "Delete Release");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.DeleteRelease.Irreversible", 
            "This action is irreversible.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.DeleteRelease.Description", 
            "The release file will be removed from the project.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Tab.General", 
            "General");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Tab.License", 
            "License");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Tab.Description", 
            "Description");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Tab.Screenshots", 
            "Screenshots");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Tab.Dependencies", 
            "Dependencies");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Tab.Releases", 
            "Releases");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Title.Default", 
            "Edit Project");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Title.Project", 
            "Edit \'{0}\'");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Count.Releases", 
            "{0} releases");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Count.Images", 
            "{0} images");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Count.Downloads", 
            "{0} downloads");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.DeleteProject.FallbackName", 
            "Project");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.DeleteProject.ConfirmPrompt", 
            "To confirm, type \"{0}\" in the box below");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.DeleteRelease.VersionEmpty", 
            "Version: -");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.DeleteRelease.Version", 
            "Version: {0}");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Overlay.LoadingMore", 
            "Loading more");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Overlay.EndOfList", 
            "End of list");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ProjectLoadedTitle", 
            "Project Loaded");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ProjectLoadFailedTitle", 
            "Project Load Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.DependenciesLoadedTitle", 
            "Dependencies Loaded");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.DependencySearchFailedTitle", 
            "Dependency Search Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.DependencyLoadFailedTitle", 
            "Dependency Load Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ProjectSavedTitle", 
            "Project Saved");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ProjectSaveFailedTitle", 
            "Project Save Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ProjectDeletedTitle", 
            "Project Deleted");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ProjectDeleteFailedTitle", 
            "Project Delete Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ReleaseDeletedTitle", 
            "Release Deleted");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ReleaseDeleteFailedTitle", 
            "Release Delete Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ReleasesLoadedTitle", 
            "Releases Loaded");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ReleaseLoadFailedTitle", 
            "Release Load Failed");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.SignInSearchDependencies", 
            "Please sign in before searching dependencies.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.SignInDeleteProject", 
            "Please sign in before deleting a project.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.SignInDeleteRelease", 
            "Please sign in before deleting a release.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.SignInLoadReleases", 
            "Please sign in before loading releases.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.SignInLoadDependencies", 
            "Please sign in before loading dependencies.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ProjectNameRequired", 
            "Project name is required.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.NoChangesToSave", 
            "No changes to save.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ProjectSavedMessage", 
            "\'{0}\' has been saved.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.ImageCacheRefreshDelay", 
            "Image cache refresh may take a few seconds.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.MissingProjectId", 
            "Cannot delete this project because its project id is missing.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Notification.MissingReleaseId", 
            "Cannot delete this release because its project id or file id is missing.");
            ((global::System.Collections.Generic.IDictionary<object, object>)dictionary).Add(
            "ProjectEdit.Screenshots.RemoveImage", 
            "Remove image");
            // Attaching the scope has to precede completing it, so that lookups starting from the
            // root find the completed scope.
            global::Avalonia.StyledElement styledRoot;
            // Only a StyledElement can hold a name scope as an attached value, so the scope is
            // attached only when the root is one. For any other root, the scope still lives on the
            // context and is completed below.
            if ((styledRoot = ((object)root as global::Avalonia.StyledElement)) != null)
            {
                // Attaches the context's scope to the root, so names registered while loading can
                // later be found starting from that element.
                global::Avalonia.Controls.NameScope.SetNameScope(styledRoot, context.AvaloniaNameScope);
            }
            // Completing the name scope must come last, after every entry has been added and the
            // scope attached to the root. That way anything waiting on a name in this scope
            // resolves against finished content. A completed scope rejects further registrations,
            // so nothing may be registered through context after this point.
            context.AvaloniaNameScope.Complete();
        }
    }
}
