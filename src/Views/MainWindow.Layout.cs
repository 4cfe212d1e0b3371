/*
 * Builds the main window's entire visual tree in code: the window chrome, a custom title bar with
 * a download-history button, a navigation list, stacked page hosts, an options page and a floating
 * save bar. BuildLayout is the entry point. It sets window properties, adds the window styles,
 * then builds a root Grid holding a glow rectangle, a DockPanel with the title bar and body, and a
 * consent overlay. Almost every control binds by path to the inherited DataContext, so the view
 * model decides which pages, badges and proxy fields are visible. BindResource ties text, brushes
 * and themes to resource keys. Named elements from several helpers go into one NameScope, which is
 * attached to the window and completed only after the whole tree exists.
 */
using System;

using Avalonia;
using Avalonia.Animation;
using Avalonia.Animation.Easings;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Media.Transformation;
using Avalonia.Platform;
using Avalonia.Styling;

using CalveTro.Creator.Services;
using CalveTro.Shared.Controls;

using Material.Icons;
using Material.Icons.Avalonia;

using Badge = Ursa.Controls.Badge;

namespace CalveTro.Creator.Views
{

    public partial class MainWindow : Window
    {
        /// <summary>
        /// The order matters: the name scope is created first so the helpers can register into it,
        /// and SetNameScope and Complete run last, after every Register call. Avalonia's NameScope
        /// does not accept registrations once it is completed.
        /// </summary>
        private void BuildLayout()
        {
            // This scope collects GlowBackground, DownloadHistoryButton and the three
            // project-state grids so they can be found by name from the window.
            var nameScope = new NameScope();

            // Extending the client area into the decorations lets the 30 px title bar from
            // CreateTitleBar sit in the system title area. The pointer-press handler attached
            // there handles presses in that strip.
            ExtendClientAreaToDecorationsHint = true;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // The uint is ARGB, so the leading 0xFF makes this dark background fully opaque.
            Background = new ImmutableSolidColorBrush(0xFF26282C);
            // The avares URI reads the icon from assets embedded in the CalveTro.Creator assembly.
            // It is opened immediately, so if the asset cannot be found, AssetLoader.Open throws
            // here, during layout building.
            Icon = new WindowIcon(AssetLoader.Open(new Uri("avares://CalveTro.Creator/Assets/app.ico")));
            Title = "CalveTro.Creator";
            // The minimum size equals the starting size, so the window opens at its smallest
            // allowed size and can only be enlarged.
            MinWidth = 1107;
            MinHeight = 700;
            Width = 1107;
            Height = 700;

            // These styles go into the window's own Styles collection, so they match any
            // descendant, including the chrome parts named PART_*.
            AddWindowStyles();

            // Each child of this single-cell Grid draws over the ones added before it, which sets
            // the layering: glow, then content, then the consent overlay.
            var root = new Grid();
            Content = root;

            // The glow rectangle is added first so it sits behind everything else. It is not
            // hit-testable, so clicks pass through to the controls above it. No fill is set here;
            // it is registered by name so it can be looked up later.
            var glowBackground = new Rectangle
            {
                Name = "GlowBackground",
                IsHitTestVisible = false
            };
            nameScope.Register("GlowBackground", glowBackground);
            root.Children.Add(glowBackground);

            // DockPanel fills the last child by default, so the title bar docks to the top and the
            // body takes the remaining space.
            var dockPanel = new DockPanel();
            root.Children.Add(dockPanel);
            dockPanel.Children.Add(CreateTitleBar(nameScope));
            dockPanel.Children.Add(CreateBody(nameScope));

            // The dialog's DataContext is the ConsentDialog sub-object, while the host's
            // visibility comes from the window-level IsConsentDialogVisible flag.
            var consentHost = new ContentControl();
            consentHost.Bind(IsVisibleProperty, new Binding("IsConsentDialogVisible"));
            var consentDialog = new ConsentDialog();
            consentDialog.Bind(DataContextProperty, new Binding("ConsentDialog"));
            consentHost.Content = consentDialog;
            // The consent host is added last, so at equal ZIndex it draws over the title bar and
            // body whenever IsConsentDialogVisible is true.
            root.Children.Add(consentHost);

            // Attaching the scope to the window makes the registered names resolvable through the
            // window itself.
            NameScope.SetNameScope(this, nameScope);
            nameScope.Complete();
        }

        /// <summary>
        /// Registers every window-level style. Only the badge styles are delegated to a helper,
        /// because they are built the same way for two classes.
        /// </summary>
        private void AddWindowStyles()
        {
            // The full-screen caption button is kept in layout but hidden: zero opacity, no hit
            // testing, disabled and not focusable. It therefore cannot be seen, clicked or tabbed
            // to.
            Styles.Add(new Style(x => x.OfType<Button>().Name("PART_FullScreenButton"))
            {
                Setters =
                {
                    new Setter(Visual.OpacityProperty, 0d),
                    new Setter(InputElement.IsHitTestVisibleProperty, false),
                    new Setter(InputElement.IsEnabledProperty, false),
                    new Setter(InputElement.FocusableProperty, false)
                }
            });

            // Descendant() reaches any TextBlock inside the title text panel, so the title text is
            // tinted whatever its nesting.
            Styles.Add(new Style(x => x.OfType<Panel>().Name("PART_TitleTextPanel").Descendant().OfType<TextBlock>())
            {
                Setters =
                {
                    new Setter(TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(0xFFC0C0C0))
                }
            });

            // The fixed 32x32 size, zeroed minimums and zero padding stop theme defaults from
            // enlarging the icon buttons. ClipToBounds false lets a badge inside draw past the
            // button's edges.
            Styles.Add(new Style(x => x.OfType<Button>().Class("TitleBarIconButton"))
            {
                Setters =
                {
                    new Setter(Layoutable.WidthProperty, 32d),
                    new Setter(Layoutable.HeightProperty, 32d),
                    new Setter(Layoutable.MinWidthProperty, 0d),
                    new Setter(Layoutable.MinHeightProperty, 0d),
                    new Setter(TemplatedControl.PaddingProperty, new Thickness(0)),
                    new Setter(TemplatedControl.CornerRadiusProperty, new CornerRadius(3)),
                    new Setter(TemplatedControl.ForegroundProperty, new ImmutableSolidColorBrush(0xFFC9CDD4)),
                    new Setter(Visual.ClipToBoundsProperty, false),
                    new Setter(Animatable.TransitionsProperty, new Transitions
                    {
                        new DoubleTransition
                        {
                            // Only opacity is animated, so showing or fading an icon button eases
                            // out over 180 ms, while the hover background changes at once.
                            Property = Visual.OpacityProperty,
                            Duration = TimeSpan.FromMilliseconds(180),
                            Easing = new CubicEaseOut()
                        }
                    })
                }
            });

            // In Avalonia a class name that starts with ':' matches a pseudo-class, so this
            // applies the hover background only while the pointer is over the button.
            Styles.Add(new Style(x => x.OfType<Button>().Class("TitleBarIconButton").Class(":pointerover"))
            {
                Setters =
                {
                    new Setter(TemplatedControl.BackgroundProperty, new ImmutableSolidColorBrush(0xFF2D3036))
                }
            });

            // This base glyph style sets the resting foreground and attaches 720 ms transitions.
            // Any later foreground change from a more specific style is animated instead of
            // snapping.
            Styles.Add(new Style(x => x.OfType<MaterialIcon>().Class("DownloadGlyph"))
            {
                Setters =
                {
                    new Setter(TemplatedControl.ForegroundProperty, new ImmutableSolidColorBrush(0xFFC9CDD4)),
                    new Setter(Visual.OpacityProperty, 1d),
                    new Setter(Animatable.TransitionsProperty, new Transitions
                    {
                        new BrushTransition
                        {
                            Property = TemplatedControl.ForegroundProperty,
                            Duration = TimeSpan.FromMilliseconds(720),
                            Easing = new SineEaseOut()
                        },
                        new DoubleTransition
                        {
                            Property = Visual.OpacityProperty,
                            Duration = TimeSpan.FromMilliseconds(720),
                            Easing = new SineEaseOut()
                        }
                    })
                }
            });

            // Opacity is 1 in both glyph styles, so adding or removing new-download animates only
            // the foreground, between the grey resting colour and white.
            Styles.Add(new Style(x => x.OfType<MaterialIcon>().Class("DownloadGlyph").Class("new-download"))
            {
                Setters =
                {
                    new Setter(TemplatedControl.ForegroundProperty, new ImmutableSolidColorBrush(0xFFFFFFFF)),
                    new Setter(Visual.OpacityProperty, 1d)
                }
            });

            // Both badge classes get identical styles from one helper, so a change there affects
            // the download badge and the update badge together.
            AddBadgeStyles("DownloadBadge");
            AddBadgeStyles("UpdateBadge");

            // The transparent, borderless, unpadded presenter lets the flyout view draw its own
            // chrome. The MaxWidth of 9999 removes the presenter's default width cap, so the
            // content's width decides the flyout's size.
            Styles.Add(new Style(x => x.OfType<FlyoutPresenter>().Class("download-flyout"))
            {
                Setters =
                {
                    new Setter(TemplatedControl.BackgroundProperty, new ImmutableSolidColorBrush(0x00FFFFFF)),
                    new Setter(TemplatedControl.PaddingProperty, new Thickness(0)),
                    new Setter(TemplatedControl.BorderThicknessProperty, new Thickness(0)),
                    new Setter(Layoutable.MinWidthProperty, 0d),
                    new Setter(Layoutable.MaxWidthProperty, 9999d)
                }
            });
        }

        /// <summary>
        /// Adds two styles per badge class. The first sets the badge font size on the Badge itself.
        /// The second reaches into the badge's template to size its container.
        /// </summary>
        private void AddBadgeStyles(string badgeClass)
        {
            Styles.Add(new Style(x => x.OfType<Badge>().Class(badgeClass))
            {
                Setters =
                {
                    new Setter(Badge.BadgeFontSizeProperty, 9d)
                }
            });

            // Template() crosses into the Badge's control template, which ordinary descendant
            // selectors do not reach. The 14x14 minimum keeps a one-digit badge at least that
            // size, and the 3 px side padding lets longer text widen it horizontally.
            Styles.Add(new Style(x => x.OfType<Badge>().Class(badgeClass).Template().OfType<Border>().Name("PART_BadgeContainer"))
            {
                Setters =
                {
                    new Setter(Layoutable.MinWidthProperty, 14d),
                    new Setter(Layoutable.MinHeightProperty, 14d),
                    new Setter(Decorator.PaddingProperty, new Thickness(3, 0, 3, 0))
                }
            });
        }

        /// <summary>
        /// Builds the 30 px title strip that hosts the download-history button, its flyout, the
        /// glyph and a count badge. Presses on the strip are routed to TitleBar_PointerPressed.
        /// </summary>
        private Grid CreateTitleBar(INameScope nameScope)
        {
            // A transparent brush, rather than no background, makes the whole grid hit-testable,
            // so presses on empty parts of the strip still reach the handler.
            var titleBar = new Grid
            {
                Height = 30,
                Background = new ImmutableSolidColorBrush(0x00FFFFFF),
                ClipToBounds = false
            };
            // Docking to the top has to be set before the grid is added to the DockPanel in
            // BuildLayout, so that it takes the top slot.
            DockPanel.SetDock(titleBar, Dock.Top);
            // Direct plus Bubble catches presses on the grid itself and presses bubbling up from
            // children. handledEventsToo is left false, so a press that a child such as the button
            // marks handled does not reach the handler.
            titleBar.AddHandler(
                InputElement.PointerPressedEvent,
                new EventHandler<PointerPressedEventArgs>(TitleBar_PointerPressed),
                RoutingStrategies.Direct | RoutingStrategies.Bubble);

            // The button starts hidden and shows once the download history has items. It is
            // registered by name so it can be looked up through the window's name scope.
            var downloadHistoryButton = new Button
            {
                Name = "DownloadHistoryButton",
                IsVisible = false,
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(0, 2, 100, 0)
            };
            // The visibility binding overrides the IsVisible = false set above once
            // DownloadService.HasItems resolves through the DataContext.
            downloadHistoryButton.Bind(IsVisibleProperty, new Binding("DownloadService.HasItems"));
            nameScope.Register("DownloadHistoryButton", downloadHistoryButton);
            downloadHistoryButton.Classes.Add("TitleBarIconButton");
            // The Theme property follows the BorderlessButton resource through BindResource. The
            // TitleBarIconButton class added above supplies the size and hover look.
            BindResource(downloadHistoryButton, ThemeProperty, "BorderlessButton");
            BindResource(downloadHistoryButton, AppToolTip.TipProperty, "Title.DownloadHistory");
            titleBar.Children.Add(downloadHistoryButton);

            // Placement Bottom opens the flyout under the button. The button opens it on click
            // through its Flyout property.
            var downloadFlyout = new Flyout { Placement = PlacementMode.Bottom };
            // This class is what the download-flyout presenter style in AddWindowStyles matches.
            downloadFlyout.FlyoutPresenterClasses.Add("download-flyout");
            var downloadFlyoutView = new DownloadFlyoutView();
            // The flyout view gets DownloadService itself as its DataContext, so its own bindings
            // are relative to the service and not to the window.
            downloadFlyoutView.Bind(DataContextProperty, new Binding("DownloadService"));
            downloadFlyout.Content = downloadFlyoutView;
            downloadHistoryButton.Flyout = downloadFlyout;

            // The host is the same 32x32 size as the button, with clipping off, so the badge
            // layered over the glyph can spill outside the button's bounds.
            var glyphHost = new Grid
            {
                Width = 32,
                Height = 32,
                ClipToBounds = false
            };
            downloadHistoryButton.Content = glyphHost;

            // The glyph is smaller than its host (19 px in a 32 px box) and centred, which leaves
            // room around it for the badge corner.
            var downloadGlyph = new MaterialIcon
            {
                Kind = MaterialIconKind.Download,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Width = 19,
                Height = 19
            };
            downloadGlyph.Classes.Add("DownloadGlyph");
            // The new-download class is toggled from DownloadService.HasNewDownloads. It switches the
            // glyph to the white foreground, and the 720 ms transitions animate both directions.
            downloadGlyph.BindClass("new-download", new Binding("DownloadService.HasNewDownloads"), null);
            glyphHost.Children.Add(downloadGlyph);

            // The badge stretches over the whole glyph host and pins its number to the top-right
            // corner. translateY(3px) shifts it 3 px down. It is not hit-testable, so clicks on it
            // still reach the button.
            var downloadBadge = new Badge
            {
                CornerPosition = Ursa.Common.CornerPosition.TopRight,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                IsHitTestVisible = false,
                RenderTransform = TransformOperations.Parse("translateY(3px)")
            };
            // The badge's Header carries the number shown, here DownloadService.ActiveCount.
            downloadBadge.Bind(HeaderedContentControl.HeaderProperty, new Binding("DownloadService.ActiveCount"));
            downloadBadge.Classes.Add("DownloadBadge");
            glyphHost.Children.Add(downloadBadge);

            return titleBar;
        }

        /// <summary>
        /// Builds the two-column body: navigation on the left, stacked pages on the right, and the
        /// save bar floating over the right column.
        /// </summary>
        private Grid CreateBody(INameScope nameScope)
        {
            // "180,*" gives the navigation a fixed 180 px and the pages all remaining width. For
            // example, in a 1107 px window, minus 5 px margins on each side, the pages get 1097 −
            // 180 = 917 px before their own margin.
            var body = new Grid
            {
                Margin = new Thickness(5),
                ColumnDefinitions = new ColumnDefinitions("180,*")
            };

            var navBorder = new Border
            {
                CornerRadius = new CornerRadius(7),
                Background = new ImmutableSolidColorBrush(0xFF202020),
                BorderThickness = new Thickness(1),
                ClipToBounds = true
            };
            Grid.SetColumn(navBorder, 0);
            // The border colour follows the AppAccentLightBrush resource, so it changes if that
            // resource is replaced.
            BindResource(navBorder, Border.BorderBrushProperty, "AppAccentLightBrush");
            body.Children.Add(navBorder);

            // The navigation is a plain ListBox of hand-built items. Selection, not a command,
            // drives page switching.
            var navList = new ListBox
            {
                Background = new ImmutableSolidColorBrush(0x00FFFFFF),
                BorderThickness = new Thickness(0),
                Padding = new Thickness(6)
            };
            // The selected index is bound, so the order of Items is the contract with the view
            // model: 0 Accounts, 1 Projects, 2 Packs, 3 Subscriptions, 4 Statistics, 5 Options, 6
            // About. Inserting or reordering items changes what each index means.
            navList.Bind(SelectingItemsControl.SelectedIndexProperty, new Binding("SelectedNavIndex"));
            navBorder.Child = navList;

            // The Tag holds the item's identifier, and the second argument is the resource key for
            // its label.
            navList.Items.Add(CreateNavItem("Accounts", "Nav.Accounts", true));
            navList.Items.Add(CreateNavItem("Projects", "Nav.Projects", true));
            // Packs, Subscriptions and Statistics are created disabled, so the user cannot select
            // them, although they still take up their index positions.
            navList.Items.Add(CreateNavItem("Packs", "Nav.Packs", false));
            navList.Items.Add(CreateNavItem("Subscriptions", "Nav.Subscriptions", false));
            navList.Items.Add(CreateNavItem("Statistics", "Nav.Statistics", false));
            navList.Items.Add(CreateNavItem("Options", "Nav.Options", true));

            // About is built by hand rather than with CreateNavItem because it needs a second
            // column for the update badge. It stays enabled by default.
            var aboutItem = new ListBoxItem
            {
                Tag = "About",
                CornerRadius = new CornerRadius(7)
            };
            var aboutContent = new Grid
            {
                ColumnDefinitions = new ColumnDefinitions("*,Auto"),
                Margin = new Thickness(4, 2, 4, 2)
            };
            var aboutText = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
            BindResource(aboutText, TextBlock.TextProperty, "Nav.About");
            aboutContent.Children.Add(aboutText);

            // Placed in the Auto column, the badge takes only its own width, and the label fills
            // the rest of the row.
            var updateBadge = new Badge
            {
                CornerPosition = Ursa.Common.CornerPosition.TopRight,
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Center,
                IsHitTestVisible = false
            };
            Grid.SetColumn(updateBadge, 1);
            // The badge text comes from the service's BadgeText and not from a count.
            updateBadge.Bind(HeaderedContentControl.HeaderProperty, new Binding("UpdateService.BadgeText"));
            updateBadge.Classes.Add("UpdateBadge");
            // The update badge is shown only while UpdateService.HasUpdate is true. Its text
            // comes from UpdateService.BadgeText.
            updateBadge.Bind(IsVisibleProperty, new Binding("UpdateService.HasUpdate"));
            aboutContent.Children.Add(updateBadge);
            aboutItem.Content = aboutContent;
            navList.Items.Add(aboutItem);

            // The left margin of 5 px leaves a gap between the navigation and the content panels.
            var contentBorder = new Border
            {
                Margin = new Thickness(5, 0, 0, 0),
                CornerRadius = new CornerRadius(7),
                Background = new ImmutableSolidColorBrush(0xFF202020),
                BorderThickness = new Thickness(1),
                ClipToBounds = true
            };
            Grid.SetColumn(contentBorder, 1);
            BindResource(contentBorder, Border.BorderBrushProperty, "AppAccentLightBrush");
            body.Children.Add(contentBorder);

            // All pages share this grid's single cell and overlap. Only the view model's flags
            // decide which show; nothing here stops two from being visible at once.
            var pages = new Grid();
            contentBorder.Child = pages;

            // The Accounts page shows while IsAccountsPage is true, and its DataContext is the
            // window-level AccountsPage object.
            pages.Children.Add(CreatePageHost("IsAccountsPage", new AccountsPage(), "AccountsPage"));

            // The project states are nested under this grid. Each shows only while
            // IsProjectsPage and its own flag are both true, because hiding the parent hides
            // them all.
            var projects = new Grid();
            // This grid's own flag gates all four project states at once.
            projects.Bind(IsVisibleProperty, new Binding("IsProjectsPage"));
            pages.Children.Add(projects);
            // The list state uses the plain page host and gets no name. The other three are
            // registered in the name scope by their state names.
            projects.Children.Add(CreatePageHost("IsProjectsState", new ProjectListPage(), "ProjectListPage"));
            projects.Children.Add(CreateProjectState(nameScope, "CreateProjectState", "IsCreateProjectState", new ProjectCreatePage(), "ProjectCreatePage"));
            projects.Children.Add(CreateProjectState(nameScope, "EditProjectState", "IsEditProjectState", new ProjectEditPage(), "ProjectEditPage"));
            projects.Children.Add(CreateProjectState(nameScope, "ReleaseFormState", "IsReleaseFormState", new ReleaseFormPage(), "ReleaseFormPage"));

            // The Packs grid has no children, so selecting it shows an empty panel.
            var packs = new Grid();
            packs.Bind(IsVisibleProperty, new Binding("IsPacksPage"));
            pages.Children.Add(packs);

            // No host is added for Statistics, so that index shows none of these pages.
            pages.Children.Add(CreatePageHost("IsSubscriptionsPage", new SubscriptionPage(), "SubscriptionPage"));
            pages.Children.Add(CreateOptionsPage());
            pages.Children.Add(CreatePageHost("IsAboutPage", new AboutPage(), "AboutPage"));

            // The save bar sits in the same column as the pages but is a sibling of the content
            // border. ZIndex 20 puts it above that border, and bottom alignment makes it float
            // over the lower part of the options page.
            var saveBar = new SaveBar
            {
                VerticalAlignment = VerticalAlignment.Bottom,
                ZIndex = 20,
                Margin = new Thickness(10, 0, 5, 5)
            };
            Grid.SetColumn(saveBar, 1);
            // IsDirty follows HasUnsavedChanges, while IsVisible only limits the bar to the
            // Options page. The bar's own reaction to IsDirty is defined by SaveBar.
            saveBar.Bind(SaveBar.IsDirtyProperty, new Binding("HasUnsavedChanges"));
            // Discard runs CancelOptionsChangesCommand and Save runs SaveProxySettingsCommand,
            // both resolved from the DataContext.
            saveBar.Bind(IsVisibleProperty, new Binding("IsOptionsPage"));
            BindResource(saveBar, SaveBar.MessageProperty, "Options.UnsavedChanges");
            BindResource(saveBar, SaveBar.DiscardTextProperty, "Action.Discard");
            BindResource(saveBar, SaveBar.SaveTextProperty, "Action.Save");
            saveBar.Bind(SaveBar.DiscardCommandProperty, new Binding("CancelOptionsChangesCommand"));
            saveBar.Bind(SaveBar.SaveCommandProperty, new Binding("SaveProxySettingsCommand"));
            body.Children.Add(saveBar);

            return body;
        }

        /// <summary>
        /// Builds a rounded navigation item whose label is bound to a resource key. isEnabled false
        /// leaves the item visible but not selectable by the user.
        /// </summary>
        private static ListBoxItem CreateNavItem(string tag, string textKey, bool isEnabled)
        {
            // Tag stores the plain identifier string passed in, separate from the localized label
            // text.
            var item = new ListBoxItem
            {
                Tag = tag,
                CornerRadius = new CornerRadius(7),
                IsEnabled = isEnabled
            };

            var content = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Spacing = 8,
                Margin = new Thickness(4, 2, 4, 2)
            };
            var text = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
            BindResource(text, TextBlock.TextProperty, textKey);
            content.Children.Add(text);
            item.Content = content;

            return item;
        }

        /// <summary>
        /// Wraps a page in a grid. The grid's visibility follows one path and the page's
        /// DataContext follows another. Both paths resolve against the inherited window
        /// DataContext, because the host itself has no DataContext.
        /// </summary>
        private static Grid CreatePageHost(string visibilityPath, Control page, string dataContextPath)
        {
            var host = new Grid();
            // Visibility sits on the host and not on the page, so the page's own IsVisible stays
            // untouched.
            host.Bind(IsVisibleProperty, new Binding(visibilityPath));
            page.Bind(DataContextProperty, new Binding(dataContextPath));
            host.Children.Add(page);
            return host;
        }

        /// <summary>
        /// Like CreatePageHost, but the wrapper grid is named and registered in the shared scope,
        /// and the page's own IsVisible mirrors the state's. Code that watches the page's IsVisible
        /// therefore sees it go false when the state is hidden, not only when an ancestor is.
        /// </summary>
        private static Grid CreateProjectState(INameScope nameScope, string name, string visibilityPath, Control page, string dataContextPath)
        {
            var state = new Grid { Name = name };
            // Registration uses the same name as the grid's Name. Each caller passes a different
            // name, so each name appears only once in the scope.
            nameScope.Register(name, state);
            state.Bind(IsVisibleProperty, new Binding(visibilityPath));

            page.Bind(DataContextProperty, new Binding(dataContextPath));
            // Source = state makes this binding read the state grid's IsVisible, which is itself
            // bound to the visibility flag, instead of a property on the DataContext.
            page.Bind(IsVisibleProperty, new Binding("IsVisible") { Source = state });
            state.Children.Add(page);

            return state;
        }

        /// <summary>
        /// Builds the Options page as a vertical-only scroller with a title and two sections:
        /// language, and a proxy card whose fields are bound to view-model properties. The Options
        /// page flag controls both this page and the save bar.
        /// </summary>
        private static ScrollViewer CreateOptionsPage()
        {
            // Turning the horizontal scrollbar off makes the content take the viewport width, so
            // the star columns inside the cards can size to it.
            var scrollViewer = new ScrollViewer
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled
            };
            scrollViewer.Bind(IsVisibleProperty, new Binding("IsOptionsPage"));

            var options = new StackPanel
            {
                Margin = new Thickness(28, 24, 28, 28),
                Spacing = 24
            };
            scrollViewer.Content = options;

            var title = new TextBlock
            {
                FontSize = 22,
                FontWeight = FontWeight.Bold,
                Foreground = new ImmutableSolidColorBrush(0xFFEFEFEF)
            };
            BindResource(title, TextBlock.TextProperty, "Options.Title");
            options.Children.Add(title);

            var general = new StackPanel { Spacing = 12 };
            general.Children.Add(CreateSectionHeader("Options.General.Section"));

            var languageCard = new Border();
            languageCard.Classes.Add("OptionsCard");
            var languageGrid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitions("*,*"),
                ColumnSpacing = 24
            };
            languageCard.Child = languageGrid;

            var languageText = new StackPanel { Spacing = 4 };
            Grid.SetColumn(languageText, 0);
            languageText.Children.Add(CreateStyledText("OptionsCardTitle", "Options.Language.Title"));
            languageText.Children.Add(CreateStyledText("OptionsCardDesc", "Options.Language.Description"));
            languageGrid.Children.Add(languageText);

            // Each language item is rendered by this template. The TextBlock gets the
            // LanguageOption as its DataContext and binds DisplayName from it, so the shown name
            // comes from the item's property.
            var languageBox = new ComboBox
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
                MinWidth = 220,
                ItemTemplate = new FuncDataTemplate<LanguageOption>((option, _) =>
                {
                    var text = new TextBlock();
                    text.Bind(TextBlock.TextProperty, new Binding("DisplayName"));
                    return text;
                })
            };
            Grid.SetColumn(languageBox, 1);
            // SelectedLanguage has to match one of the SupportedLanguages items for the box to
            // show a selection. A value that is not in the list leaves the box without a shown
            // item.
            languageBox.Bind(ItemsControl.ItemsSourceProperty, new Binding("SupportedLanguages"));
            languageBox.Bind(SelectingItemsControl.SelectedItemProperty, new Binding("SelectedLanguage"));
            languageGrid.Children.Add(languageBox);

            general.Children.Add(languageCard);
            options.Children.Add(general);

            var network = new StackPanel { Spacing = 12 };
            network.Children.Add(CreateSectionHeader("Options.Network.Section"));

            var proxyCard = new Border();
            proxyCard.Classes.Add("OptionsCard");
            var proxy = new StackPanel { Spacing = 18 };
            proxyCard.Child = proxy;

            var proxyText = new StackPanel { Spacing = 4 };
            proxyText.Children.Add(CreateStyledText("OptionsCardTitle", "Options.Proxy.Title"));
            proxyText.Children.Add(CreateStyledText("OptionsCardDesc", "Options.Proxy.Description"));
            proxy.Children.Add(proxyText);

            var divider = new Border();
            divider.Classes.Add("OptionsCardDivider");
            proxy.Children.Add(divider);

            var proxyType = new StackPanel { Spacing = 8 };
            proxyType.Children.Add(CreateStyledText("OptionsFieldLabel", "Options.Proxy.Type"));

            // The three chips share GroupName ProxyType, so checking one unchecks the others.
            // IsChecked binds two-way by default, so a click writes true to the chosen flag, and
            // the group writes false to the flags of the ones it unchecks.
            var proxyChips = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Spacing = 8
            };
            // The None label comes from a resource key, so it can change with the resources.
            var noneChip = CreateProxyChip("IsProxyNone");
            BindResource(noneChip, ContentControl.ContentProperty, "Options.Proxy.None");
            proxyChips.Children.Add(noneChip);

            var httpChip = CreateProxyChip("IsProxyHttp");
            // HTTP and SOCKS5 are literal strings and stay the same whatever the resources
            // contain.
            httpChip.Content = "HTTP";
            proxyChips.Children.Add(httpChip);

            var socksChip = CreateProxyChip("IsProxySocks5");
            socksChip.Content = "SOCKS5";
            proxyChips.Children.Add(socksChip);

            proxyType.Children.Add(proxyChips);
            proxy.Children.Add(proxyType);

            // The host, port and credential rows show only while IsProxyEnabled is true, so
            // choosing None hides them without clearing their bound values.
            var proxyDetails = new StackPanel { Spacing = 14 };
            proxyDetails.Bind(IsVisibleProperty, new Binding("IsProxyEnabled"));

            // "*,12,120" makes the host field stretch, leaves a fixed 12 px gap column, and gives
            // the port field 120 px. The fields go into columns 0 and 2, and column 1 stays empty
            // as the gap.
            var endpointRow = new Grid { ColumnDefinitions = new ColumnDefinitions("*,12,120") };
            var hostBox = new TextBox { PlaceholderText = "e.g. 127.0.0.1" };
            hostBox.Bind(TextBox.TextProperty, new Binding("ProxyHost"));
            endpointRow.Children.Add(CreateProxyField("Options.Proxy.Host", hostBox, 0));

            var portBox = new TextBox { PlaceholderText = "8080" };
            portBox.Bind(TextBox.TextProperty, new Binding("ProxyPort"));
            endpointRow.Children.Add(CreateProxyField("Options.Proxy.Port", portBox, 2));
            proxyDetails.Children.Add(endpointRow);

            var credentialsRow = new Grid { ColumnDefinitions = new ColumnDefinitions("*,12,*") };
            var usernameBox = new TextBox();
            usernameBox.Bind(TextBox.TextProperty, new Binding("ProxyUsername"));
            BindResource(usernameBox, TextBox.PlaceholderTextProperty, "Options.Proxy.Optional");
            credentialsRow.Children.Add(CreateProxyField("Options.Proxy.Username", usernameBox, 0));

            // PasswordChar only masks what is displayed. The real text still flows to
            // ProxyPassword through the binding.
            var passwordBox = new TextBox { PasswordChar = '*' };
            passwordBox.Bind(TextBox.TextProperty, new Binding("ProxyPassword"));
            BindResource(passwordBox, TextBox.PlaceholderTextProperty, "Options.Proxy.Optional");
            credentialsRow.Children.Add(CreateProxyField("Options.Proxy.Password", passwordBox, 2));
            proxyDetails.Children.Add(credentialsRow);

            proxy.Children.Add(proxyDetails);
            network.Children.Add(proxyCard);
            options.Children.Add(network);

            // The 66 px spacer appears only while there are unsaved changes, when the save bar is
            // showing. It lets the last card scroll clear of the bar that overlays the bottom of
            // the page.
            var saveBarSpacer = new Border { Height = 66 };
            saveBarSpacer.Bind(IsVisibleProperty, new Binding("HasUnsavedChanges"));
            options.Children.Add(saveBarSpacer);

            return scrollViewer;
        }

        /// <summary>
        /// Builds a section heading from a 3x14 accent bar and small bold, letter-spaced text. Both
        /// take their colour from AppAccentBrush, so they follow that resource together.
        /// </summary>
        private static StackPanel CreateSectionHeader(string textKey)
        {
            var header = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Spacing = 10,
                Margin = new Thickness(2, 0, 0, 0)
            };

            var accent = new Border
            {
                Width = 3,
                Height = 14,
                CornerRadius = new CornerRadius(2),
                VerticalAlignment = VerticalAlignment.Center
            };
            BindResource(accent, Border.BackgroundProperty, "AppAccentBrush");
            header.Children.Add(accent);

            var text = new TextBlock
            {
                FontSize = 11,
                FontWeight = FontWeight.Bold,
                LetterSpacing = 1.5,
                VerticalAlignment = VerticalAlignment.Center
            };
            BindResource(text, TextBlock.TextProperty, textKey);
            BindResource(text, TextBlock.ForegroundProperty, "AppAccentBrush");
            header.Children.Add(text);

            return header;
        }

        /// <summary>
        /// Builds a TextBlock that gets its look from a style class and its text from a resource
        /// key. Any style that matches the class decides how it looks.
        /// </summary>
        private static TextBlock CreateStyledText(string styleClass, string textKey)
        {
            var text = new TextBlock();
            text.Classes.Add(styleClass);
            BindResource(text, TextBlock.TextProperty, textKey);
            return text;
        }

        /// <summary>
        /// Creates one proxy-type radio chip bound to its own flag. Every chip is placed in the
        /// ProxyType group, so chips from this method are mutually exclusive.
        /// </summary>
        private static RadioButton CreateProxyChip(string isCheckedPath)
        {
            var chip = new RadioButton { GroupName = "ProxyType" };
            chip.Classes.Add("Chip");
            // Each chip is bound to a separate boolean path, so the view model keeps one flag per
            // proxy type rather than a single selected value.
            chip.Bind(ToggleButton.IsCheckedProperty, new Binding(isCheckedPath));
            return chip;
        }

        /// <summary>
        /// Puts a label above the given text box and places the pair in the given column of the
        /// caller's grid. The column is set on the StackPanel, because the StackPanel is the direct
        /// child of that grid.
        /// </summary>
        private static StackPanel CreateProxyField(string labelKey, TextBox textBox, int column)
        {
            var field = new StackPanel { Spacing = 6 };
            Grid.SetColumn(field, column);
            field.Children.Add(CreateStyledText("OptionsFieldLabel", labelKey));
            field.Children.Add(textBox);
            return field;
        }

        /// <summary>
        /// GetResourceObservable looks the key up from the target's place in the tree and pushes a
        /// new value whenever the resolved resource changes. Bound text, brushes and themes
        /// therefore update without rebuilding the layout, including for controls created before
        /// they are attached to the window.
        /// </summary>
        private static void BindResource(Control target, AvaloniaProperty property, string key)
        {
            target.Bind(property, target.GetResourceObservable(key));
        }
    }

}
