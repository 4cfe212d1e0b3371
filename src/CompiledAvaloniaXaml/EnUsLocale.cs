/*
 * Fills an Avalonia resource dictionary with the app's English display strings, each stored under
 * a dotted key whose first segment names a page or feature, such as Nav, About, Options,
 * ProjectEdit or ReleaseForm. Populate writes into the dictionary it is given rather than building
 * a new one. It first sets up a XAML context rooted at that dictionary, then adds every entry, and
 * ends by completing the context's name scope. Values containing {0}, {1} or {2} are composite
 * format templates that the code reading them has to fill, for example with string.Format.
 */
namespace CompiledAvaloniaXaml
{
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public partial class EnUsLocale
    {
        /// <summary>
        /// The caller supplies both the service provider, which goes into the context, and the
        /// dictionary to fill. Entries the dictionary already holds stay, and the new ones are
        /// added alongside them.
        /// </summary>
        public static void Populate(global::System.IServiceProvider serviceProvider, global::Avalonia.Controls.ResourceDictionary dictionary)
        {
            // The context bundles the service provider with the namespace information and the
            // location of the locale resource this content describes.
            var context = new XamlIlContext.Context<global::Avalonia.Controls.ResourceDictionary>(serviceProvider, new object[] { NamespaceInfo.Singleton }, "avares://CalveTro.Creator/Locales/en-us.axaml");
            // Both roots point at the dictionary being filled, so anything that resolves the root
            // object through the context reaches this same instance.
            context.RootObject = dictionary;
            context.IntermediateRoot = dictionary;
            // Reserves room for exactly the 328 Add calls below on top of the current count, so
            // the dictionary does not regrow part way through. Adding or removing an entry means
            // changing this number with it.
            dictionary.EnsureCapacity(dictionary.Count + 328);
            // Navigation labels, one per section: Accounts, Projects, Subscriptions, Packs,
            // Statistics, Options and About. Entries go in through Add, which does not replace an
            // existing value, so every key must be new both within this list and in the dictionary
            // passed in.
            dictionary.Add(
            "Nav.Accounts", 
            "Accounts");
            dictionary.Add(
            "Nav.Projects", 
            "Projects");
            dictionary.Add(
            "Nav.Subscriptions", 
            "Subscriptions");
            dictionary.Add(
            "Nav.Packs", 
            "Packs");
            dictionary.Add(
            "Nav.Statistics", 
            "Statistics");
            dictionary.Add(
            "Nav.Options", 
            "Options");
            dictionary.Add(
            "Nav.About", 
            "About");
            // About page heading and subtitle, then the application section. Section headings such
            // as APPLICATION and UPDATES carry their capital letters in the text itself.
            dictionary.Add(
            "About.Title", 
            "About CalveTro Creator");
            dictionary.Add(
            "About.Description", 
            "Version details and desktop update status");
            dictionary.Add(
            "About.App.Section", 
            "APPLICATION");
            dictionary.Add(
            "About.App.Description", 
            "Desktop publishing companion for CalveTro creators");
            dictionary.Add(
            "About.Version", 
            "CURRENT VERSION");
            dictionary.Add(
            "About.Update.Section", 
            "UPDATES");
            // Describes where updates come from and that differential packages are used when
            // available. It is plain text with no placeholder.
            dictionary.Add(
            "About.Update.Description", 
            "Updates are delivered from the CalveTro CDN with Velopack differential packages when available");
            dictionary.Add(
            "About.Update.TargetVersion", 
            "TARGET VERSION");
            dictionary.Add(
            "About.Update.FeedUrl", 
            "UPDATE FEED");
            dictionary.Add(
            "About.Update.Badge", 
            "New");
            // Update status texts, one per state: not configured, not an installed build, ready,
            // checking, up to date, available, downloading, merging, ready to restart and failed.
            dictionary.Add(
            "About.Update.NotConfigured", 
            "Update feed is not configured");
            dictionary.Add(
            "About.Update.NotInstalled", 
            "Automatic updates are available only for installed builds");
            dictionary.Add(
            "About.Update.ReadyToCheck", 
            "Ready to check for updates");
            dictionary.Add(
            "About.Update.Checking", 
            "Checking for updates...");
            dictionary.Add(
            "About.Update.UpToDate", 
            "You are using the latest version");
            // {0} takes the new version, so 1.2.0 gives "Version 1.2.0 is available".
            dictionary.Add(
            "About.Update.Available", 
            "Version {0} is available");
            // {0} is followed by a literal percent sign, so it expects a bare number: 42 gives
            // "Downloading update... 42%". A value already formatted as a percentage would show
            // the sign twice.
            dictionary.Add(
            "About.Update.Downloading", 
            "Downloading update... {0}%");
            dictionary.Add(
            "About.Update.Finalizing", 
            "Merging update package, please wait...");
            dictionary.Add(
            "About.Update.ReadyToRestart", 
            "Update downloaded. Restart to install");
            // {0} takes the failure text, so "timeout" gives "Update check failed: timeout".
            dictionary.Add(
            "About.Update.Failed", 
            "Update check failed: {0}");
            // Short fallbacks shown in the feed and target fields when no feed is configured or no
            // update is selected.
            dictionary.Add(
            "About.Update.FeedNotConfigured", 
            "Not configured");
            dictionary.Add(
            "About.Update.TargetNone", 
            "No update selected");
            // Button captions for the same flow. They are shorter than the status texts, and the
            // downloading caption takes the same bare percentage number in {0}.
            dictionary.Add(
            "About.Update.Action.Check", 
            "Check for Updates");
            dictionary.Add(
            "About.Update.Action.Checking", 
            "Checking...");
            dictionary.Add(
            "About.Update.Action.Download", 
            "Download Update");
            dictionary.Add(
            "About.Update.Action.Downloading", 
            "Downloading {0}%");
            dictionary.Add(
            "About.Update.Action.Finalizing", 
            "Merging update...");
            dictionary.Add(
            "About.Update.Action.Restart", 
            "Restart to Install");
            // Changelog section: heading, the expand and collapse toggles, and the empty and
            // load-failure messages.
            dictionary.Add(
            "About.Changelog.Section", 
            "CHANGELOG");
            dictionary.Add(
            "About.Changelog.ShowAll", 
            "View All");
            dictionary.Add(
            "About.Changelog.Collapse", 
            "Collapse");
            dictionary.Add(
            "About.Changelog.Empty", 
            "No changelog entries yet");
            dictionary.Add(
            "About.Changelog.LoadFailed", 
            "Failed to load the changelog");
            // Legal section: heading, description, four document titles, and the caption of the
            // button that opens a document.
            dictionary.Add(
            "About.Legal.Section", 
            "LEGAL & COMPLIANCE");
            dictionary.Add(
            "About.Legal.Description", 
            "Review CalveTro legal documents");
            dictionary.Add(
            "About.Legal.UserAgreement", 
            "User Agreement");
            dictionary.Add(
            "About.Legal.PrivacyPolicy", 
            "Privacy Policy");
            dictionary.Add(
            "About.Legal.ThirdPartySharing", 
            "Third-Party Personal Information Sharing List");
            dictionary.Add(
            "About.Legal.CreatorRevenuePlan", 
            "Creator Revenue Distribution Plan");
            dictionary.Add(
            "About.Legal.Action.Open", 
            "View");
            // Consent dialog: a title, two body paragraphs, three section titles naming the
            // documents, a disclaimer and the agree button. No entry here takes a placeholder.
            dictionary.Add(
            "Consent.Title", 
            "CalveTro.Creator Terms Confirmation");
            dictionary.Add(
            "Consent.Body1", 
            "To provide add-on building, uploading, and publishing features, CalveTro.Creator needs to process necessary account information, add-on files, build logs, and error reports in accordance with the relevant terms of the CalveTro platform.");
            dictionary.Add(
            "Consent.Body2", 
            "By continuing to use this tool, you confirm that you have read and agree to the following documents:");
            dictionary.Add(
            "Consent.Section.UserAgreement", 
            "CalveTro User Agreement");
            dictionary.Add(
            "Consent.Section.PrivacyPolicy", 
            "CalveTro Privacy Policy");
            dictionary.Add(
            "Consent.Section.ThirdPartySharing", 
            "Third-Party Personal Information Sharing List");
            dictionary.Add(
            "Consent.Disclaimer", 
            "If you do not agree to the above, please stop using this tool.");
            dictionary.Add(
            "Consent.Agree", 
            "Agree & Continue");
            // Login error messages, each a complete sentence with no placeholder.
            dictionary.Add(
            "Login.Error.LoadFailed", 
            "Failed to load. Please try again.");
            dictionary.Add(
            "Login.Error.GetInfoFailed", 
            "Failed to retrieve login information. Please sign in again.");
            dictionary.Add(
            "Login.Error.CreatorAccessRequired", 
            "Creators or developers only.");
            // Account center: page heading and description, logout, the signed-out text, the two
            // role names Creator and Developer, and the primary account card.
            dictionary.Add(
            "Account.Title", 
            "Account Center");
            dictionary.Add(
            "Account.Description", 
            "Manage your primary CalveTro account and future publishing platform connections");
            dictionary.Add(
            "Account.Logout", 
            "Logout");
            dictionary.Add(
            "Account.NotSignedIn", 
            "Not signed in");
            dictionary.Add(
            "Account.Role.Creator", 
            "Creator");
            dictionary.Add(
            "Account.Role.Developer", 
            "Developer");
            dictionary.Add(
            "Account.CalveTro.Label", 
            "CALVETRO PRIMARY ACCOUNT");
            dictionary.Add(
            "Account.CalveTro.CoreTitle", 
            "Core session");
            dictionary.Add(
            "Account.CalveTro.CoreDescription", 
            "Logging out returns Creator to the login screen");
            // External account cards describe connections that are not available yet. Their status
            // and action captions are Planned, Not connected and Coming soon.
            dictionary.Add(
            "Account.External.Section", 
            "EXTERNAL ACCOUNTS");
            dictionary.Add(
            "Account.External.BigFoot.Title", 
            "BigFoot");
            dictionary.Add(
            "Account.External.BigFoot.Description", 
            "Reserved for future BigFoot sign-in status and publishing capabilities.");
            dictionary.Add(
            "Account.External.CurseForge.Title", 
            "CurseForge API Token");
            dictionary.Add(
            "Account.External.CurseForge.Description", 
            "Reserved for storing an API token so the client can call CurseForge APIs and publish addons.");
            dictionary.Add(
            "Account.External.Status.Planned", 
            "Planned");
            dictionary.Add(
            "Account.External.Status.NotConnected", 
            "Not connected");
            dictionary.Add(
            "Account.External.Action.ComingSoon", 
            "Coming soon");
            // Title.DownloadHistory and Download.History.Title are separate keys with different
            // capitalisation, so editing one leaves the other unchanged.
            dictionary.Add(
            "Title.DownloadHistory", 
            "Download history");
            dictionary.Add(
            "Options.Title", 
            "Options");
            // Options page sections, beginning with the language choice.
            dictionary.Add(
            "Options.General.Section", 
            "GENERAL");
            dictionary.Add(
            "Options.Language.Title", 
            "Language");
            dictionary.Add(
            "Options.Language.Description", 
            "Choose the display language used by CalveTro.Creator");
            dictionary.Add(
            "Options.Network.Section", 
            "NETWORK");
            dictionary.Add(
            "Options.Proxy.Title", 
            "HTTP Proxy");
            dictionary.Add(
            "Options.Proxy.Description", 
            "Route outgoing API requests through a proxy server");
            // Proxy form labels written in capitals. Their key names match the Host, Port,
            // Username and Password that ProxySettingsStore normalizes, and None labels the
            // no-proxy type.
            dictionary.Add(
            "Options.Proxy.Type", 
            "TYPE");
            dictionary.Add(
            "Options.Proxy.None", 
            "None");
            dictionary.Add(
            "Options.Proxy.Host", 
            "HOST");
            dictionary.Add(
            "Options.Proxy.Port", 
            "PORT");
            dictionary.Add(
            "Options.Proxy.Username", 
            "USERNAME");
            dictionary.Add(
            "Options.Proxy.Password", 
            "PASSWORD");
            dictionary.Add(
            "Options.Proxy.Optional", 
            "Optional");
            // Unsaved-changes prompt, followed by the generic Discard and Save captions under the
            // Action prefix.
            dictionary.Add(
            "Options.UnsavedChanges", 
            "Unsaved Changes");
            dictionary.Add(
            "Action.Discard", 
            "Discard");
            dictionary.Add(
            "Action.Save", 
            "Save");
            // Notification titles for downloads, saved releases and updates. The two download keys
            // match the names of DownloadService's DownloadCompleted and DownloadFailed events,
            // but nothing in this method ties them to those events.
            dictionary.Add(
            "Notification.DownloadComplete", 
            "Download Complete");
            dictionary.Add(
            "Notification.DownloadFailed", 
            "Download Failed");
            dictionary.Add(
            "Notification.ReleaseSaved", 
            "Release Saved");
            // In C#, \' is a plain apostrophe, so "MyAddon" gives 'MyAddon' has been saved.
            dictionary.Add(
            "Notification.ReleaseSavedMessage", 
            "\'{0}\' has been saved.");
            dictionary.Add(
            "Notification.ReleaseLoadFailed", 
            "Release Load Failed");
            dictionary.Add(
            "Notification.UpdateAvailable", 
            "Update Available");
            // {0} takes the version that is ready to download.
            dictionary.Add(
            "Notification.UpdateAvailableMessage", 
            "CalveTro Creator {0} is ready to download from About.");
            dictionary.Add(
            "Login.Action.Login", 
            "Login");
            dictionary.Add(
            "Login.WeChatLogin", 
            "WeChat Login");
            // Login screen proxy labels use mixed case, unlike the capitalised Options.Proxy
            // labels, so the two sets are edited separately.
            dictionary.Add(
            "Login.Proxy.Host", 
            "Host");
            dictionary.Add(
            "Login.Proxy.Port", 
            "Port");
            dictionary.Add(
            "Login.Proxy.Username", 
            "Username");
            dictionary.Add(
            "Login.Proxy.Password", 
            "Password");
            dictionary.Add(
            "Login.Proxy.Saved", 
            "Saved");
            // Project list page: create and refresh actions, search placeholder, game filter, the
            // five column headers and the empty-list message.
            dictionary.Add(
            "ProjectList.CreateProject", 
            "Create Project");
            dictionary.Add(
            "ProjectList.SearchPlaceholder", 
            "Search projects...");
            dictionary.Add(
            "ProjectList.Refresh", 
            "Refresh projects");
            dictionary.Add(
            "ProjectList.Filter.AllGames", 
            "All Games");
            dictionary.Add(
            "ProjectList.Column.Name", 
            "Name");
            dictionary.Add(
            "ProjectList.Column.Game", 
            "Game");
            dictionary.Add(
            "ProjectList.Column.DateCreated", 
            "Date Created");
            dictionary.Add(
            "ProjectList.Column.LastUpdated", 
            "Last Updated");
            dictionary.Add(
            "ProjectList.Column.Downloads", 
            "Downloads");
            dictionary.Add(
            "ProjectList.NoProjectsFound", 
            "No projects found");
            // Download history flyout texts. The key names follow DownloadService's ClearFinished,
            // DeleteAll, DeleteFile and RemoveRecord commands and DownloadItem's OpenLocation. The
            // DeleteAll caption warns that files are removed, which matches what DeleteAll does
            // for finished items.
            dictionary.Add(
            "Download.History.Title", 
            "Download History");
            dictionary.Add(
            "Download.History.ClearFinished", 
            "Clear finished records");
            dictionary.Add(
            "Download.History.DeleteAll", 
            "Delete all (removes files)");
            dictionary.Add(
            "Download.History.Empty", 
            "No downloads yet");
            dictionary.Add(
            "Download.History.OpenLocation", 
            "Open file location");
            dictionary.Add(
            "Download.History.DeleteFile", 
            "Delete file");
            dictionary.Add(
            "Download.History.RemoveRecord", 
            "Remove from history");
            // Generic action captions under the Action prefix. Back and Delete are added further
            // down.
            dictionary.Add(
            "Action.Create", 
            "Create");
            dictionary.Add(
            "Action.Cancel", 
            "Cancel");
            dictionary.Add(
            "Action.Submit", 
            "Submit");
            dictionary.Add(
            "Action.Browse", 
            "Browse");
            dictionary.Add(
            "Action.Close", 
            "Close");
            dictionary.Add(
            "Action.Retry", 
            "Retry");
            // This entry and ProjectEdit.Notification.ProjectIdCopiedTitle both hold "Copied" but
            // are independent keys, so changing one title leaves the other as it is.
            dictionary.Add(
            "Notification.CopiedTitle", 
            "Copied");
            dictionary.Add(
            "ProjectCreate.Title", 
            "Create Project");
            // Project id field label, then the title, failure title and messages used when copying
            // a project or file id to the clipboard.
            dictionary.Add(
            "ProjectEdit.Field.ProjectId", 
            "PROJECT ID");
            dictionary.Add(
            "ProjectEdit.Notification.ProjectIdCopiedTitle", 
            "Copied");
            dictionary.Add(
            "ProjectEdit.Notification.ProjectIdCopyFailedTitle", 
            "Project ID Copy Failed");
            dictionary.Add(
            "ProjectEdit.Notification.ProjectIdCopied", 
            "Project ID copied to clipboard.");
            dictionary.Add(
            "ReleaseForm.Notification.FileIdCopied", 
            "File ID copied to clipboard.");
            // Create-project form: each field label is followed by its hint text.
            dictionary.Add(
            "ProjectCreate.Field.ProjectName", 
            "PROJECT NAME");
            dictionary.Add(
            "ProjectCreate.Hint.ProjectName", 
            "Keep it simple and unique. Don\'t include game names, versions, or categories");
            dictionary.Add(
            "ProjectCreate.Field.AltName", 
            "ALT NAME");
            dictionary.Add(
            "ProjectCreate.Hint.AltName", 
            "Optional, but keep it different from the project name");
            dictionary.Add(
            "ProjectCreate.Field.Summary", 
            "SUMMARY");
            dictionary.Add(
            "ProjectCreate.Hint.Summary", 
            "Write a brief one-line description of what your project does");
            dictionary.Add(
            "ProjectCreate.Field.RepoUrl", 
            "REPOSITORY URL");
            // The hint and the validation message list the same three accepted repository hosts,
            // so a change to one needs the same change in the other.
            dictionary.Add(
            "ProjectCreate.Hint.RepoUrl", 
            "Optional. Only GitHub, Codeberg, and Gitee repository links are supported");
            dictionary.Add(
            "ProjectCreate.Validation.RepoUrl", 
            "Enter a valid GitHub, Codeberg, or Gitee repository link");
            // Required tier field and its hint. The None entry labels the choice with no tier.
            dictionary.Add(
            "ProjectCreate.Field.RequiredTier", 
            "REQUIRED SUBSCRIPTION TIER");
            dictionary.Add(
            "ProjectCreate.Hint.RequiredTier", 
            "Only subscribers at the selected tier or above can access this project");
            dictionary.Add(
            "ProjectCreate.SubscriptionTier.None", 
            "None");
            // Subscription page: title, three tab captions, loading and empty states, and the
            // refresh action.
            dictionary.Add(
            "Subscription.Title", 
            "Subscriptions");
            dictionary.Add(
            "Subscription.Tab.Standard", 
            "Standard");
            dictionary.Add(
            "Subscription.Tab.Season", 
            "Season");
            dictionary.Add(
            "Subscription.Tab.Subscribers", 
            "Subscribers");
            dictionary.Add(
            "Subscription.Loading", 
            "Loading tiers...");
            dictionary.Add(
            "Subscription.EmptyTiers", 
            "No subscription tiers.");
            dictionary.Add(
            "Subscription.Refresh", 
            "Refresh subscription tiers");
            dictionary.Add(
            "Subscription.SubscribersEmpty", 
            "This feature is not implemented yet.");
            dictionary.Add(
            "Subscription.UnsavedChanges", 
            "Subscription tier changes are not saved");
            // Titles for failed loads and saves of tiers, then the open and closed status labels
            // and the tooltip on what closing a tier affects.
            dictionary.Add(
            "Subscription.Notification.LoadFailed.Title", 
            "Failed to Load Tiers");
            dictionary.Add(
            "Subscription.Notification.SaveFailed.Title", 
            "Failed to Save Tiers");
            dictionary.Add(
            "Subscription.Status.Open", 
            "Open");
            dictionary.Add(
            "Subscription.Status.Closed", 
            "Closed");
            dictionary.Add(
            "Subscription.Status.ToolTip", 
            "Closing this tier only affects new users. Existing subscriptions remain active until their current billing period ends.");
            dictionary.Add(
            "Subscription.Section.Content", 
            "CONTENT");
            dictionary.Add(
            "Subscription.Section.Price", 
            "PRICING");
            dictionary.Add(
            "Subscription.Field.Name", 
            "Name");
            dictionary.Add(
            "Subscription.Field.Tier", 
            "Tier");
            // {0} takes the tier number, so 2 gives "Tier 2".
            dictionary.Add(
            "Subscription.TierBadge", 
            "Tier {0}");
            dictionary.Add(
            "Subscription.Field.Benefits", 
            "Benefits");
            dictionary.Add(
            "Subscription.Field.SubscriberMessage", 
            "Subscriber message");
            dictionary.Add(
            "Subscription.SubscriberMessage.ToolTip", 
            "Sent to users after they subscribe to this tier.");
            dictionary.Add(
            "Subscription.Field.Subscribers", 
            "Subscribers");
            dictionary.Add(
            "Subscription.Field.SeasonalPlan", 
            "Season mode");
            dictionary.Add(
            "Subscription.CurrentSeasonEndAt", 
            "Current season ends: 2026-08-02");
            dictionary.Add(
            "Subscription.Field.MonthlyPrice", 
            "Monthly price");
            dictionary.Add(
            "Subscription.Field.SeasonPrice", 
            "Total price");
            // Price field labels end with the minimum price. Its tooltip explains that seasonal
            // prices shrink with the days left and that this value is the floor.
            dictionary.Add(
            "Subscription.Field.MinimumPrice", 
            "Minimum price");
            dictionary.Add(
            "Subscription.Field.MinimumPrice.ToolTip", 
            "Seasonal subscription prices are automatically reduced in proportion to the remaining days. This value sets the lowest discounted price to prevent the price from becoming too low.");
            // Message for fields that cannot be changed while a tier has active subscribers.
            dictionary.Add(
            "Subscription.SubscribersLocked", 
            "Unavailable while subscribers are active.");
            // Logo upload texts. The size hint promises a 1:1 image scaled to 400x400.
            dictionary.Add(
            "ProjectCreate.Field.Logo", 
            "LOGO");
            dictionary.Add(
            "ProjectCreate.Logo.Upload", 
            "Click to upload a project logo");
            dictionary.Add(
            "ProjectCreate.Logo.SizeHint", 
            "Use a clear 1:1 image, it will be scaled to 400x400");
            dictionary.Add(
            "ProjectCreate.Logo.ContentHint", 
            "Avoid solid colors, game logos, copyrighted or inappropriate content");
            // Category picker: label, hint, loading text and placeholder.
            dictionary.Add(
            "ProjectCreate.Field.Categories", 
            "CATEGORIES");
            dictionary.Add(
            "ProjectCreate.Hint.Categories", 
            "Choose the categories that best match your project\'s features and purpose");
            dictionary.Add(
            "ProjectCreate.Categories.Loading", 
            "Loading categories...");
            dictionary.Add(
            "ProjectCreate.Categories.Placeholder", 
            "Select categories");
            // License tab fields, then the summary heading and the notice that the summary is for
            // reference only.
            dictionary.Add(
            "ProjectCreate.Field.License", 
            "LICENSE");
            dictionary.Add(
            "ProjectCreate.Field.CopyrightHolder", 
            "COPYRIGHT HOLDER");
            dictionary.Add(
            "ProjectCreate.Field.CopyrightYear", 
            "COPYRIGHT YEAR");
            dictionary.Add(
            "ProjectCreate.Field.LicenseContent", 
            "LICENSE CONTENT");
            dictionary.Add(
            "ProjectCreate.LicenseSummary.Title", 
            "LICENSE SUMMARY");
            dictionary.Add(
            "ProjectCreate.LicenseSummary.Notice", 
            "This summary is for quick reference only. See the license text for the applicable rights and obligations.");
            // Release form texts for the local repository folder picker: label, upload action,
            // placeholder, add and delete actions, empty message and the name field placeholder.
            dictionary.Add(
            "ReleaseForm.Field.RepositoryFolder", 
            "REPOSITORY FOLDER");
            dictionary.Add(
            "ReleaseForm.UploadPackage", 
            "Upload package");
            dictionary.Add(
            "ReleaseForm.RepositoryFolder.Placeholder", 
            "Select repository folder");
            dictionary.Add(
            "ReleaseForm.RepositoryFolder.Add", 
            "Add repository folder");
            dictionary.Add(
            "ReleaseForm.RepositoryFolder.Delete", 
            "Delete repository folder");
            dictionary.Add(
            "ReleaseForm.RepositoryFolder.Empty", 
            "No repository folders added");
            dictionary.Add(
            "ReleaseForm.RepositoryFolder.NamePlaceholder", 
            "Path name");
            // Release metadata fields, then the three release types Release, Beta and Alpha.
            dictionary.Add(
            "ReleaseForm.Field.FileId", 
            "FILE ID");
            dictionary.Add(
            "ReleaseForm.Field.VersionName", 
            "VERSION NAME");
            dictionary.Add(
            "ReleaseForm.Field.GameVersions", 
            "SUPPORTED GAME VERSIONS");
            dictionary.Add(
            "ReleaseForm.GameVersions.Placeholder", 
            "Select game versions");
            dictionary.Add(
            "ReleaseForm.Field.ReleaseType", 
            "RELEASE TYPE");
            dictionary.Add(
            "ReleaseForm.Type.Release", 
            "Release");
            dictionary.Add(
            "ReleaseForm.Type.Beta", 
            "Beta");
            dictionary.Add(
            "ReleaseForm.Type.Alpha", 
            "Alpha");
            // Changelog field label and the note that it accepts plain text only.
            dictionary.Add(
            "ReleaseForm.Field.Changelog", 
            "CHANGELOG");
            dictionary.Add(
            "ReleaseForm.PlainTextOnly", 
            "Plain text only");
            // Tab captions of the create-project dialog.
            dictionary.Add(
            "ProjectCreate.Tab.ChooseGame", 
            "Choose Game");
            dictionary.Add(
            "ProjectCreate.Tab.General", 
            "General");
            dictionary.Add(
            "ProjectCreate.Tab.License", 
            "License");
            // Results of creating a project. The success message wraps {0} in apostrophes, so
            // "MyAddon" gives 'MyAddon' has been created.
            dictionary.Add(
            "ProjectCreate.Notification.CreatedTitle", 
            "Project Created");
            dictionary.Add(
            "ProjectCreate.Notification.CreateFailedTitle", 
            "Project Create Failed");
            dictionary.Add(
            "ProjectCreate.Notification.CreatedMessage", 
            "\'{0}\' has been created.");
            // Footer texts for a paged list. The same two texts appear again under
            // ProjectEdit.Overlay as separate keys.
            dictionary.Add(
            "ProjectList.Overlay.LoadingMore", 
            "Loading more");
            dictionary.Add(
            "ProjectList.Overlay.EndOfList", 
            "End of list");
            // Project list notifications: a sign-in prompt, then loaded and failed titles for
            // projects and for categories.
            dictionary.Add(
            "ProjectList.Notification.SignInRequired", 
            "Please sign in before loading projects.");
            dictionary.Add(
            "ProjectList.Notification.ProjectsLoadedTitle", 
            "Projects Loaded");
            dictionary.Add(
            "ProjectList.Notification.ProjectsLoadFailedTitle", 
            "Projects Load Failed");
            dictionary.Add(
            "ProjectList.Notification.CategoriesLoadedTitle", 
            "Categories Loaded");
            dictionary.Add(
            "ProjectList.Notification.CategoriesLoadFailedTitle", 
            "Categories Load Failed");
            // Release form titles for creating and editing, then its notification titles and
            // messages.
            dictionary.Add(
            "ReleaseForm.Title.Create", 
            "Create Release");
            dictionary.Add(
            "ReleaseForm.Title.Edit", 
            "Edit Release");
            dictionary.Add(
            "ReleaseForm.Notification.GameVersionsTitle", 
            "Game Versions");
            // {0} takes the error text, so "timeout" gives "Failed to load game versions:
            // timeout".
            dictionary.Add(
            "ReleaseForm.Notification.GameVersionsFailed", 
            "Failed to load game versions: {0}");
            dictionary.Add(
            "ReleaseForm.Notification.PackageReadyTitle", 
            "Package Ready");
            dictionary.Add(
            "ReleaseForm.Notification.PackageReadyMessage", 
            "Created at {0}");
            dictionary.Add(
            "ReleaseForm.Notification.CancelledTitle", 
            "Cancelled");
            dictionary.Add(
            "ReleaseForm.Notification.CancelledMessage", 
            "Release packaging was cancelled.");
            dictionary.Add(
            "ReleaseForm.Notification.UpdateFailedTitle", 
            "Release Update Failed");
            dictionary.Add(
            "ReleaseForm.Notification.PublishFailedTitle", 
            "Release Publishing Failed");
            dictionary.Add(
            "ReleaseForm.Notification.CleanupFailedTitle", 
            "Release Cleanup Failed");
            // Task outcome texts: one success and one failure each for updating and for
            // publishing.
            dictionary.Add(
            "ReleaseForm.Task.UpdateSuccess", 
            "Release updated successfully");
            dictionary.Add(
            "ReleaseForm.Task.PublishSuccess", 
            "Release published successfully");
            dictionary.Add(
            "ReleaseForm.Task.UpdateFailed", 
            "Release update failed");
            dictionary.Add(
            "ReleaseForm.Task.PublishFailed", 
            "Release publishing failed");
            // Step captions for a release, from updating and preparing files through archiving,
            // uploading, creating, verifying and cancelling. DownloadingExternal takes the name of
            // the item being fetched in {0}.
            dictionary.Add(
            "ReleaseForm.Step.UpdatingRelease", 
            "Updating release");
            dictionary.Add(
            "ReleaseForm.Step.GettingFileId", 
            "Getting file id");
            dictionary.Add(
            "ReleaseForm.Step.PreparingFiles", 
            "Preparing files");
            dictionary.Add(
            "ReleaseForm.Step.DownloadingExternal", 
            "Downloading {0}");
            dictionary.Add(
            "ReleaseForm.Step.OrganizingFolders", 
            "Organizing folders");
            dictionary.Add(
            "ReleaseForm.Step.WritingProjectIdentifier", 
            "Writing project identifier");
            dictionary.Add(
            "ReleaseForm.Step.GeneratingTocFiles", 
            "Generating TOC files");
            dictionary.Add(
            "ReleaseForm.Step.CreatingArchive", 
            "Creating archive");
            dictionary.Add(
            "ReleaseForm.Step.UploadingPackage", 
            "Uploading package");
            dictionary.Add(
            "ReleaseForm.Step.CreatingRelease", 
            "Creating release");
            dictionary.Add(
            "ReleaseForm.Step.VerifyingRelease", 
            "Verifying release");
            dictionary.Add(
            "ReleaseForm.Step.CancellingRelease", 
            "Cancelling release");
            // Three placeholders joined by a slash and a middle dot. With "2.0 MB", "10.0 MB" and
            // "1.5 MB/s" it reads "2.0 MB / 10.0 MB · 1.5 MB/s".
            dictionary.Add(
            "ReleaseForm.Detail.UploadProgress", 
            "{0} / {1} · {2}");
            // The \n is a newline, so the checksum and the size appear on separate lines.
            dictionary.Add(
            "ReleaseForm.Detail.PackageInfo", 
            "MD5: {0}\nSize: {1}");
            // Titles of the file pickers for the logo, screenshots, saving a package and choosing
            // a folder, then two file type names.
            dictionary.Add(
            "Dialog.ChooseProjectLogo", 
            "Choose project logo");
            dictionary.Add(
            "Dialog.ChooseScreenshots", 
            "Choose screenshots");
            dictionary.Add(
            "Dialog.SaveReleasePackage", 
            "Save release package");
            dictionary.Add(
            "Dialog.ChooseRepositoryFolder", 
            "Choose repository folder");
            dictionary.Add(
            "FileType.Images", 
            "Images");
            dictionary.Add(
            "FileType.ZipArchive", 
            "Zip archive");
            // Two more generic captions under the Action prefix.
            dictionary.Add(
            "Action.Back", 
            "Back");
            dictionary.Add(
            "Action.Delete", 
            "Delete");
            // Edit-project page: the logo update hint and the danger zone texts for deleting the
            // project.
            dictionary.Add(
            "ProjectEdit.Logo.Update", 
            "Click to update the project logo");
            dictionary.Add(
            "ProjectEdit.DangerZone.Title", 
            "Danger Zone");
            dictionary.Add(
            "ProjectEdit.DeleteProject.Title", 
            "Delete this project");
            dictionary.Add(
            "ProjectEdit.DeleteProject.Description", 
            "Deleting this project is irreversible. Please confirm before proceeding.");
            // Notice for projects synced from an external platform. It names the only fields left
            // editable, AltName, Summary and Description, and says how to ask for removal.
            dictionary.Add(
            "ProjectEdit.RestrictedProject.Notice", 
            "For projects synced from CurseForge, only the AltName, Summary, and Description can be edited. To request removal of the addon from this platform, please contact the administrator in the WeChat group.");
            // Description editor placeholder, then the screenshot gallery texts.
            dictionary.Add(
            "ProjectEdit.Description.Placeholder", 
            "Write your project description with Markdown or HTML");
            dictionary.Add(
            "ProjectEdit.Screenshots.AddImage", 
            "Add Image");
            dictionary.Add(
            "ProjectEdit.Screenshots.ReviewFailed", 
            "Review failed");
            dictionary.Add(
            "ProjectEdit.Screenshots.Empty", 
            "No images yet");
            // Dependencies tab: description, add and remove actions, loading and empty states, and
            // the search placeholder.
            dictionary.Add(
            "ProjectEdit.Dependencies.Description", 
            "Dependency projects are automatically installed with this project");
            dictionary.Add(
            "ProjectEdit.Dependencies.Add", 
            "Add Dependency");
            dictionary.Add(
            "ProjectEdit.Dependencies.Remove", 
            "Remove dependency");
            dictionary.Add(
            "ProjectEdit.Dependencies.Loading", 
            "Loading dependencies");
            dictionary.Add(
            "ProjectEdit.Dependencies.Empty", 
            "No dependencies yet");
            dictionary.Add(
            "ProjectEdit.Dependencies.SearchPlaceholder", 
            "Search dependencies...");
            // Releases tab: the new release action, four column headers and the empty state.
            dictionary.Add(
            "ProjectEdit.Releases.New", 
            "New Release");
            dictionary.Add(
            "ProjectEdit.Releases.Column.Version", 
            "Version");
            dictionary.Add(
            "ProjectEdit.Releases.Column.Updated", 
            "Updated");
            dictionary.Add(
            "ProjectEdit.Releases.Column.GameVersions", 
            "Game Versions");
            dictionary.Add(
            "ProjectEdit.Releases.Column.Downloads", 
            "Downloads");
            dictionary.Add(
            "ProjectEdit.Releases.Empty", 
            "No releases yet");
            // Delete dialogs for the project and for a single release, including the
            // irreversibility warning.
            dictionary.Add(
            "ProjectEdit.DeleteProject.DialogTitle", 
            "Delete Project");
            dictionary.Add(
            "ProjectEdit.DeleteProject.Request", 
            "I want to delete this repository");
            dictionary.Add(
            "ProjectEdit.DeleteRelease.DialogTitle", 
            "Delete Release");
            dictionary.Add(
            "ProjectEdit.DeleteRelease.Irreversible", 
            "This action is irreversible.");
            dictionary.Add(
            "ProjectEdit.DeleteRelease.Description", 
            "The release file will be removed from the project.");
            // Captions of the six edit-project tabs.
            dictionary.Add(
            "ProjectEdit.Tab.General", 
            "General");
            dictionary.Add(
            "ProjectEdit.Tab.License", 
            "License");
            dictionary.Add(
            "ProjectEdit.Tab.Description", 
            "Description");
            dictionary.Add(
            "ProjectEdit.Tab.Screenshots", 
            "Screenshots");
            dictionary.Add(
            "ProjectEdit.Tab.Dependencies", 
            "Dependencies");
            dictionary.Add(
            "ProjectEdit.Tab.Releases", 
            "Releases");
            // Page title without a project. The next key adds the name in apostrophes, so
            // "MyAddon" gives Edit 'MyAddon'.
            dictionary.Add(
            "ProjectEdit.Title.Default", 
            "Edit Project");
            dictionary.Add(
            "ProjectEdit.Title.Project", 
            "Edit \'{0}\'");
            // Count captions that put the number before a fixed word, so 3 gives "3 releases".
            dictionary.Add(
            "ProjectEdit.Count.Releases", 
            "{0} releases");
            dictionary.Add(
            "ProjectEdit.Count.Images", 
            "{0} images");
            dictionary.Add(
            "ProjectEdit.Count.Downloads", 
            "{0} downloads");
            // Fallback project name. The prompt below wraps {0} in escaped double quotes, so
            // "Project" gives: To confirm, type "Project" in the box below.
            dictionary.Add(
            "ProjectEdit.DeleteProject.FallbackName", 
            "Project");
            dictionary.Add(
            "ProjectEdit.DeleteProject.ConfirmPrompt", 
            "To confirm, type \"{0}\" in the box below");
            // Two version lines for the release delete dialog: a dash when the version is empty,
            // otherwise {0}, so 1.2.0 gives "Version: 1.2.0".
            dictionary.Add(
            "ProjectEdit.DeleteRelease.VersionEmpty", 
            "Version: -");
            dictionary.Add(
            "ProjectEdit.DeleteRelease.Version", 
            "Version: {0}");
            dictionary.Add(
            "ProjectEdit.Overlay.LoadingMore", 
            "Loading more");
            dictionary.Add(
            "ProjectEdit.Overlay.EndOfList", 
            "End of list");
            // Loaded, saved, deleted and failed titles, one per operation on the edit page.
            dictionary.Add(
            "ProjectEdit.Notification.ProjectLoadedTitle", 
            "Project Loaded");
            dictionary.Add(
            "ProjectEdit.Notification.ProjectLoadFailedTitle", 
            "Project Load Failed");
            dictionary.Add(
            "ProjectEdit.Notification.DependenciesLoadedTitle", 
            "Dependencies Loaded");
            dictionary.Add(
            "ProjectEdit.Notification.DependencySearchFailedTitle", 
            "Dependency Search Failed");
            dictionary.Add(
            "ProjectEdit.Notification.DependencyLoadFailedTitle", 
            "Dependency Load Failed");
            dictionary.Add(
            "ProjectEdit.Notification.ProjectSavedTitle", 
            "Project Saved");
            dictionary.Add(
            "ProjectEdit.Notification.ProjectSaveFailedTitle", 
            "Project Save Failed");
            dictionary.Add(
            "ProjectEdit.Notification.ProjectDeletedTitle", 
            "Project Deleted");
            dictionary.Add(
            "ProjectEdit.Notification.ProjectDeleteFailedTitle", 
            "Project Delete Failed");
            dictionary.Add(
            "ProjectEdit.Notification.ReleaseDeletedTitle", 
            "Release Deleted");
            dictionary.Add(
            "ProjectEdit.Notification.ReleaseDeleteFailedTitle", 
            "Release Delete Failed");
            dictionary.Add(
            "ProjectEdit.Notification.ReleasesLoadedTitle", 
            "Releases Loaded");
            dictionary.Add(
            "ProjectEdit.Notification.ReleaseLoadFailedTitle", 
            "Release Load Failed");
            // Sign-in prompts, one for each edit-page action that needs a session.
            dictionary.Add(
            "ProjectEdit.Notification.SignInSearchDependencies", 
            "Please sign in before searching dependencies.");
            dictionary.Add(
            "ProjectEdit.Notification.SignInDeleteProject", 
            "Please sign in before deleting a project.");
            dictionary.Add(
            "ProjectEdit.Notification.SignInDeleteRelease", 
            "Please sign in before deleting a release.");
            dictionary.Add(
            "ProjectEdit.Notification.SignInLoadReleases", 
            "Please sign in before loading releases.");
            dictionary.Add(
            "ProjectEdit.Notification.SignInLoadDependencies", 
            "Please sign in before loading dependencies.");
            // Messages shown when saving: name required, nothing to save, saved with the name in
            // apostrophes, and the note about image cache delay.
            dictionary.Add(
            "ProjectEdit.Notification.ProjectNameRequired", 
            "Project name is required.");
            dictionary.Add(
            "ProjectEdit.Notification.NoChangesToSave", 
            "No changes to save.");
            dictionary.Add(
            "ProjectEdit.Notification.ProjectSavedMessage", 
            "\'{0}\' has been saved.");
            dictionary.Add(
            "ProjectEdit.Notification.ImageCacheRefreshDelay", 
            "Image cache refresh may take a few seconds.");
            // Deletes that cannot start because an id is missing: a project needs its project id,
            // and a release needs both its project id and its file id.
            dictionary.Add(
            "ProjectEdit.Notification.MissingProjectId", 
            "Cannot delete this project because its project id is missing.");
            dictionary.Add(
            "ProjectEdit.Notification.MissingReleaseId", 
            "Cannot delete this release because its project id or file id is missing.");
            // The last of the 328 entries. It shares its prefix with the screenshot texts above,
            // but its position has no effect on lookups by key.
            dictionary.Add(
            "ProjectEdit.Screenshots.RemoveImage", 
            "Remove image");
            // Attaching the scope has to precede completing it, so that lookups starting from the
            // root find the completed scope.
            // Only a StyledElement can hold a name scope as an attached value, so the scope is
            // attached only when the root is one. For any other root, the scope still lives on the
            // context and is completed below.
            if ((object)dictionary is global::Avalonia.StyledElement styledRoot)
            {
                global::Avalonia.Controls.NameScope.SetNameScope(styledRoot, context.AvaloniaNameScope);
            }
            // No name is registered anywhere in this method, so the scope is completed with no
            // names in it.
            context.AvaloniaNameScope.Complete();
        }
    }
}
